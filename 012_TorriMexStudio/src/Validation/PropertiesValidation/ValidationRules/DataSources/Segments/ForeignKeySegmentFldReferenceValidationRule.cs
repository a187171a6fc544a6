/*
 * Checks one foreign-key segment column. CheckerValidate first requires the segment's field
 * reference and its referenced-table field reference to resolve. Validate then looks up the
 * segment field, the foreign key and the referenced field, and requires their attributes to match.
 * When they match, DateTimePairValidation adds date-time checks for keys created in the database.
 * Validate stores its lookups in fields that DateTimePairValidation reads, so both must run in
 * that order on the same instance.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Segments
{
    internal class ForeignKeySegmentFldReferenceValidationRule : ValidationRuleBase
    {
        #region Members

        /// <summary>
        /// Filled by Validate for each positive key and read by DateTimePairValidation; they keep
        /// the last validated segment until the next call.
        /// </summary>
        private Fld segmentField;
        private Fld referenceTableField;
        private ForeignKey foreignKey;
        private DataSourceDBH dbh;
        private ForeignKeySegmentColumns segment;

        #endregion

        #region Methods

        public override ValidationResult CheckerValidate()
        {
            ValidationResult validationResult = new ValidationResult();

             ForeignKeySegmentColumns element = (this.DataElement as ForeignKeySegmentColumns);
            if (!element.FldReference.HasReferencedElement)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeySegtabStrBad);
            }
            if (!element.ReferencedTableFldReference.HasReferencedElement)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeySegtabStrBad);
            }
            else
            {
                validationResult.Combine(Validate(element.FldReference.ReferencedElementKey));
            }
            return validationResult;
        }

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            // The value must be a boxed int; an ISN of zero or below leaves the result empty
            // without any lookup.
            if ((int)value > 0)
            {
                segment = (ForeignKeySegmentColumns)DataElement;
                dbh = segment.Dbh;
                segmentField = (Fld)dbh.FldCollection.ByIsn((int)value);
                foreignKey = (ForeignKey)dbh.ForKeyCollection.ByIsn(segment.HeaderIsn);
                referenceTableField = (Fld)segment.ReferencedTableFldReference.ReferencedElement;
                if (!segmentField.IsAttributeMatch(referenceTableField))
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrTypeMismatch);
                    // An attribute mismatch returns at once, so the date-time checks never report
                    // on a pair that has already failed.
                    return validationResult;
                } 
                validationResult.Combine(DateTimePairValidation());
            }

            return validationResult;
        }

        public ValidationResult DateTimePairValidation()
        {
            ValidationResult validationResult = new ValidationResult();
            if (foreignKey.CreateInDb)
            {
                if (!segmentField.IsDateTimePairMatch(referenceTableField))
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrDatetimePairErr);
                }
                if (segmentField.StorageFldTimeAndPartOfDateTime)
                {
                    // A field storing the time part of a date-time pair must follow the segment
                    // for its date part. For example, a segment at index 3 whose field has
                    // PartOfDatetime 5 passes only if the segment at index 2 references display
                    // index 5. A segment at index 0 has no predecessor and fails.
                    int segmentIdx = dbh.ForKeySegCollection.Isn2Idx(segment.Isn);
                    ForeignKeySegmentColumns prevSegment = (segmentIdx >= 1) ?  (ForeignKeySegmentColumns) dbh.ForKeySegCollection.Items[segmentIdx - 1] : null;
                    if (prevSegment == null || segmentField.PropList.PartOfDatetime != prevSegment.FldReference.DisplayIndex)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrDatetimeBad);
                    }
                }
            }
            return validationResult;
        }
        #endregion
    }
}
