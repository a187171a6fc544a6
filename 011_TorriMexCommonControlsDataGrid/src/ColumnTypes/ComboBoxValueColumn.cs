/*
 * A combo column whose normal cell is itself a ComboBox bound by SelectedValue, set up by the same
 * steps as an editing cell.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class ComboBoxValueColumn : ComboBoxColumn
    {
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return Selector.SelectedValueProperty; }
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            // Skips the display-converter path; the root of ValueComboBoxCellTemplate is used as a
            // ComboBox.
            OnApplyEditingBinding(templateRoot, dataItem, cell);
        }

        protected internal override string CellTemplateName
        {
            get
            {
                return "ValueComboBoxCellTemplate";
            }
        }
    }
}
