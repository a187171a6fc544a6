/*
 * Attaches two checks to an index segment, one on its field reference and one on its len value.
 * Both rules receive the segment container as DataElement in addition to the selected value.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Validation.PropertiesValidation.DataSources.Segments;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Segments
{
    internal class IndexSegColumnsValidationRulesSet : ValidationRulesSet
    {
        #region Ctors
        public IndexSegColumnsValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule(x => ((IndexSegColumns)x).FldReference,
                new IndexSegmentValidationRule()
                {
                    DataElement = PropertyListContainer
                });
            AddValidationRule(x => ((IndexSegColumns)x).len,
                new IndexSegmentLengthValidationRule()
                {
                    DataElement = PropertyListContainer
                });
        }
        #endregion
    }
}
