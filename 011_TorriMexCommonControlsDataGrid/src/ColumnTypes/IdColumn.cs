/*
 * Read-only column that shows an item's identifier in display and editing cells alike. Both modes
 * load SimpleIndexCellTemplate and use the element named "txt". Automatic binding is turned off,
 * so both OnApply methods call SetBindingInternal. That method binds a one-way copy of the
 * column's Binding, or writes "-1" when no usable binding or item exists. Cells are removed from
 * keyboard tab order.
 */
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.DataGrid.Converters;
using TorriMex.Common.Controls.Input;
using TorriMex.Common.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class IdColumn : DataGridTemplateBaseColumn
    {
        public IdColumn()
        {
            // Read-only from construction, so cells are normally shown with the regular template.
            this.IsReadOnly = true;
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return TextBlock.TextProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return TextBlock.TextProperty; }
        }


        protected internal override bool BindRegularAutomatically
        {
            get { return false; }
        }

        protected internal override bool BindEditingAutomatically
        {
            get { return false; }
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            // Keeps Tab navigation from stopping on identifier cells.
            KeyboardNavigation.SetIsTabStop(cell, false);
            SetBindingInternal(dataItem, templateRoot);

        }

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            KeyboardNavigation.SetIsTabStop(cell, false);
            SetBindingInternal(dataItem, templateRoot);
        }

        /// <summary>
        /// Both modes share this path, so an editing cell never writes the identifier back.
        /// </summary>
        private void SetBindingInternal(object dataItem, FrameworkElement templateRoot)
        {
            Binding b = this.Binding as Binding;
            if (b != null && dataItem != null)
            {
                // The binding is cloned so that changing Mode does not alter the column's own
                // Binding, which other cells and columns may share.
                Binding newBinding = Utils.BindingUtils.CloneBinding(b);
                // OneWay keeps the value display-only even when the template is used in an editing
                // cell.
                newBinding.Mode = BindingMode.OneWay;
                this.ApplyBinding(newBinding, templateRoot, TextBlock.TextProperty, UpdateSourceTrigger.Explicit, false);
            }
            else
            {
                (templateRoot as TextBlock).Text = "-1";
            }
        }
        protected internal override string BindingTargetName { get { return "txt"; } }

        protected internal override string BindingTargetNameForEditing { get { return "txt"; } }

        protected internal override string CellTemplateName { get { return "SimpleIndexCellTemplate"; } }

        protected internal override string CellEditingTemplateName { get { return "SimpleIndexCellTemplate"; } }
    }
}
