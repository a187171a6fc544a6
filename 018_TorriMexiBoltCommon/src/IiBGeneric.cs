using System.Collections.Generic;
using Torrimex.iBolt.Common.StudioError;

namespace Torrimex.iBolt.Common
{
    public delegate void SaveData(object data, bool closeWindow);
    public delegate void CancelData();
    public delegate void CloseWindow();

    /// <summary>
    /// The content of a step dialog: StepWindowContainer hosts it, asks it for validity, dirtiness
    /// and its title, and closes on its onCancel and onClose.
    /// </summary>
    public interface IiBGeneric
    {
        event SaveData onSave;
        event CancelData onCancel;
        event CloseWindow onClose;

        string GetTitle();
        bool IsSaveValid(out string CtrlName, out string ErrorMessage);
        bool IsDirty();
        void SaveData();
        NavigateArgs ErrorToNavigate { get; set; }
        List<NavigateArgs> NavigateArgsErrorsCollection { get; set; }
        void NavigateToError();
        string GetHelpKey();
    }
}
