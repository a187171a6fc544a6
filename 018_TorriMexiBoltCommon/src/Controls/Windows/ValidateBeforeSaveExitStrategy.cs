using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    public class ValidateBeforeSaveExitStrategy : DefaultExitStrategy
    {
        public override bool ShouldAcceptInvalidData(string errorMsg)
        {
            // Throws on a null message. Appends the exit question so the user decides whether to
            // close with invalid data; only Yes accepts.
            errorMsg = errorMsg.Trim() + " " + Resource.ConfirmExit;
            return iBMessageBox.ConfirmMessageYesNo(errorMsg) == iBMessageBoxResult.Yes;
        }
    }
}
