/*
 * Declares a template column that uses the same BalloonText template for display and for editing,
 * binding TextBox.Text in both modes.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class BalloonTextColumn : DataGridTemplateBaseColumn
    {
        protected internal override string CellTemplateName => "BalloonText";

        protected internal override string CellEditingTemplateName => "BalloonText";

        protected internal override DependencyProperty RegularTargetBindingDP => TextBox.TextProperty;

        protected internal override DependencyProperty EditingTargetBindingDP => TextBox.TextProperty;
    }
}
