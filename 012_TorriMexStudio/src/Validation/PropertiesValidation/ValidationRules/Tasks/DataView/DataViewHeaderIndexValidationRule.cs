/*
 * Checks a join link's index in a data view header when both the main source and the link source
 * exist. The link's key must be relational and unique. Each index segment of the link's key must
 * be matched by a select operation on the same field among the link's own operations.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    /// <summary>
    /// check validity of  index segments
    /// </summary>
    class DataViewHeaderIndexValidationRule : DataViewHeaderCheckDataBaseValidationRuleBase
    {
        /// <summary>
        /// Builds the result without calling Validate; elements that are not links always pass.
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            ValidationResult valRes = new ValidationResult();
            if (IsLink)
            {
                DataViewBeginLink currentLink = DataElement as DataViewBeginLink;
                // If either source is missing, the key checks are skipped; the data-source rule
                // reports the missing table.
                if (DoesMainSourceExist && DoesLinkSourceExist)
                {
                    if (IsInnerJoin || IsOuterJoin)
                    {
                        // The segment list of the link's table definition is taken from its DBH.
                        DataSourceDBH dbhDefinition = (DataSourceDBH)DBDefinition.Dbh;
                        //if current link is not relational
                        if (!currentLink.Link.LinkKey.HasReferencedElement)
                        {
                            // A link whose key references nothing is reported as having a
                            // non-unique key.
                            valRes.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrNonuniqueKey);
                        }
                        else
                        {
                            //current link is not unique
                            if (!((Key)currentLink.Link.LinkKey.ReferencedElement).IsUnique)
                            {
                                // A non-unique key is reported, and the segment checks below still
                                // run.
                                valRes.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrNonuniqueKey);
                            }

                            // j and currentVee outlive the inner loop, so its exit state shows
                            // whether a matching select was found.
                            int j = 0;
                            Vee currentVee = null;
                            foreach (IndexSegColumns segCurrent in dbhDefinition.IndexSegCollection)
                            {
                                // Only segments that belong to the key referenced by this link are
                                // checked.
                                if (segCurrent.HeaderIsn == currentLink.DbhKey.ReferencedElementKey.Isn)
                                {
                                    j = 0;
                                    for (; j < currentLink.Link.Vees; j++)
                                    {
                                        // Link.Vee is a 1-based start position into the task's vee
                                        // collection. For example, Vee 5 with Vees 3 scans indices
                                        // 4, 5 and 6.
                                        currentVee = (Vee)Task.veeCollection[currentLink.Link.Vee - 1 + j];
                                        // the JVee found:
                                        if (segCurrent.FldReference.ReferencedElementKey == currentVee.FldIsn && currentVee.Mode == com.torrimex.util.VeeMode.Select)
                                            break;
                                    }
                                    // The loop ran to the end without a break, so no select
                                    // operation covers this segment.
                                    if (j == currentLink.Link.Vees)
                                        valRes.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrUnselectedSeg);
                                    else
                                    {
                                        // A segment is treated as fixed only when its locate min
                                        // is set and equals its locate max. Otherwise, a select on
                                        // a linked field is reported as unselected.
                                        if (!currentVee.LocateMin.HasReferencedElement || currentVee.LocateMin.ReferencedElementKey != currentVee.LocateMax.ReferencedElementKey)
                                        {
                                            if (currentVee.Link > 0 && currentVee.Mode == com.torrimex.util.VeeMode.Select)   // a key of a link file must be selected
                                                valRes.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrUnselectedSeg);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return valRes;
        }
    }
}
