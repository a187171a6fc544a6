/*
 * A read-only grid column whose cells show a value together with an optional description, using
 * one template for both display and editing. The value is bound to
 * TextBlockWithDescriptionControl.ValueProperty on the template element named "txt". Each time a
 * cell is bound, the column's IsDescriptionVisible and Description settings are passed to the
 * template root. Every editing member returns its display counterpart, so entering edit mode
 * builds the same control rather than switching to an editor.
 */
using System.Windows;

using TorriMex.Common.Controls.DataGrid.Extensibility;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class TextBlockWithDescriptionColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// Defaults to false, so descriptions stay hidden unless the column turns them on.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(TextBlockWithDescriptionColumn),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description",
            typeof(string), typeof(TextBlockWithDescriptionColumn), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Columns start read-only, which matches the editing members below all pointing back to
        /// the display template.
        /// </summary>
        public TextBlockWithDescriptionColumn()
        {
            IsReadOnly = true;
        }

        public bool IsDescriptionVisible { get { return (bool)GetValue(IsDescriptionVisibleProperty); } set { SetValue(IsDescriptionVisibleProperty, value); } }

        public string Description { get { return (string)GetValue(DescriptionProperty); } set { SetValue(DescriptionProperty, value); } }

        protected internal override string CellTemplateName { get { return "TextBlockWithDescriptionTemplate"; } }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return TextBlockWithDescriptionControl.ValueProperty; }
        }

        protected internal override string BindingTargetName { get { return "txt"; } }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem,
            System.Windows.Controls.DataGridCell cell)
        {
            // The base binds the cell value first. The two column-level settings are then
            // transferred onto the same template root, both with elementRequired false.
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);
            TransferValue(IsDescriptionVisibleProperty, TextBlockWithDescriptionControl.IsDescriptionVisibleProperty,
                templateRoot, elementRequired: false);
            TransferValue(DescriptionProperty, TextBlockWithDescriptionControl.DescriptionProperty, templateRoot,
                elementRequired: false);
        }

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem,
            System.Windows.Controls.DataGridCell cell)
        {
            OnApplyRegularBinding(templateRoot, dataItem, cell); // Same operation.
        }

        /// <summary>
        /// Returning the display template name makes the editing template identical, so the editing
        /// binding target and element name below must match it too.
        /// </summary>
        protected internal override string CellEditingTemplateName { get { return CellTemplateName; } }

        protected internal override DependencyProperty EditingTargetBindingDP { get { return RegularTargetBindingDP; } }

        protected internal override string BindingTargetNameForEditing { get { return BindingTargetName; } }
    }
}
