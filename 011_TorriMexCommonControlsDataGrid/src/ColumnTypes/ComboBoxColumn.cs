/*
 * Shows a grid row's value as text, or through an item template, in a normal cell, and as a
 * ComboBox in an editing cell. A strategy object holds the display template name and the target
 * property for the display binding, and it is swapped whenever ItemTemplate changes. For display,
 * the value binding is cloned. When DisplayMemberPath is set, the clone is decorated with a
 * converter that finds the matching item in ItemsSource and shows its display member. For editing,
 * the ComboBox takes the column's items, paths, editability, item template and read-only flag.
 * Input is then filtered: F4 and Alt+Up/Down start editing, and a read-only combo cannot change
 * its selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Controls.DataGrid.Converters;
using TorriMex.Common.Utils;
using log4net;
using Binding = System.Windows.Data.Binding;


namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
        
    public class ComboBoxColumn : DataGridTemplateBaseColumn
    {
        private static readonly ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region DATA

        private class Option
        {
            public object Val { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Pairs the display cell template name with the property the display binding targets, plus
        /// a hook that runs on loaded display content.
        /// </summary>
        private interface ITemplatingStrategy
        {
            DependencyProperty ContentProperty { get; }
            string CellTemplateName { get; }

            void ApplyContentTemplate(FrameworkElement contentContainer);
        }

        /// <summary>
        /// Starts as the text strategy and is replaced by OnItemTemplateChanged; CellTemplateName
        /// and RegularTargetBindingDP read it on each call, so they follow the current
        /// ItemTemplate.
        /// </summary>
        private ITemplatingStrategy templatingStrategy = TextBlockTemplateStrategy;

        /// <summary>
        /// Used whenever ItemTemplate is null; the display binding targets TextBlock.Text, so the
        /// cell shows the bound value as text.
        /// </summary>
        private static readonly ITemplatingStrategy TextBlockTemplateStrategy = new PredefinedTemplateStrategy
        {
            CellTemplateName = "SimpleComboBoxCellTemplate",
            ContentProperty = TextBlock.TextProperty
        };

        /// <summary>
        /// Its ApplyContentTemplate does nothing; the display depends only on the named template
        /// and the target property.
        /// </summary>
        private class PredefinedTemplateStrategy : ITemplatingStrategy
        {
            #region Implementation of ITemplatingStrategy

            public DependencyProperty ContentProperty { get; set; }

            public string CellTemplateName { get; set; }

            public void ApplyContentTemplate(FrameworkElement contentContainer)
            {
            }

            #endregion
        }

        /// <summary>
        /// Used when ItemTemplate is set: the display binding targets ContentControl.Content, and
        /// the loaded ContentControl is given the column's ItemTemplate to render the value.
        /// </summary>
        private class CustomizedTemplateStrategy : ITemplatingStrategy
        {
            private ComboBoxColumn column;
            private DataTemplate dataTemplate;

            public CustomizedTemplateStrategy(ComboBoxColumn column, DataTemplate dataTemplate)
            {
                this.column = column;
                this.dataTemplate = dataTemplate;
            }

            #region Implementation of ITemplatingStrategy

            public DependencyProperty ContentProperty { get; set; }

            public string CellTemplateName { get; set; }

            public void ApplyContentTemplate(FrameworkElement contentContainer)
            {
                var contentControl = contentContainer as ContentControl;
                if (null != contentControl)
                {
                    // Takes the template from the column at load time; content that is not a
                    // ContentControl is left unchanged.
                    contentControl.ContentTemplate = column.ItemTemplate;
                }
            }

            #endregion
        }
        #endregion DATA


        #region IsReadonlyComboboxProperty

        /// <summary>
        /// Attached flag copied onto each combo from the column's IsReadOnly; OnCellInput and
        /// PrepareCellForEdit read it to block input and keep the dropdown closed.
        /// </summary>
        public static readonly DependencyProperty IsReadonlyComboboxProperty =
            DependencyProperty.RegisterAttached("IsReadonlyCombobox", typeof(bool), typeof(ComboBoxColumn),
            new UIPropertyMetadata(false));

        // Helper for getting/ setting IsReadonlyComboboxProperty
        public static bool GetIsReadonlyComboBox(DependencyObject obj)
        {
                return (bool)obj.GetValue(IsReadonlyComboboxProperty);
            }
        public static void SetIsReadonlyComboBox(DependencyObject obj, bool value)
        {
                obj.SetValue(IsReadonlyComboboxProperty, value);
        }
        #endregion

        #region ItemTemplate
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ComboBoxColumn),
                new UIPropertyMetadata(null, OnItemTemplateChanged));

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// A null template restores the shared text strategy, moving RegularTargetBindingDP back to
        /// TextBlock.Text; any other value builds a new strategy that targets
        /// ContentControl.Content.
        /// </summary>
        private static void OnItemTemplateChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs changeArgs)
        {
            ComboBoxColumn comboBoxColumn = sender as ComboBoxColumn;
            if (null == changeArgs.NewValue)
            {
                comboBoxColumn.templatingStrategy = TextBlockTemplateStrategy;
            }
            else
            {
                comboBoxColumn.templatingStrategy = new CustomizedTemplateStrategy(comboBoxColumn, (DataTemplate) changeArgs.NewValue)
                {
                    CellTemplateName = "CustomizableComboBoxCellTemplate",
                    ContentProperty = ContentControl.ContentProperty
                };
            }
        }
        #endregion

        #region ItemsSource
        /// <summary>
        /// Shares ItemsControl's ItemsSource property; its change callback asks for a content
        /// refresh, which RefreshCellContent passes to the base because it has no case of its own
        /// for it.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            ItemsControl.ItemsSourceProperty.AddOwner(typeof(ComboBoxColumn),
                new FrameworkPropertyMetadata(null, NotifyPropertyChangeForRefreshContent));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        #endregion

        #region BindingTargetDPs
        /// <summary>
        /// Follows the strategy: TextBlock.Text by default, ContentControl.Content when
        /// ItemTemplate is set.
        /// </summary>
        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return templatingStrategy.ContentProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get
            {
                // An editable combo binds its Text, which holds typed text as well as the selected
                // item's text.
                if (IsEditable) return ComboBox.TextProperty;

                // the binding is applied to SelectedValue when SelectedValueBinding is set,
                // otherwise it is applied to SelectedItem
                return SelectedValueBinding != null ? Selector.SelectedValueProperty : Selector.SelectedItemProperty;
            }
        }
        #endregion

        #region EditUpdateSourceTrigger
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get
            {
                // a non-editable combobox updates the source each time the selection changes,
                // an editable one is updated explicitly
                return IsEditable ? UpdateSourceTrigger.Explicit : UpdateSourceTrigger.PropertyChanged;
            }
        }
        #endregion

        #region Apply regular/ editing bindings
        /// <summary>
        /// Builds the display binding for a normal cell. Example: with DisplayMemberPath "Name",
        /// SelectedValuePath "Id" and a row value of 2, the converter finds the item whose Id is 2
        /// and the cell shows its Name. With an empty DisplayMemberPath, the raw value is shown.
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            log.Debug("Applying regular binding in " + this.GetType().Name);

            // Binding takes precedence; SelectedValueBinding is the fallback, so a column set up
            // only through SelectedValueBinding still displays something.
            BindingBase binding = Binding;
            if (binding == null)
                binding = SelectedValueBinding;

            if (!string.IsNullOrEmpty(DisplayMemberPath))
            {
                // The clone is altered rather than the column's own binding, so each cell gets its
                // own converter chain and the shared binding never gathers converters across
                // cells.
                binding = binding.CloneBinding();

                IBindingAdapter parentBinding = binding.GetBindingAdapter();
                // The binding's existing converter is kept inside the chain, and the display
                // converter is added to the chain further down.
                DecoratingConvertersChain convertersChain = DecoratingConvertersChain.Create(parentBinding.Converter);

                DisplayMemberValueConverter displayMemberValueConverter = new DisplayMemberValueConverter()
                {
                    SelectedValuePath = SelectedValuePath,
                    DisplayMemberPath = DisplayMemberPath,
                };
                // A bound ItemsSource is bound again onto the converter, so the converter tracks
                // the same list; an unbound list is copied as a value instead.
                BindingBase itemsSourceBinding = BindingOperations.GetBindingBase(this, ItemsSourceProperty);
                if (itemsSourceBinding != null)
                {
                    // Cloned so that setting a source on its parts leaves the column's binding
                    // untouched.
                    itemsSourceBinding = itemsSourceBinding.CloneBinding();
                    // The converter is a plain DependencyObject with no DataContext to inherit, so
                    // each part without its own source gets the row's item as its source.
                    itemsSourceBinding.ForEachBinding(b => 
                    {
                        // if there is no source (or RelativeSource / ElementName specified) then take it from dataContext of row
                        EnsureBindingHasSource(b, dataItem);
                    });
                    
                    ApplyBinding(itemsSourceBinding, displayMemberValueConverter, DisplayMemberValueConverter.ItemsSourceProperty, EditUpdateSourceTrigger, false);
                }
                else
                {
                    TransferValue(ItemsSourceProperty, DisplayMemberValueConverter.ItemsSourceProperty, displayMemberValueConverter, false);
                }

                convertersChain.AddDecoratingConverter(displayMemberValueConverter);

                // Set on the clone's adapter, so the chain replaces the converter on the clone
                // only.
                parentBinding.Converter = convertersChain;
            }

            // The Explicit trigger means the display element never writes its value back by
            // itself.
            ApplyBinding(binding, templateRoot, RegularTargetBindingDP, UpdateSourceTrigger.Explicit, false);
        }

        /// <summary>
        /// Only a binding with no Source, no RelativeSource and no ElementName is changed; a
        /// binding that names its own source keeps it.
        /// </summary>
        private void EnsureBindingHasSource(Binding binding, object dataContext)
        {
            if (binding.Source == null && binding.RelativeSource == null && string.IsNullOrEmpty(binding.ElementName))
            {
                binding.Source = dataContext;
            }
        }

        /// <summary>
        /// Prepares the editing combo: items, column properties, key handling and the read-only
        /// flag. The template root is used as a ComboBox.
        /// </summary>
        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            ComboBox comboBox = templateRoot as ComboBox;

            log.Debug("Applying editing binding in " + this.GetType().Name);

            BindingExpressionBase itemsSourceBinding = BindingOperations.GetBindingExpressionBase(this, ItemsSourceProperty);
            if (itemsSourceBinding != null)
            {
                // we need to specify ItemsSource again for editing cell, binding is cloned to prevent potential issues
                BindingBase parentBinding = itemsSourceBinding.ParentBindingBase.CloneBinding();
                BindingOperations.SetBinding(templateRoot, ItemsControl.ItemsSourceProperty, parentBinding);
            }
            else
            {
                comboBox.ItemsSource = ItemsSource;
            }

            ApplyColumnProperties(comboBox);

            // Both handlers are removed again in comboBox_Unloaded, so each load adds one
            // subscription and each unload takes it away.
            comboBox.PreviewKeyDown += comboBox_PreviewKeyDown;
            comboBox.Unloaded += comboBox_Unloaded;

            // Copies IsReadOnly into the attached flag that OnCellInput and PrepareCellForEdit
            // then read on this combo.
            TransferValue(IsReadOnlyProperty, IsReadonlyComboboxProperty, comboBox, false);
        }

        /// <summary>
        /// Runs the strategy's content hook only on display content; the editing combo gets its
        /// item template through ApplyColumnProperties instead.
        /// </summary>
        internal override FrameworkElement LoadTemplateContent(bool isEditing, object dataItem, DataGridCell cell)
        {
            FrameworkElement content = base.LoadTemplateContent(isEditing, dataItem, cell);

            FrameworkElement templateRoot = GetTrueChild(content, isEditing);
            if (!isEditing)
            {
                templatingStrategy.ApplyContentTemplate(templateRoot);

            }

            return content;
        }

        private void comboBox_Unloaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).Unloaded -= comboBox_Unloaded;
            (sender as ComboBox).PreviewKeyDown -= comboBox_PreviewKeyDown;
        }

        private void comboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            #region Fixed on: 10-02-2009
            // When the dropdown is closed, End/ Home keys are not handled by the combobox
            // but passed on to the grid
            if (e.Key == Key.End || e.Key == Key.Home)
            {
                // While the dropdown is open, Home and End are left to the combo.
                if (!comboBox.IsDropDownOpen)
                {
                    // preventing combobox handling the key events
                    e.Handled = true;

                    // raising the same key as KeyDown on the grid
                    KeyEventArgs replayedFocusArgs = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, e.Key);
                    // A new KeyEventArgs with the same device, source, time and key is built,
                    // because the original has just been marked handled; the grid receives it as
                    // its own KeyDown.
                    replayedFocusArgs.RoutedEvent = Keyboard.KeyDownEvent;
                    DataGridOwner.RaiseEvent(replayedFocusArgs);
                }
            }
            #endregion Fixed on: 10-02-2009
        }

        /// <summary>
        /// Copies the column's settings onto the combo each time editing starts. RefreshCellContent
        /// updates the two paths and the SelectedValue binding later; IsEditable has no refresh, so
        /// it is read only here.
        /// </summary>
        private void ApplyColumnProperties(ComboBox comboBox)
        {
            SetSelectedValueBinding(comboBox);

            comboBox.SelectedValuePath = SelectedValuePath;
            comboBox.DisplayMemberPath = DisplayMemberPath;

            comboBox.IsEditable = IsEditable;

            // Gives the dropdown items the column's ItemTemplate, so they render the same way as a
            // templated display cell.
            TransferValue(ItemTemplateProperty, ItemsControl.ItemTemplateProperty, comboBox, false);
        }

        protected internal override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e)
        {
            ComboBox comboBox = fe as ComboBox;
            MouseEventArgs mouseEventArgs = e as MouseEventArgs;

            // the grid handles the mouse click to enter the editing mode, so the dropdown does not open by itself;
            // it is opened here if the click landed on the combobox
            if (mouseEventArgs != null && comboBox != null && !GetIsReadonlyComboBox(comboBox)
                && VisualTreeHelper.HitTest(comboBox, mouseEventArgs.GetPosition(comboBox)) != null)
            {
                // Keyboard entry, a read-only combo or a click that misses the combo all leave the
                // dropdown closed.
                comboBox.IsDropDownOpen = true;
            }
        }
        #endregion

        #region BindingTargetName
        protected internal override string BindingTargetName
        {
            get { return "cbo"; }
        }
        #endregion

        #region CellTemplateName
        /// <summary>
        /// SimpleComboBoxCellTemplate by default, CustomizableComboBoxCellTemplate when
        /// ItemTemplate is set.
        /// </summary>
        protected internal override string CellTemplateName
        {
            get { return templatingStrategy.CellTemplateName; }
        }

        /// <summary>
        /// Editing uses one template whatever the ItemTemplate is; the item template reaches it
        /// through ApplyColumnProperties.
        /// </summary>
        protected internal override string CellEditingTemplateName
        {
            get { return "SimpleComboBoxEditingCellTemplate"; }
        }
        #endregion

        /// <summary>
        /// Filters input on a cell that holds a ComboBox. Opening keys start editing, or are
        /// swallowed when the combo is read-only. Mouse events and unmodified key presses are
        /// swallowed only on a read-only combo, so it can't change its selection; all other input
        /// passes untouched.
        /// </summary>
        protected internal override void OnCellInput(object sender, InputEventArgs e)
        {
            ComboBox comboBox = GetContainedElementFromCell(sender as DataGridCell) as ComboBox;
            if (comboBox != null)
            {
                if (IsComboBoxOpeningInputEvent(e))
                {
                    if (GetIsReadonlyComboBox(comboBox))
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        // The original input event is handed to BeginEdit and is left unhandled.
                        DataGridOwner.BeginEdit(e);
                        return;
                    }
                }
                else if (e is MouseEventArgs || CanTriggerSelectionChange(e))
                {
                    if (GetIsReadonlyComboBox(comboBox))
                    {
                        e.Handled = true;                       
                    }
                }
            }
        }

        /// <summary>
        /// True only for a key-down with none of Alt, Control, Shift or Windows held. Example: Down
        /// alone gives true; Shift+Down or Ctrl+C gives false, so those pass through even on a
        /// read-only combo.
        /// </summary>
        private static bool CanTriggerSelectionChange(RoutedEventArgs e)
        {
            KeyEventArgs keyEventArgs = e as KeyEventArgs;

            if (keyEventArgs != null && keyEventArgs.KeyStates.HasFlag(KeyStates.Down))
            {
                // only a key pressed without any modifier keys counts
                if (!keyEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) &&
                    !keyEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) &&
                    !keyEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) &&
                    !keyEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Example: Alt+Down arrives as Key.System with SystemKey Down and Alt held, which gives
        /// true; F4 alone gives true; Alt+F4 gives false.
        /// </summary>
        private static bool IsComboBoxOpeningInputEvent(RoutedEventArgs e)
        {
            KeyEventArgs keyEventArgs = e as KeyEventArgs;

            if (keyEventArgs != null && keyEventArgs.KeyStates.HasFlag(KeyStates.Down))
            {
                bool isAlt = keyEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt);
                // when Alt is pressed, Key will be Key.System and real key data will be in SystemKey property
                Key key = keyEventArgs.Key == Key.System ? keyEventArgs.SystemKey : keyEventArgs.Key;

                // F4 without Alt, or Alt+Up/ Alt+Down open the dropdown
                return (key == Key.F4 && !isAlt) || (isAlt && (key == Key.Up || key == Key.Down));
            }

            return false;
        }

        #region SelectedValueBinding

        /// <summary>
        /// A plain field, not a dependency property, so it cannot be set by a binding or a style;
        /// it holds a binding to apply, not a value.
        /// </summary>
        private BindingBase _selectedValueBinding;
        public BindingBase SelectedValueBinding
        {
            get
            {
                return _selectedValueBinding;
            }
            set
            {
                // Assigning the same instance is ignored, so no coercion or refresh takes place.
                if (_selectedValueBinding != value)
                {
                    _selectedValueBinding = value;
                    // refreshing read-only state and sort member path on the value change
                    CoerceValue(IsReadOnlyProperty);
                    CoerceValue(SortMemberPathProperty);

                    // This name matches the RefreshCellContent case that rebinds the combo's
                    // SelectedValue.
                    NotifyPropertyChanged("SelectedValueBinding");
                }
            }
        }


        #endregion

        #region DisplayMemberPath
        /// <summary>
        /// Shares ItemsControl's DisplayMemberPath with an empty default. A non-empty value makes
        /// OnApplyRegularBinding add the display converter, and any change asks for a content
        /// refresh.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty =
            ItemsControl.DisplayMemberPathProperty.AddOwner(typeof(ComboBoxColumn),
                new FrameworkPropertyMetadata(string.Empty, NotifyPropertyChangeForRefreshContent));

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }
        #endregion

        #region IsEditable
        /// <summary>
        /// Unlike the path properties it has no change callback; EditingTargetBindingDP,
        /// EditUpdateSourceTrigger and ApplyColumnProperties read it when they run.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty =
            ComboBox.IsEditableProperty.AddOwner(typeof(ComboBoxColumn), new FrameworkPropertyMetadata(false));

        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }
        #endregion

        #region SelectedValuePath
        /// <summary>
        /// Empty by default, which makes the display converter compare whole items with the row
        /// value.
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty =
            Selector.SelectedValuePathProperty.AddOwner(typeof(ComboBoxColumn),
                new FrameworkPropertyMetadata(string.Empty, NotifyPropertyChangeForRefreshContent));

        /// <summary>
        /// Gets or sets a path that will be used to extract the SelectedValue from the SelectedItem.
        /// </summary>
        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }
        #endregion

        #region RefreshCellContent

        protected override void RefreshCellContent(FrameworkElement element, string propertyName)
        {
            // the Binding target of this column is contained in the inner ComboBox itself,
            // so the ComboBox properties are refreshed here
            var cell = element as DataGridCell;
            // Only a cell whose content is itself a ComboBox is updated here; any other cell, and
            // any other property name, go to the base.
            if (cell != null && cell.Content is ComboBox)
            {
                ComboBox comboBox = cell.Content as ComboBox;

                switch (propertyName)
                {
                    case "SelectedValueBinding":
                        SetSelectedValueBinding(comboBox);
                        break;
                    case "SelectedValuePath":
                        comboBox.SelectedValuePath = SelectedValuePath;
                        break;
                    case "DisplayMemberPath":
                        comboBox.DisplayMemberPath = DisplayMemberPath;
                        break;

                    default:
                        base.RefreshCellContent(element, propertyName);
                        break;
                }
            }
            else
            {
                base.RefreshCellContent(element, propertyName);
            }
        }

        /// <summary>
        /// Clearing on null removes a binding left over from an earlier SelectedValueBinding, since
        /// RefreshCellContent may call this again on the same combo.
        /// </summary>
        private void SetSelectedValueBinding(ComboBox comboBox)
        {
            BindingBase selectedValueBinding = SelectedValueBinding;
            if (selectedValueBinding == null)
                BindingOperations.ClearBinding(comboBox, Selector.SelectedValueProperty);
            else
                BindingOperations.SetBinding(comboBox, Selector.SelectedValueProperty, selectedValueBinding);
        }
        #endregion

        #region GetBoundPropertyName
        /// <summary>
        /// When Binding is unset, the name comes from SelectedValueBinding's path, but only if that
        /// is a plain Binding; any other kind of binding, or none, gives null.
        /// </summary>
        internal override string GetBoundPropertyName(object item)
        {
            if (Binding == null)
            {
                Binding valueBinding = SelectedValueBinding as Binding;
                if (valueBinding != null)
                    return ValueExtractor.GetBindingPath(valueBinding);
                else
                    return null;
            }
            else
            {
                return base.GetBoundPropertyName(item);
            }
        }
        #endregion

        #region DisplayMemberValueConverter

        /// <summary>
        /// This class is designed to convert a value of the item from ItemsSource (which is actually SelectedValue) into
        /// the value found at DisplayMemberPath of that item (or the item itself when no DisplayMemberPath is given).
        /// </summary>
        class DisplayMemberValueConverter : DependencyObject, IValueConverter
        {
            #region ItemsSource dependency property
            /// <summary>
            /// Typed IList so Convert can check Count first; OnApplyRegularBinding fills it by
            /// binding or by copying the value, which works because the converter is a
            /// DependencyObject.
            /// </summary>
            public static readonly DependencyProperty ItemsSourceProperty =
                DependencyProperty.Register("ItemsSource", typeof(IList), typeof(DisplayMemberValueConverter), new UIPropertyMetadata(null));

            public IList ItemsSource
            {
                get { return (IList)GetValue(ItemsSourceProperty); }
                set { SetValue(ItemsSourceProperty, value); }
            }
            #endregion

            /// <summary>
            /// Each path is used as a single property name, looked up by reflection on the item's
            /// runtime type.
            /// </summary>
            public string DisplayMemberPath { get; set; }
            public string SelectedValuePath { get; set; }


            #region IValueConverter Members

            /// <summary>
            /// Example: items {Id=1, Name="One"} and {Id=2, Name="Two"}, with SelectedValuePath
            /// "Id" and DisplayMemberPath "Name". Value 2 matches the second item and "Two" is
            /// returned; value 3 matches nothing and comes back as 3. A null or empty list also
            /// returns the value unchanged.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (ItemsSource == null || ItemsSource.Count == 0)
                    return value;

                PropertyInfo valueProperty = null;

                // The property is looked up on the first non-null item's type only, so every item must
                // share that type. The column's empty SelectedValuePath finds no property, and the
                // items are then compared whole.
                object firstItem = ItemsSource.Cast<object>().FirstOrDefault(i => i != null);
                if (SelectedValuePath != null && firstItem != null)
                    valueProperty = firstItem.GetType().GetProperty(SelectedValuePath);

                foreach (object listItem in ItemsSource)
                {
                    // Null items are skipped and the search goes on.
                    if (listItem == null)
                        continue;

                    object itemValue = listItem;

                    if (valueProperty != null)
                        itemValue = valueProperty.GetValue(listItem, null);

                    // object.Equals compares boxed numbers and strings by value, but a boxed int 2
                    // and a boxed long 2 do not match.
                    if (Equals(itemValue, value))
                    {
                        // The column creates this converter only with a non-empty
                        // DisplayMemberPath, so there the display member's value is returned.
                        if (DisplayMemberPath == null)
                            return listItem;
                        else
                            return listItem.GetType().GetProperty(DisplayMemberPath).GetValue(listItem, null);
                    }
                }

                return value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }

            #endregion
        }
        #endregion
    }
}
