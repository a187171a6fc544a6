/*
 * Checks one key segment of an index. CheckerValidate first resolves the segment's column, then
 * enforces that a date part and the time part of one date-time sit in adjacent segments in
 * date-then-time order, and reports any later segment that reuses the same column. Last, it runs
 * the column-type rules in Validate. Validate takes a column Isn and rejects kinds of column that
 * cannot be a segment. CheckerValidate reuses it on the segment's current column, skipping time
 * parts.
 */
using com.torrimex.util;
using System.Linq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.DataSources.Segments
{
    internal class IndexSegmentValidationRule : ValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            var vr = new ValidationResult();
            var currentSegment = (IndexSegColumns)this.DataElement;
            var currentField = currentSegment.FldReference.ReferencedElement as Fld;

            // Without a resolvable column none of the later checks can run, so this error is
            // returned on its own.
            if (currentField == null)
            {
                vr.AddError(StudioDllWrapper.MESSAGE_CODE.SegtabStrBad);
                return vr;
            }

            // SegmentIndex is zero-based, so this is the last segment. A date part there has no
            // following segment to hold its time part.
            if (currentSegment.SegmentIndex + 1 == currentSegment.Key.SegmentCount && currentField.StorageFldDateAndPartOfDateTime)
            {
                vr.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrDatetimeBad));
            }

            //Time
            if (currentField.StorageFldTimeAndPartOfDateTime)
            {
                // A time part needs a date segment right before it, so it cannot be the first
                // segment or the only segment.
                if (currentSegment.SegmentIndex == 0 || currentSegment.Key.SegmentCount == 1)
                {
                    vr.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrDatetimeBad));
                }
                else
                {
                    var previousSegment = (IndexSegColumns)currentSegment.Key.KeySegments.ElementAt(currentSegment.SegmentIndex - 1);
                    if (previousSegment.FldReference.HasReferencedElement)
                    {
                        var previousField = previousSegment.FldReference.ReferencedElement as Fld;
                        // The pair must point at each other. For example, date Isn 4 with
                        // PartOfDatetime 5 comes right before time Isn 5, whose own PartOfDatetime
                        // is checked as 4 from the date side further down.
                        if (previousField.Attr != StorageAttributeType.DATE ||
                            previousField.PropList.PartOfDatetime != currentField.Isn)
                        {
                            vr.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrDatetimeBad));
                        }
                    }
                }
            }

            //check duplicate segment + check the the next segment is part of date & time
            for (int i = currentSegment.SegmentIndex + 1; i < currentSegment.Key.SegmentCount; i++)
            {
                IndexSegColumns nextSegment = (IndexSegColumns)currentSegment.Key.KeySegments.ElementAt(i);
                // Every later segment that references the same column adds its own error, so a
                // column used three times reports twice from the first segment.
                if (((IndexSegColumns)this.DataElement).FldReference.ReferencedElementKey == nextSegment.FldReference.ReferencedElementKey)
                {
                    vr.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrDupSeg));
                }

                // Only the segment right after a date part is checked for the matching time part.
                // This mirrors the time-side check above, so a broken pair is reported from both
                // segments.
                if (i == currentSegment.SegmentIndex + 1 && currentField.StorageFldDateAndPartOfDateTime && nextSegment.FldReference.HasReferencedElement)
                {
                    var nextField = nextSegment.FldReference.ReferencedElement as Fld;
                    if (nextField.Attr != StorageAttributeType.TIME ||
                        nextField.PropList.PartOfDatetime != currentField.Isn)
                    {
                        vr.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrDatetimeBad));
                    }
                }
            }

            // Also applies the column type rules used when a column is selected, except for time
            // parts of a date-time, whose placement is checked above.
            if (!currentField.StorageFldTimeAndPartOfDateTime)
                vr.Combine(Validate(currentSegment.FldReference.ReferencedElementKey));
            return vr;
        }

        public override ValidationResult Validate(object value)
        {
            var result = new ValidationResult();

            // The value is a column Isn looked up in the segment's own data source. An Isn that
            // matches no column yields an empty result.
            var newFldSelection = ((IndexSegColumns)this.DataElement).Dbh.FldCollection.ByIsn((int)value) as Fld;

            if (newFldSelection != null)
            {
                // A column is rejected if it is a blob or memo, if it is the time half of a
                // date-time, or if it is unicode while the data source's FmInfo does not support
                // unicode.
                if (newFldSelection.StorageFldBlobOrMemo || newFldSelection.StorageFldTimeAndPartOfDateTime ||
                    (newFldSelection.Attr == StorageAttributeType.UNICODE &&
                     !((DataSourceDBH)newFldSelection.Dbh).FmInfo.SupportsUnicode))
                {
                    result.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.DbhSegmentErrColumnNotAllowed));
                }
            }
            return result;
        }
    }
}
