/*
 * Pick list dialog for data view control variables. The row whose hierarchy DisplayIndex equals
 * selectedVariableIndex is preselected, and only DisplayedVariableItem rows can be picked. Editing
 * starts on a single click, and rows are styled by a RepositoryRowStyleSelector.
 */
using TorriMex.Common.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;

namespace TorriMex.Studio.Program.Variables
{
    class DataviewControlVariablesPresenter : PickListWithDescription
    {
        public override HelpWindowId HelpWindowId => HelpWindowId.DataViewControlVariable;

        public DataviewControlVariablesPresenter(int selectedVariableIndex, IColumnBuilder columnBuilder)
            :  base(columnBuilder, true, (x => ((Common.ViewModel.HierarchyItemView)x).DisplayIndex == selectedVariableIndex), HelpWindowId.Variable, (Task)null)
        {
            ((TorriMex.Studio.Forms.PickListPresenter)PickListPresenter).CanPickItemCallback = (o => o is DisplayedVariableItem);
            PickListPresenter.SetEditMode(DataGridEditMode.SingleClick);
            ((TorriMex.Studio.Forms.PickListPresenter)PickListPresenter).RowStyleSelector = new RepositoryRowStyleSelector(true);
        }
    }
}
