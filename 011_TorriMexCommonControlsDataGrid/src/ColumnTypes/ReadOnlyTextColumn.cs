/*
 * A text column uses one read-only template for both display and editing, and binds the display
 * template to the target property the base class uses for editing. ApplyExtendedProperties is
 * overridden with an empty body, so nothing extra is applied to the TextBox here.
 * IsReadOnlyCaretVisible defaults to false.
 */
using System.Windows.Controls;
using System.Windows;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes {
    public class ReadOnlyTextColumn : TextColumn {
        public static readonly DependencyProperty IsReadOnlyCaretVisibleProperty =
           DependencyProperty.Register("IsReadOnlyCaretVisible", typeof(bool), typeof(TextColumn), new UIPropertyMetadata(false));
        public bool IsReadOnlyCaretVisible {
            get { return (bool)GetValue(IsReadOnlyCaretVisibleProperty); }
            set { this.SetValue(IsReadOnlyCaretVisibleProperty, value); }
        }

        protected internal override DependencyProperty RegularTargetBindingDP {
            get { return base.EditingTargetBindingDP; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "SimpleReadOnlyTextEditingCellTemplate"; }
        }

        protected internal override string CellTemplateName
        {
            get { return "SimpleReadOnlyTextEditingCellTemplate"; }
        }

        protected override void ApplyExtendedProperties(TextBox txt)
        {
        }
    }
}
