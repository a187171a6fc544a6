/*
 * Sets up a single check for a foreign-key segment, on its FldReference. The rule receives the
 * segment container as DataElement because it reads the segment's table and sibling segments
 * through it.
 */
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Segments
{
    internal class ForeignKeySegmentColumnsValidationRulesSet : ValidationRulesSet
    {
        #region Ctors
        public ForeignKeySegmentColumnsValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule(x => ((ForeignKeySegmentColumns)x).FldReference,
                new ForeignKeySegmentFldReferenceValidationRule()
                {
                    DataElement = PropertyListContainer
                });
        }
        #endregion
    }
}
