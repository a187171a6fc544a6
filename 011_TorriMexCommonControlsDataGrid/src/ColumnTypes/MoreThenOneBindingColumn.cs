/*
 * Column that shows two values per cell. The first comes from the column's Binding and the second
 * from AdditionalBinding. Automatic binding is turned off for both modes, so the column wires the
 * targets itself. In display mode, after the base hook runs, it finds the TextBlocks named
 * "RedTBL" and "GreenTBL" in the regular template. In editing mode it finds the TextBoxes named
 * "RedTBX" and "GreenTBX" in the editing template. Binding goes to the first element of each pair
 * and AdditionalBinding to the second.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class MoreThenOneBindingColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// Drives the second element of each pair; it is used only in the two OnApply hooks below.
        /// </summary>
        public Binding AdditionalBinding { get; set; }

        protected internal override string CellTemplateName
        {
            get { return "MoreThenOneBindingRegular"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "MoreThenOneBindingEditing"; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return TextBlock.TextProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return TextBox.TextProperty; }
        }

        /// <summary>
        /// Returning false keeps the base class from binding a single target. The column binds its
        /// two named targets itself instead.
        /// </summary>
        protected internal override bool BindRegularAutomatically
        {
            get { return false; }
        }

        protected internal override bool BindEditingAutomatically
        {
            get { return false; }
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem,
                                                               DataGridCell cell)
        {
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);
            // Each named element receives the result of BindingUtils.CloneBinding rather than the
            // column's own Binding object. FindName works only if the template defines these exact
            // names.
            BindingOperations.SetBinding(templateRoot.FindName("RedTBL") as TextBlock, RegularTargetBindingDP,
                                         BindingUtils.CloneBinding(Binding));
            BindingOperations.SetBinding(templateRoot.FindName("GreenTBL") as TextBlock, RegularTargetBindingDP,
                                         BindingUtils.CloneBinding(AdditionalBinding));
        }

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem,
                                                               DataGridCell cell)
        {
            base.OnApplyEditingBinding(templateRoot, dataItem, cell);
            BindingOperations.SetBinding(templateRoot.FindName("RedTBX") as TextBox, EditingTargetBindingDP,
                                         BindingUtils.CloneBinding(Binding));
            BindingOperations.SetBinding(templateRoot.FindName("GreenTBX") as TextBox, EditingTargetBindingDP,
                                         BindingUtils.CloneBinding(AdditionalBinding));
        }
    }
}
