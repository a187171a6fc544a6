/*
 * Finds the editor inside a template-column DataGrid cell, reaches its AutoCompleteBox or
 * ComboBox, and reports whether the mouse is over that control's open drop-down popup.
 */
using TorriMex.Common.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TorriMex.Common.Controls.DataGrid
{
    public static class PopupHelper
    {
        public static bool IsMouseOverPopup(DataGridCell cell)
        {
            Popup popup = null;
            if (cell != null)
            {
                var templateColumn = cell.Column as DataGridTemplateBaseColumn;
                if (templateColumn == null)
                    return false;

                // The editor is taken from a fixed depth of four in the cell's visual tree.
                // GetTrueChild then resolves it to the real editing control for the cell's current
                // edit state.
                var editingElement = cell.GetChildAtLevel<FrameworkElement>(4);
                if (editingElement == null)
                    return false;

                var editingChild = templateColumn.GetTrueChild(editingElement, cell.IsEditing);

                var autoCompleteBox = editingChild as AutoCompleteBox.AutoCompleteBox;
                var comboBox = editingChild as ComboBox;
                // This wrapper is not itself the ComboBox to inspect; the ComboBox is searched for
                // among its visual children.
                if (editingChild is Extensibility.ValueConversionAwareComboBox)
                {
                    comboBox = UIUtils.GetVisualChild<ComboBox>(editingChild);
                }
                if (autoCompleteBox != null)
                {
                    if (autoCompleteBox.IsDropDownOpen)
                    {
                        popup = GetPopupFromComboBox(autoCompleteBox);
                    }
                }
                else if (comboBox != null && comboBox.IsDropDownOpen)
                {
                    popup = GetPopupFromComboBox(comboBox);
                }
            }
            // This gives false for a null cell, a non-template column, a missing editor, a closed
            // drop-down, or a template with no part by that name.
            return popup != null && popup.IsMouseOver;
        }

        private static Popup GetPopupFromComboBox(ComboBox comboBox)
        {
            return (Popup)comboBox.Template.FindName("PART_Popup", comboBox);
        }
    }
}
