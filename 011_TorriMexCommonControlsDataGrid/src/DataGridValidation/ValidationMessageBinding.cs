/*
 * Binding preset to the target element itself and to the message converter, so it yields that
 * cell's validation message text.
 */
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.Converters;

namespace TorriMex.Common.Controls.DataGrid.DataGridValidation {
  public class ValidationMessageBinding : Binding {
    public ValidationMessageBinding() {
      RelativeSource = RelativeSource.Self;
      Converter = ValidationResultMessageConverter.Instance;
    }
  }
}
