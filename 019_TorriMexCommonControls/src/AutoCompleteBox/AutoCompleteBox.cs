using System;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.AutoCompleteBox
{
    /// <summary>
    /// Editable combo box whose drop-down offers the items whose text starts with what was typed.
    /// Selecting an item sets SelectedItem; Text holds the typed text.
    /// </summary>
    public class AutoCompleteBox : ComboBox
    {
        public AutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
            StaysOpenOnEdit = true;
        }

        /// <summary>
        /// Filters the items by the new text and opens the drop-down while some match, when the
        /// text was typed rather than taken from a selected item.
        /// </summary>
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == TextProperty && IsKeyboardFocusWithin && (SelectedItem == null || GetItemText(SelectedItem) != Text))
            {
                string text = Text ?? string.Empty;
                Items.Filter = item => GetItemText(item).StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
                IsDropDownOpen = text.Length > 0 && !Items.IsEmpty;
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            Items.Filter = null;
            base.OnDropDownClosed(e);
        }

        private string GetItemText(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(DisplayMemberPath))
            {
                var property = item.GetType().GetProperty(DisplayMemberPath);
                if (property != null)
                {
                    return Convert.ToString(property.GetValue(item, null));
                }
            }
            return item.ToString();
        }
    }
}
