/*
 * A combo box column whose editing target is the selector's SelectedValue property, and which uses
 * its own cell template name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TorriMex.Common.Controls.DataGrid
{
    public class ComboBoxValueColumn : ComboBoxColumn
    {
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return Selector.SelectedValueProperty; }
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            // Non-editing cells get the editing binding too, so both states bind the same way.
            OnApplyEditingBinding(templateRoot, dataItem, cell);
        }

        protected internal override string CellTemplateName
        {
            get { return "ValueComboBoxCellTemplate"; }
        }
    }
}
