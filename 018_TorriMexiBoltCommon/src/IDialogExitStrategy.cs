namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Asks the user before a StepWindowContainer closes; DefaultExitStrategy is the usual one.
    /// </summary>
    public interface IDialogExitStrategy
    {
        iBMessageBoxResult ShowSaveChangesConfirmation(bool contentIsDirty);
        bool ShouldAcceptInvalidData(string errorMsg);
    }
}
