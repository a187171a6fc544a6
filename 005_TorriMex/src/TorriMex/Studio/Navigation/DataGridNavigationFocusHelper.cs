/*
 * Chooses how to move keyboard focus to an element inside a data grid. MgDataGrid grids delegate
 * to the focus manager of the element's cell. Other grids focus the element directly, or fall back
 * to its enclosing DataGridCell.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Navigation {
	public class DataGridNavigationFocusHelper {
		public interface IDataGridFocusAdapter {
			bool MoveFocusTo(System.Windows.FrameworkElement element);
		}

		class ColumnFocusAdapter : IDataGridFocusAdapter {
			private bool FocusOnCell(FrameworkElement element) {
				DataGridCell cell = TorriMex.Common.Controls.UIUtils.GetAncestor<DataGridCell>(element);
				if (cell == null) {
					return false;
				}
				return cell.Focus();
			}

			public bool MoveFocusTo(FrameworkElement element) {
				bool focusSuccessful = false;
				if (element.Focusable) {
					focusSuccessful = element.Focus();
					if (!focusSuccessful && element is ComboBox) {
						// workaround: a ComboBox inside a DataGridCell does not always get the focus
						FocusOnCell(element);
						// The FocusOnCell result is ignored, and only the second ComboBox focus
						// attempt decides the return value.
						EnhancedFocusScope.SetFocusOnActiveElementInScope(
							UIUtils.GetAncestor<System.Windows.Controls.DataGrid>(element));
						return element.Focus();
					}
					return focusSuccessful;
				}

				// A non-focusable element gets the focus of its enclosing cell instead, and the
				// result is false when there is no such cell.
				return FocusOnCell(element);
			}
		}

		class TemplatedCellFocusAdapter : IDataGridFocusAdapter {
			public bool MoveFocusTo(FrameworkElement element) {
				return MgDataGrid.GetCellFocusManager(UIUtils.GetAncestor<DataGridCell>(element)).MoveFocusTo(element, false);
			}
		}

		public static IDataGridFocusAdapter GetFocusHelper(DataGrid dataGrid) {
			return (dataGrid is MgDataGrid) ? (IDataGridFocusAdapter)new TemplatedCellFocusAdapter() : new ColumnFocusAdapter();
		}
	}
}
