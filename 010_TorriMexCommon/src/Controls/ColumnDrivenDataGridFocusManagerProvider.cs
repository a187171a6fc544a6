/*
 * Supplies focus management for one grid: the constructor creates a single
 * ColumnDrivenRowFocusManager for it, and every call returns that same instance, whatever element
 * is passed.
 */
using System.Windows;

namespace TorriMex.Common.Controls {
  public class ColumnDrivenDataGridFocusManagerProvider : IFocusManagerProvider {
    #region Instance pseudo-constructor

	  public ColumnDrivenDataGridFocusManagerProvider(MgDataGrid grid) {
      fm = new ColumnDrivenRowFocusManager(grid);
	  }

	  #endregion

	  #region IFocusManagerProvider Members

	  public IFocusManager GetFocusManager(FrameworkElement managedElement) {
		  return fm;
	  }

	  #endregion

    #region Member variables (static and instance)

	  private ColumnDrivenRowFocusManager fm;

    #endregion
  }
}
