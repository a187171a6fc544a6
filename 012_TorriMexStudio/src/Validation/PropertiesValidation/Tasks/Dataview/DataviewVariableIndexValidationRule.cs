/*
 * Checks the index number entered on a data-view variable operation. The value is parsed as an
 * int. When it is non-zero and the operation's variable is a column, the index is compared with
 * the number of columns in the data source that defines that column. CheckerValidate adds no
 * checks of its own.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Operation;

namespace TorriMex.Studio.Validation.PropertiesValidation.Tasks.Dataview
{
    internal class DataviewVariableIndexValidationRule : ValidationRuleBase
    {
        private DataViewVariableOperation DataViewVariableOperation
        {
            get
            {
                return (DataViewVariableOperation)DataElement;
            }
        }

        public override ValidationResult Validate(object value)
        {
            int newIndex;
            ValidationResult validationResult = TryParseInt(value, out newIndex);
            // An index of 0 skips the range check and returns only the parse result.
            if (newIndex != 0)
            {
                Vee vee = DataViewVariableOperation.Variable.Vee;
                DBHBase dbh = null;
                DataElementReference fldRef = null;
                var task = DataViewVariableOperation.Task;
                if ((vee != null) && vee.IsColumn)
                {
                    // FldFromTaskVee fills dbh with the data source behind the column. When it
                    // stays null, no range check is made.
                    TaskUtils.FldFromTaskVee(ref dbh, ref fldRef, DataViewVariableOperation.Task, vee);
                    if (dbh != null)
                    {
                        int varSize = dbh.FldCollection.Items.Count;
                        // Only the upper bound is compared: with 5 columns, index 6 fails with a
                        // range of 0 to 5, and index 5 passes.
                        if (varSize < newIndex)
                        {
                            validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, varSize));
                        }
                    }
                }
            }
            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            return new ValidationResult();
        }
    }
}
