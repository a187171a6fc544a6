/*
 * Stacks the arguments/parameters content above a description pane. Whenever the current parameter
 * changes, the pane shows that parameter's description, converted to RTF by CommentViewModel, and
 * the pane is cleared when no parameter is current.
 */
using System;
using System.Windows.Controls;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Arguments
{
    /// <summary>
    /// ViewModel for the argument dialog that shows the description of the current parameter in addition to the arguments.
    /// </summary>
    class ArgumentsAndDescriptionContentPresenter : SplitPresenter
    {
        private ArgumentsContentPresenter argumentsPresenter;
        private DescriptionPresenter descriptionPresenter;
        private CommentViewModel commentViewModel;
        public ArgumentsAndDescriptionContentPresenter(ArgumentsDialogData dialogData)
        {
            SplitOrientation = Orientation.Vertical;

            argumentsPresenter = new ArgumentsContentPresenter(dialogData);
            // ArgumentsPresenterFactory creates this presenter only when ShowParameters is true,
            // which is the only case in which ArgumentsContentPresenter creates
            // ParametersPresenter. The property is therefore set when this line runs.
            argumentsPresenter.ParametersPresenter.MultipleElementManagerViewModel.CurrentChanged += MultipleElementManagerViewModel_CurrentChanged;
            AddPresenter("ArgumentsContent", argumentsPresenter, -1, 4d);

            descriptionPresenter = new DescriptionPresenter();
            descriptionPresenter.RtfPresenter.Title = Properties.Resources.Description_s;
            AddPresenter(string.Empty, descriptionPresenter);

            commentViewModel = new CommentViewModel();
        }

        private void MultipleElementManagerViewModel_CurrentChanged(object sender, EventArgs e)
        {
            if (argumentsPresenter.ParametersPresenter.MultipleElementManagerViewModel.CurrentItem != null)
            {
                // The current item is a HierarchyItemView whose Data is the parameter element
                // being described.
                descriptionPresenter.RtfPresenter.Text = commentViewModel.GetRTFDescriptionFromItem((ITableElement)((HierarchyItemView)argumentsPresenter.ParametersPresenter.MultipleElementManagerViewModel.CurrentItem).Data);
            }
            else
            {
                // With no current parameter, setting the text to null empties the description
                // pane.
                descriptionPresenter.RtfPresenter.Text = null;
            }
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            argumentsPresenter.ParametersPresenter.MultipleElementManagerViewModel.CurrentChanged -= MultipleElementManagerViewModel_CurrentChanged;
        }

        /// <summary>
        /// Dispose also detaches the CurrentChanged handler, so the parameters list no longer calls
        /// into this presenter.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            UnregisterEventHandlers();
        }
    }
}
