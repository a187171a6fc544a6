using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Logic.Operation;
using System.Windows;

namespace TorriMex.Studio.Forms.ZoomStrategy
{
    /// <summary>
    /// Zoom (selection dialog) button implementation for Method Arguments dialog (in logic editor)
    /// </summary>
    class ArgumentsZoomStrategy : GeneralZoomStrategy
    {
        /// <summary>
        /// False makes Execute skip reading the control's value and pass the selection to
        /// UpdateSelection.
        /// </summary>
        protected override bool HasBindingToCurrentValue
        {
            get
            {
                return false;
            }
        }

        protected override void UpdateSelection(object selectedItem, object extraData)
        {
            ArgumentsDialogData argumentsDialogData = extraData as ArgumentsDialogData;
            // With no dialog data, no task line, or any other operation type, the selection is
            // dropped. The selected item must be an ArgumentList or null.
            if (argumentsDialogData == null || argumentsDialogData.CurrentTaskLine == null)
                return;

            // If we are inside a call task operation
            if (argumentsDialogData.CurrentTaskLine is LogicCallOperation)
                ((LogicCallOperation)argumentsDialogData.CurrentTaskLine).CallModeObject.ArgumentList = (ArgumentList)selectedItem;
            // Otherwise, if we are inside a raise event task operation
            else if (argumentsDialogData.CurrentTaskLine is LogicRaiseEventOperation)
                ((LogicRaiseEventOperation)argumentsDialogData.CurrentTaskLine).RaiseEvent.ArgumentList = (ArgumentList)selectedItem;
        }
    }
}
