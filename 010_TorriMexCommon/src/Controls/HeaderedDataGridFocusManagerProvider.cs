/*
 * Picks a focus manager per row element. A row whose Style directly holds a Setter for a property
 * named Template gets the TemplatedRowFocusManager. Any other row, including one without a style,
 * gets the ColumnDrivenRowFocusManager. Both managers are created once per grid and shared by all
 * its rows.
 */
using System.Windows;
using log4net;

namespace TorriMex.Common.Controls {
  public class HeaderedDataGridFocusManagerProvider : IFocusManagerProvider {
    #region Instance pseudo-constructor

    public HeaderedDataGridFocusManagerProvider(MgDataGrid grid) {
      headerFocusManager = new TemplatedRowFocusManager(grid);
      lineFocusManager = new ColumnDrivenRowFocusManager(grid);
    }

    #endregion

    #region IFocusManagerProvider Members

    public IFocusManager GetFocusManager(FrameworkElement managedElement) {
      if (managedElement.Style != null) {
        foreach (var setter in managedElement.Style.Setters) {
          // Only the style's own Setters are checked; triggers and BasedOn styles are not
          // searched.
          if (setter is Setter && ((Setter)setter).Property.Name.Equals("Template")) {
            log.Debug("Found a setter for template property, hence row is a template row.");
            return headerFocusManager;
          }
        }
      }

      return lineFocusManager;
    }

    #endregion

    #region Member variables

    private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private IFocusManager headerFocusManager;
    private IFocusManager lineFocusManager;

    #endregion
  }
}
