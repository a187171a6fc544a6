/*
 * Shows a disabled, read-only grid of Name, Attribute and Picture for a parameters manager, next
 * to the argument grid. AttachToMasterDataGrid hooks the master grid's ScrollViewer so vertical
 * scrolls are copied here, and this grid's own scrollbar is hidden. UnregisterEventHandlers
 * removes that hook. SetItem moves the current row to an argument position, or to the last row
 * when the position is past the end.
 */
using System.Windows.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Common.Controls.Proxies;

namespace TorriMex.Studio.Program.Arguments
{
    public class ParameterPresenter : MultipleElementsManagerPresenterBase
    {
        public ParameterPresenter(ParametersManagerBase parametersManager)
            : base(new ReadOnlyColumnBuilder("Name", "Attribute", "Picture"))
        {

            this.DataContext = new MultipleElementManagerViewModel(parametersManager);
            IsEnabled = false;

            BaseDataGrid.RowHeight = 22.27666667;
            BaseDataGrid.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        private ScrollViewer masterScrollView;
        private ScrollViewer localScrollView;

        /// <summary>
        /// Must run before the master scrolls, since the handler uses localScrollView; both viewers
        /// are taken from the grids' proxies.
        /// </summary>
        public void AttachToMasterDataGrid(DataGrid masterDataGrid)
        {
            DataGridProxy localDataGridProxy = (DataGridProxy)FrameworkElementProxy.GetProxy(BaseDataGrid);
            localScrollView = localDataGridProxy.ScrollViewer;

            DataGridProxy masterDataGridProxy = (DataGridProxy)FrameworkElementProxy.GetProxy(masterDataGrid);
            masterScrollView = masterDataGridProxy.ScrollViewer;

            masterScrollView.ScrollChanged += masterScrollView_ScrollChanged;
        }

        /// <summary>
        /// Detaches from the master and drops both viewers, so this presenter no longer follows the
        /// old master grid.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            if (masterScrollView != null)
                masterScrollView.ScrollChanged -= masterScrollView_ScrollChanged;
            localScrollView = null;
            masterScrollView = null;
        }

        private void masterScrollView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Horizontal-only changes are ignored; the master's vertical offset is copied as is,
            // so rows stay aligned when both grids use the same row height.
            if (e.VerticalChange != 0)
            {
                localScrollView.ScrollToVerticalOffset(e.VerticalOffset);
            }
        }

        public void SetItem(int currentArgumentPosition)
        {
            // With 4 parameters, position 2 selects row 2, while position 4 or higher selects the
            // last row.
            if (currentArgumentPosition < MultipleElementManagerViewModel.Count)
            {
                MultipleElementManagerViewModel.MoveCurrentToPosition(currentArgumentPosition);
            }
            else 
            {
                MultipleElementManagerViewModel.MoveCurrentToLast();               
            }
            MoveFocusToCurrentItem();
        }
    }
}
