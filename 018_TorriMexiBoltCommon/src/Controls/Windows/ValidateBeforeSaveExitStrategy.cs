using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    public class ValidateBeforeSaveExitStrategy : DefaultExitStrategy
    {
        public override bool ShouldAcceptInvalidData(string errorMsg)
        {
            // Treats a null message as empty. Appends the exit question so the user decides whether to
            // close with invalid data; only Yes accepts.
            errorMsg = ((errorMsg ?? string.Empty).Trim() + " " + Resource.ConfirmExit).Trim();
            return iBMessageBox.ConfirmMessageYesNo(errorMsg) == iBMessageBoxResult.Yes;
        }
    }
}
