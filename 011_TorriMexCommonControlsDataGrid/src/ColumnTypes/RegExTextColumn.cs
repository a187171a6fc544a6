/*
 * Text column whose editing template holds a RegExTextBox. Its RegEx property is passed on to that
 * box.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.Input;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class RegExTextColumn : BaseTextColumn
    {
        public static readonly DependencyProperty RegExProperty = DependencyProperty.Register(
            "RegEx", typeof (string), typeof (RegExTextColumn), new UIPropertyMetadata(null));

        protected internal override string CellEditingTemplateName
        {
            get { return "RegExTextEditingCellTemplate"; }
        }

        protected override void ApplyExtendedProperties(TextBox txt)
        {
            // A null or empty RegEx leaves the box's own RegEx unchanged instead of overwriting it
            // with nothing.
            if (!string.IsNullOrEmpty(RegEx))
            {
                ((RegExTextBox) txt).RegEx = RegEx;
            }
        }

        public string RegEx
        {
            get { return (string) GetValue(RegExProperty); }
            set { SetValue(RegExProperty, value); }
        }
    }
}
