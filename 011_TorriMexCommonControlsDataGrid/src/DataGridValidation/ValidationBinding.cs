/*
 * Binding preset to the target element itself and to the result-type converter, so it yields that
 * cell's ResultType.
 */
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.Converters;

namespace TorriMex.Common.Controls.DataGrid.DataGridValidation {
  public class ValidationBinding : Binding {
    public ValidationBinding() {
      RelativeSource = RelativeSource.Self;
      Converter = ValidationResultTypeConverter.Instance;
    }
  }
}
