/*
 * Wraps a modal picker for the dataview control fields of a property list container. The
 * constructor builds everything up front. A field manager is made over the container's task and
 * its current fields value, then passed to a hierarchy builder. Together with the column builder
 * and the criteria filter chained before a name filter, these feed a pick list view model shown in
 * an OK/Cancel window. ShowDialog returns the window's result, and SelectedItem asks the manager
 * for a property string built from its state at the time it is read.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Properties;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Forms.DataviewControlFieldsEditor
{
    internal class DataviewControlFieldsDialog : ISelectionDialog
    {
        private DialogWindow dialogWindow;
        private IPropertyListContainer container;

        private DataviewControlFieldsManager variableManager;
        public DataviewControlFieldsDialog(IPropertyListContainer container)
        {
            this.container = container;
            InitDialogWindow();
        }

        private void InitDialogWindow()
        {
            // The container must also be an ITaskElement, or this cast throws.
            variableManager = new DataviewControlFieldsManager(((ITaskElement)container).Task, container.PropList.DataviewcontrolFields);
            IItemHierarchyBuilder itemHierarchyBuilder = new VariableItemHierarchyBuilder(variableManager, null);
            IColumnBuilder columnBuilder = new DataviewControlFieldsColumnBuilder();
            PickListWithDescription variablePresenter = new DataviewControlVariablesPresenter(0, columnBuilder);

            MultipleElementManagerViewModel model = new MultipleElementManagerViewModel(variableManager, itemHierarchyBuilder);
            model.SetFilter(new DataviewControlFieldsCriteriaFilter(new NameFilter(null)));

            variablePresenter.DataContext = new PickListViewModel(model, new CommentViewModel());

            OKCancelContentProvider dialogContent = new OKCancelContentProvider(null)
            {
                ContentPresenter = variablePresenter,
                PreferredSize = variablePresenter.PreferredSize,
                Title = Resources.Columns_s,
                OnClose = () =>
                {
                    // Pending edits are committed on close, first in the grid presenter and then
                    // in its view model, so a value typed but not yet left by focus still reaches
                    // the manager.
                    variablePresenter.PickListPresenter.CommitEdit();
                    variablePresenter.PickListPresenter.MultipleElementManagerViewModel.CommitEdit();
                }
            };
            dialogWindow = new DialogWindow(dialogContent, Project.ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                // Computed on each read, so it reflects edits made while the dialog was open.
                return variableManager.CalculatePropertyString();
            }
        }
    }
}
