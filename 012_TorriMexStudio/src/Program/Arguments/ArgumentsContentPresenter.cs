using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Threading;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.InternalEvents.InternalEventParameters;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Common.Controls;
using DataGrid = TorriMex.Common.Controls.DataGrid.DataGrid;

namespace TorriMex.Studio.Program.Arguments
{
    /// <summary>
    /// This is the presenter for the dialog to edit the arguments of tasks and internal events.
    /// </summary>
    /// <remarks>
    /// This presenter derives from <see cref="SplitPresenter"/> to show two distinct lists (arguments and parameters) 
    /// in one dialog.
    /// </remarks>
    public class ArgumentsContentPresenter : SplitPresenter
    {
        /// <summary>
        /// This Presenter is split horizontally. The master part is reserved for arguments, the detail part displays parameters.
        /// </summary>
        private ArgumentsPresenter argumentsPresenter;
        public ParameterPresenter ParametersPresenter { get; private set; }

        /// <summary>
        /// After setting a row height in the detail presenter, one further row in the master presenter might be updated properly.
        /// This flag indicates that all rows are aligned or don't exist in one of both presenters.
        /// </summary>
        private bool rowHeightsAreSynchronized = false;

        /// <summary>
        /// Creates an ArgumentsContentPresenter as the partial view of a dialog, which is shown when editing Arguments.
        /// </summary>
        /// <param name="argumentsDialogData">Specifies the parameters to build this presenter.</param>
        public ArgumentsContentPresenter(ArgumentsDialogData argumentsDialogData)
        {
            // Arguments and parameters are laid out side by side, which lets rows line up by
            // position.
            SplitOrientation = Orientation.Horizontal;

            argumentsPresenter = new ArgumentsPresenter(argumentsDialogData);
            argumentsPresenter.ApplyDefaultMargin();
            AddPresenter("Arguments", argumentsPresenter);

            if (argumentsDialogData.ShowParameters)
            {
                ParametersManagerBase parametersManager;
                // parameters of internal events
                if (argumentsDialogData.InternalEventCode != 0)
                {
                    parametersManager = new InternalEventParametersCollection(argumentsDialogData.InternalEventCode);
                }
                // parameters of intertask events
                else if (argumentsDialogData.EventReference != null)
                {
                    parametersManager = new EventParameterCollection(argumentsDialogData.EventReference, argumentsDialogData.ArgumentList.Task);
                }
                // parameters of called tasks
                else
                {
                    parametersManager = new TaskParametersCollection(argumentsDialogData.CalledTaskObject);
                }
                ParametersPresenter = new ParameterPresenter(parametersManager);
                ParametersPresenter.ApplyDefaultMargin();
                AddPresenter("Parameters", ParametersPresenter);

                // The number of arguments is capped at the number of parameters.
                argumentsPresenter.MaxArgumentsCount = parametersManager.DataElementCollection.Items.Count;
                // Master/detail linking waits until the parameters view has loaded.
                UIUtils.EnsureInvocationAfterLoad(ParametersPresenter, () => argumentsPresenter.SetAsMasterViewOf(ParametersPresenter));
            }

            RegisterEventHandlers();
            EnhancedFocusScope.SetInitiallyFocusedElement(this, argumentsPresenter);
            DialogWindow.SetNoMargin(this, true);
            PresenterName = "Parameters";
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            argumentsPresenter.NewSelection -= ArgumentsPresenter_SelectionChanged;
        }

        /// <summary>
        /// Updates the parameter shown in <see cref="ParameterPresenter"/> if <see cref="ArgumentsPresenter"/>'s selection changes.
        /// Sets the row height of the detail presenter to the correct values.
        /// </summary>
        private void ArgumentsPresenter_SelectionChanged(object sender, NewSelectionEventArgs e)
        {
            // Note: ParametersPresenter == null when no parameters are shown.
            if (ParametersPresenter != null && argumentsPresenter.MultipleElementManagerViewModel.CurrentPosition >= 0)
            {
                // The parameter at the same position as the selected argument is shown.
                ParametersPresenter.SetItem(argumentsPresenter.MultipleElementManagerViewModel.CurrentPosition);

                if (!rowHeightsAreSynchronized)
                {
                    // This runs at Render priority so the current row's ActualHeight is measured;
                    // it happens only once, on the first selection.
                    Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => ((DataGrid)ParametersPresenter.ItemsControl).RowHeight = ((DataGrid)argumentsPresenter.ItemsControl).CurrentRow.ActualHeight));
                    rowHeightsAreSynchronized = true;
                }
            }
        }

        private void RegisterEventHandlers()
        {
            argumentsPresenter.NewSelection += ArgumentsPresenter_SelectionChanged;
        }
    }
}
