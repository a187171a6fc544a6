/*
 * Lets a hybrid dialog be created from a native selected index and a task, and receives the chosen
 * item through UpdateValue. IntegrationDialogWindowId numbers the dialog windows from 0 to 14,
 * with 10 to 14 written in hex.
 */
using ObneLio.HybridStudio.Bridge;
using TorriMex.Common.Forms;
using TorriMex.Studio.Program;

namespace ObneLio.HybridStudio.IntegrationDialogs
{
    public interface IHybridSelectDialog
    {
        ISelectionDialog CreateDialog(System.IntPtr selectedIndex, Task task);
        HybridStudioConnector.WindowOpenType WindowOpenType { get; }
        void UpdateValue(System.IntPtr selectedIndex, Task task, object SelectedItem);
    }
    public enum IntegrationDialogWindowId
    {
        None = 0,
        RangeLocate = 1,
        TaskProperties = 2,
        DataSource = 3,
        SqlCommand = 4,
        APGOnTask = 5,
        ObjectSubPathProperty = 6,
        ComClassProperty = 7,
        Sort = 8,
        PropertyParameters = 9,
        FormGenerator = 0xa,
        LogicEventDotNet = 0xb,
        LogicCallDotNetSnippet = 0xc,
        LogicInvokeWebService = 0xd,
        LogicInvokeCom = 0xe,
    }
}
