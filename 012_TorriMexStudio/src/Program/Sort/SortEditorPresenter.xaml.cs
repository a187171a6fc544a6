/*
 * Hosts the sort editor: a split view holding a sort table and a variables pick list, both fed by
 * one SortEditorViewModel built from the task. Picking a variable writes its literal into the
 * current sort row inside an edit and commit on the sort table's view model, then switches back to
 * the sort view. Commands and their availability are forwarded to the sort presenter.
 * SortSelectionDialog wraps a borderless dialog window around a content provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Builders;
using TorriMex.Common.Forms;
using System.Windows.Interop;


namespace TorriMex.Studio.Program.Sort
{
	/// <summary>
	/// Interaction logic for SortEditorPresenter.xaml
	/// </summary>
	public partial class SortEditorPresenter : PresenterBase
	{
        /// <summary>
        /// Both child presenters are created in the constructor and kept for the picking and
        /// command handlers.
        /// </summary>
        SortPresenter sortPresenter;
        PickListPresenter variablesPresenter;
        Task task;
        
        public Task Task { get { return task; } }

        public SortEditorPresenter(Task task)
		{
			this.InitializeComponent();
            this.task = task;
            // The task is the page's data context, while the split presenter gets its own view
            // model whose sort and variables parts feed the two child presenters.
            this.DataContext = task;

            this.SortTablesSplitPresenter.DataContext = new SortEditorViewModel(task);
            sortPresenter = new SortPresenter();
            sortPresenter.DataContext = ((SortEditorViewModel)SortTablesSplitPresenter.DataContext).SortSplitViewModel;
            this.SortTablesSplitPresenter.AddPresenter("Sort", sortPresenter);

            variablesPresenter = new PickListPresenter(new AttributeAwareColumnBuilder(), false, HelpWindowId.Variable); /* the sort action only have attrribute */
            variablesPresenter.DataContext = ((SortEditorViewModel)SortTablesSplitPresenter.DataContext).VariablesSplitViewModel;
            this.SortTablesSplitPresenter.AddPresenter("Variables", variablesPresenter);

            // CanSelectVariable is handed to the pick list as its check for whether an item can be
            // picked.
            variablesPresenter.ItemPicked += VariablesPresenter_ItemPicked;
            variablesPresenter.CanPickItemCallback = CanSelectVariable;
          
        }

        private void VariablesPresenter_ItemPicked(object sender, ItemPickedEventArgs e)
        {
            DisplayedVariableItem variable = (DisplayedVariableItem)e.PickedItem;

            // EditItem before and CommitEdit after keep the literal change within one edit of the
            // current sort row.
            Sort itemToUpdate = (Sort)((MultipleElementManagerViewModel)sortPresenter.DataContext).CurrentDataItem;
            ((MultipleElementManagerViewModel)sortPresenter.DataContext).EditItem(itemToUpdate);

            itemToUpdate.SortVariable.Literal = variable.Literal;

            ((MultipleElementManagerViewModel)sortPresenter.DataContext).CommitEdit();

            /*We need to move tp sortPresenter because the Variable perpetity change so we need to get it againe every time*/
            this.SortTablesSplitPresenter.MoveToPresenter(sortPresenter);
        }

        public bool CanSelectVariable(object item)
        {

            DisplayedVariableItem variable = item as DisplayedVariableItem;
            // An item is pickable only when it is a displayed variable, a sort row is current, and
            // the view model accepts its literal for the SortVariable.Literal column.
            return (variable != null &&
                    sortPresenter.MultipleElementManagerViewModel.CurrentTableElement != null &&
                    ((MultipleElementManagerViewModel)sortPresenter.DataContext).IsSelectableItem(variable.Literal, "SortVariable.Literal"));

        }
        public bool CommitSortRowEdit()
        {
            // Returns the grid's result of committing the row being edited.
            return sortPresenter.BaseDataGrid.CommitRowEdit();
        }

        public override void HandleCommand(CommandType command)
        {
            sortPresenter.HandleCommand(command);
        }

        public override bool CanExec(CommandType command, IUIContext context)
        {
            return sortPresenter.CanExec(command, context);
        }
    }

    public class SortSelectionDialog : TorriMex.Common.Forms.ISelectionDialog
    {
        DialogWindow dialogWindow;


        public SortSelectionDialog(Task task, IDialogContentProvider contentProvider, IntPtr owner, bool allowResize)
        {
            // Creates a borderless window around the given content, owned by the caller's window
            // handle.
            this.dialogWindow = new DialogWindow(contentProvider, owner, allowResize, WindowStyle.None);
        }

        public Nullable<bool> ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                return null;
            }
        }
    }
}
