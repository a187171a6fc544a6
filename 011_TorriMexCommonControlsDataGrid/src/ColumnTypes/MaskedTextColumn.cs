/*
 * Text column whose editing template holds a MaskedTextBox. When the base class applies extended
 * properties, the column copies its Mask onto that box.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.Input;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class MaskedTextColumn : BaseTextColumn
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            "Mask", typeof (string), typeof (TextColumn), new UIPropertyMetadata(null));

        protected internal override string CellEditingTemplateName
        {
            get { return "MaskedTextEditingCellTemplate"; }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if the editing template's text box is not a
        /// MaskedTextBox.
        /// </summary>
        protected override void ApplyExtendedProperties(TextBox txt)
        {
            ((MaskedTextBox) txt).Mask = Mask;
        }

        public string Mask
        {
            get { return (string) GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }
    }
}
