/*
 * Supplies a data grid column that displays its cell through a combo box template and edits it
 * through an AutoCompleteBox template. It gives the base template column the dependency
 * properties, element names and template keys to bind. When the editing template is bound, the
 * column's ItemsSource is passed to the AutoCompleteBox. If the row's bound value is null, the
 * first available item is selected. When editing starts, keyboard focus goes to the inner TextBox
 * if one is found.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Controls.AutoCompleteBox;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class AutoCompleteBoxColumn : DataGridTemplateBaseColumn
    {
        // this is a temporary patch for our ComboBox problem with FreezableCollection
        public static readonly DependencyProperty ItemsSourceProperty = ItemsControl.ItemsSourceProperty.AddOwner(
          typeof(AutoCompleteBoxColumn),
          new FrameworkPropertyMetadata(null, NotifyPropertyChangeForRefreshContent));

        /// <summary>
        /// Items offered by the editing AutoCompleteBox; changes go through
        /// NotifyPropertyChangeForRefreshContent as declared in the property metadata.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        protected internal override DependencyProperty RegularTargetBindingDP => TextBlock.TextProperty;

        protected internal override DependencyProperty EditingTargetBindingDP => AutoCompleteBox.AutoCompleteBox.SelectedItemProperty;

        /// <summary>
        /// PropertyChanged means a new selection is written back as soon as it changes rather than
        /// when focus leaves.
        /// </summary>
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger => UpdateSourceTrigger.PropertyChanged;

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell) {
            // transfer the combo's datasource:
            TransferValue(ItemsSourceProperty, AutoCompleteBox.AutoCompleteBox.ItemsSourceProperty, templateRoot, false);

            // In case the binding is at some level of depth, we can't ensure that the SelectedValue would change,
            // If the initial value is null, but still when you set the SelectedValue.
            // So, we will set it manually to the first item:
            string bindingPath = ValueExtractor.GetBindingPath(Binding as Binding);
            // Reads the row's current value by following the column binding's path from the data
            // item.
            object bindingValue = ValueExtractor.ExtractValue<object>(dataItem, bindingPath);
            // Only a null value triggers the fallback; an existing value is left for the binding
            // to show.
            if (bindingValue == null) {
                AutoCompleteBox.AutoCompleteBox acb = templateRoot as AutoCompleteBox.AutoCompleteBox;
                // An IList is indexed directly, e.g. a list of three items selects item 0, while
                // an empty list selects nothing.
                IList itemsSource = acb.ItemsSource as IList;
                if (itemsSource != null) {
                    if (itemsSource.Count > 0) {
                        acb.SelectedItem = itemsSource[0];
                    }
                } else if (acb.ItemsSource != null) {
                    // Other enumerables are walked only far enough to take the first element; an
                    // empty or null source leaves SelectedItem unchanged.
                    IEnumerator enumerator = acb.ItemsSource.GetEnumerator();
                    if (enumerator.MoveNext()) {
                        acb.SelectedItem = enumerator.Current;
                    }
                }
            }
        }

        /// <summary>
        /// Focuses the AutoCompleteBox's first TextBox descendant so typing goes straight into the
        /// text, falls back to the box itself, and does nothing for other element types.
        /// </summary>
        protected internal override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e) {
            AutoCompleteBox.AutoCompleteBox acb = fe as AutoCompleteBox.AutoCompleteBox;
            if (acb != null) {
                // focus the editable textbox
                UIElement element = VisualTreeUtils.GetFirstChildOfType<TextBox>(acb);
                if (element == null) {
                    element = acb;
                }

                element.Focus();
            }
        }

        /// <summary>
        /// Element names inside the display and editing templates, paired with the two template
        /// keys below.
        /// </summary>
        protected internal override string BindingTargetName => "cbo";

        protected internal override string BindingTargetNameForEditing => "acb";

        protected internal override string CellTemplateName => "SimpleComboBoxCellTemplate";

        protected internal override string CellEditingTemplateName => "SimpleAutoCompleteBoxEditingCellTemplate";
    }
}
