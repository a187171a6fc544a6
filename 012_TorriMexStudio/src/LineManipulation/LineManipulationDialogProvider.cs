/*
 * Supplies a DialogWindow with a LineManipulationScreen and, when the dialog is confirmed, checks
 * and carries out the chosen line manipulation. ExecuteCommand first lets the OKCancel base handle
 * the command. On a Normal result it orders the From/To range through OrderAndCheckRange, runs the
 * view model's CheckLineManipulationData and asks for confirmation on insert; any failure shows an
 * error and turns the result into Abort. Only a result that is still Normal reaches OnCloseOk.
 * OnCloseOk builds a LineManipulationDataDescription, stores it on the shared
 * LineManipulationClipboard and replays it through LineManipulationUtils.OnPasteByClipboard.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using System.Windows;
using System.Windows.Controls;
using ValidationResult = TorriMex.Studio.Validation.ValidationResult;
using System.Windows.Input;
using com.torrimex.util;

namespace TorriMex.Studio.LineManipulation
{
    /// <summary>
    /// This class provides DialogWindow its content, which is the line manipulation screen
    /// Also provides UI by setting Title property
    /// Responds to dialog close command by executing the class command
    /// </summary>
   internal class LineManipulationDialogProvider : OKCancelContentProvider
    {
        /// <summary>
        /// The screen passed to the constructor, cast to LineManipulationScreen; every member reads
        /// the dialog state through its lineManipulationData.
        /// </summary>
        private LineManipulationScreen manipulationEditor;

        public LineManipulationType LineManipulationType
        {
            get { return manipulationEditor.lineManipulationData.LineManipulationType; }
        }

        public IMultipleElementManagerViewModel MultipleElementManagerViewModel
        {
            get { return manipulationEditor.lineManipulationData.MultipleElementManagerViewModel; }
        }

        public LineManipulationDialogProvider(Control contentPresenter, string title)
            : base(null)
        {
            Title = title;
            manipulationEditor = contentPresenter as LineManipulationScreen;
            // The control itself is shown as the dialog content; manipulationEditor only gives
            // typed access to that same instance.
            ContentPresenter = contentPresenter;
        }

        /// <summary>
        /// Execute close command
        /// </summary>
        /// <param name="d"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            CommandResult cmdResult = base.ExecuteCommand(d, cmd);

            if (cmdResult == CommandResult.Normal)
            {
                // Normalizes the range in place first, so the indices read below are already
                // ordered and clamped.
                ValidationResult validationResult = OrderAndCheckRange();
                ITableElement destinationItem = MultipleElementManagerViewModel.CurrentTableElement;

                if (validationResult.IsValid)
                {
                    //check for validation
                    int fromIndex = manipulationEditor.lineManipulationData.From.DisplayIndex;
                    int toIndex = manipulationEditor.lineManipulationData.To.DisplayIndex;
                    // The number of items in DataElementCollection is passed as the upper bound
                    // the range is checked against.
                    validationResult = manipulationEditor.lineManipulationData.MultipleElementManagerViewModel.CheckLineManipulationData(LineManipulationType, ref destinationItem, manipulationEditor.lineManipulationData.From, manipulationEditor.lineManipulationData.To, MultipleElementManagerViewModel.DataElementCollection.Items.Count);

                    //if valid perform the copy, cut, insert, paste by calling the ViewModel method in MultipleElementManagerViewModelComposite
                    if (validationResult.IsValid)
                    {
                        //restore the user range selection because refresh in validation update it to 0
                        manipulationEditor.lineManipulationData.From.DisplayIndex = fromIndex;
                        manipulationEditor.lineManipulationData.To.DisplayIndex = toIndex;
                        cmdResult = CommandResult.Normal;
                        // Insert overwrites lines, so it needs confirmation; answering No turns
                        // the result into Abort, which keeps OnCloseOk from running.
                        if (LineManipulationType == LineManipulationType.insert &&
                            MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmOverwrite_s) ==
                            MessageBoxResult.No)
                        {
                            cmdResult = CommandResult.Abort;
                        }
                    }
                    else
                    {
                        // Errors from either check are shown together in one error box, and Abort
                        // keeps the manipulation from being performed.
                        MgMessageBox.ErrorBox(validationResult.ErrorStrings());
                        cmdResult = CommandResult.Abort;
                    }
                }
                else
                {
                    MgMessageBox.ErrorBox(validationResult.ErrorStrings());
                    cmdResult = CommandResult.Abort;
                }

            }
            // Normal is left here only when every check passed and, for insert, the user
            // confirmed. Any other base result is returned unchanged.
            if (cmdResult == CommandResult.Normal)
            {
                OnCloseOk();
            }

            return cmdResult;
        }

        private void OnCloseOk()
        {
            ITableElement destinationItem = MultipleElementManagerViewModel.CurrentTableElement;
            // For a composite view model, the destination moves to the item preceding the current
            // one before the reference is built.
            if (MultipleElementManagerViewModel is MultipleElementManagerViewModelComposite)
            {
                destinationItem = (MultipleElementManagerViewModel as MultipleElementManagerViewModelComposite).PrecedingItem(destinationItem);
            }
            LineManipulationDataDescription dataDescription = new LineManipulationDataDescription(manipulationEditor.lineManipulationData.LineManipulationType, MultipleElementManagerViewModel.GetElementReference(destinationItem));
            dataDescription.AddSourceRange(manipulationEditor.lineManipulationData.From, manipulationEditor.lineManipulationData.To);
            // The description is stored under the view model's Format, so the OnPasteByClipboard
            // call below finds matching clipboard data and goes on.
            LineManipulationUtils.LineManipulationClipboard.Set(MultipleElementManagerViewModel.Format, dataDescription);
            // The dialog's manipulation is performed through the paste path with this same
            // description, so it gets the same per-range checks and execution as a clipboard
            // paste.
            LineManipulationUtils.OnPasteByClipboard(destinationItem, dataDescription, MultipleElementManagerViewModel);
        }

        /// <summary>
        /// Reorders the selected range as the user selects the range "from" and "to" regardless order.
        /// </summary>
        internal virtual ValidationResult OrderAndCheckRange()
        {
            int fromIndex = manipulationEditor.lineManipulationData.From.DisplayIndex;
            int toIndex = manipulationEditor.lineManipulationData.To.DisplayIndex;
            ITableElement destinationItem = manipulationEditor.lineManipulationData.MultipleElementManagerViewModel.CurrentTableElement;
            LineManipulationType lineManipulationType = LineManipulationType;
            int offset = 0;
            // Ordering, clamping and checking are done by the view model. Only the indices and the
            // result are used afterwards; offset and destinationItem are not kept.
            ValidationResult result = manipulationEditor.lineManipulationData.MultipleElementManagerViewModel.OrderAndCheckRange(ref fromIndex, ref toIndex,
                ref destinationItem, lineManipulationType, ref offset, MultipleElementManagerViewModel.DataElementCollection.Items.Count);
            // set dialog params
            manipulationEditor.lineManipulationData.From.DisplayIndex = fromIndex;
            // Written back even when the result is invalid, so the dialog shows the normalized
            // range. For example, if the view model swaps From 8 and To 3, the dialog then shows 3
            // and 8.
            manipulationEditor.lineManipulationData.To.DisplayIndex = toIndex;
            return result;
        }
    }
}
