/*
 * Checks that a date or time column tied to a partner field through PartOfDatetime has that
 * partner selected on the same link. The partner must be in the same break of the data view. Only
 * column variables or SQL tasks are checked, and a missing partner adds one error.
 */
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    /// <summary>
    /// Check if Date or Time columns are on the same task link and build correct date time pair
    /// </summary>
    class DataViewVariableDateTimePairValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Every property below casts DataElement, so it may only be read after confirming that
        /// DataElement is a DataViewVariableOperation.
        /// </summary>
        private VariableOperationCommon Variable => ((DataViewVariableOperation)DataElement).Variable;

        /// <summary>
        /// A null result here makes the rule report a missing partner.
        /// </summary>
        private DataSourceDefinition HeaderDBDefinition => ((DataViewVariableOperation)DataElement).DataViewHeader.GetRelevantDbh();

        private Fld CurrentFld => Variable.Fld;

        private Vee CurrentVee => Variable.Vee;

        private bool IsDateOrTime
        {
            get { return CurrentFld.Attr == StorageAttributeType.DATE || CurrentFld.Attr == StorageAttributeType.TIME; }
        }

        #region Override methods

        /// <summary>
        /// The property-value path always returns an empty result; only CheckerValidate does work.
        /// </summary>
        public override ValidationResult Validate(object value)
        {
            return new ValidationResult(); // not implemented
        }

        public override ValidationResult CheckerValidate()
        {
            ValidationResult validationResult = new ValidationResult();
            var taskHeader = DataElement.PropertiesViewModel.Task.TaskHeader;
            if (DataElement is DataViewVariableOperation)
            {
                // Non-column variables in tasks that are not SQL return an empty result.
                if (!Variable.Vee.IsColumn && !taskHeader.TaskIsSql)
                    return validationResult; //date time pairs relevant only for db based tasks

                // A PartOfDatetime of zero means no pairing. Any other value is the Isn of the
                // partner field.
                if (IsDateOrTime && CurrentFld.PropList.PartOfDatetime != 0)
                {
                    //look for the second column in the link
                    bool secondColumnFound = false;
                    // Collects the column operations whose header Isn equals this operation's
                    // BreakIsn, and so covers the same break.
                    var allOperationsInBreak = DataElement.PropertiesViewModel.Task.DataView.DataElementCollection.Items.Where(x => x is DataViewVariableOperation && ((DataViewVariableOperation)x).IsColumn &&
                                                                                                                                    ((DataViewVariableOperation)x).DataViewHeader.Isn == ((DataViewVariableOperation)DataElement).BreakIsn);
                    
                    // When the header has no DBH definition the search is skipped, so
                    // secondColumnFound stays false and the error is added.
                    if (HeaderDBDefinition != null)
                    {
                        foreach (ITableElement item in allOperationsInBreak)
                        {
                            DataViewVariableOperation currentViewOper = item as DataViewVariableOperation;
                            Fld fld = currentViewOper.Variable.Fld;
                            Vee vee = currentViewOper.Variable.Vee;
                            // Example: the current date field has PartOfDatetime 7. An operation
                            // on link 2 whose field Isn is 7, with the current vee also on link 2,
                            // counts as the partner.
                            if (CurrentVee.Link == vee.Link && CurrentFld.PropList.PartOfDatetime == fld.Isn)
                            {
                                // we found the second column - ok
                                secondColumnFound = true;
                                break;
                            }
                        }
                    }
                    // A partner on another link, or no partner at all, gives the same error.
                    if (!secondColumnFound) // the second column was not found - new error
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrDatetimeErr);
                }
            }
            return validationResult;
        }

        #endregion
    }
}
