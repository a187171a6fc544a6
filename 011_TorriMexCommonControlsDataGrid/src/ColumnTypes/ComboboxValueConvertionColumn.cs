/*
 * A DataGrid column shows a value through a value-conversion-aware text block while viewing and
 * edits it through a value-conversion-aware combo box. OnApplyRegularBinding and
 * OnApplyEditingBinding copy the column's settings onto whichever template root the base class
 * builds: the transformer, description visibility, zoom settings and converter. For editing, the
 * items source is rebound for each row, and the selected-value binding, selected-value path and
 * display member path are pushed to the combo box. Later changes to those three reach cells that
 * are already editing through RefreshCellContent. Keyboard editing starts only on F4 without Alt,
 * or on Alt+Up or Alt+Down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using TorriMex.Common.Controls.DataGrid.Extensibility;
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes {
    public class ComboboxValueConvertionColumn : DataGridTemplateBaseColumn {
        /// <summary>
        /// Backing field for SelectedValueBinding. It is a plain field, not a dependency property,
        /// so the setter announces changes under the name that RefreshCellContent matches.
        /// </summary>
        private BindingBase _selectedValueBinding;
        /// <summary>
        /// Defaults to Visible and is copied to both the text block and the combo box each time a
        /// template is applied.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonVisibilityProperty = DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ComboboxValueConvertionColumn), new UIPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Shares Zoomable's ZoomButtonContent property identity rather than registering a new one.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ComboboxValueConvertionColumn));
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.Register("ZoomType", typeof(object), typeof(ComboboxValueConvertionColumn), new PropertyMetadata(null));
        public bool IsDescriptionVisible {
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }
        /// <summary>
        /// Defaults to false and is copied to the cell control when a template is applied.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty = DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(ComboboxValueConvertionColumn), new UIPropertyMetadata(false));

        public object Transformer {
            get { return GetValue(TransformerProperty); }
            set { SetValue(TransformerProperty, value); }
        }
        /// <summary>
        /// Untyped, with a default of null, and handed unchanged to the text block and the combo
        /// box.
        /// </summary>
        public static readonly DependencyProperty TransformerProperty = DependencyProperty.Register("Transformer", typeof(object), typeof(ComboboxValueConvertionColumn), new UIPropertyMetadata(null));

        /// <summary>
        /// These three take their identity from ItemsControl and Selector and get a change
        /// callback. RefreshCellContent has cases for SelectedValuePath and DisplayMemberPath,
        /// while an ItemsSource change falls through to the base class.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = ItemsControl.DisplayMemberPathProperty.AddOwner(typeof(ComboboxValueConvertionColumn), new FrameworkPropertyMetadata(string.Empty, NotifyPropertyChangeForRefreshContent));
        public static readonly DependencyProperty SelectedValuePathProperty = Selector.SelectedValuePathProperty.AddOwner(typeof(ComboboxValueConvertionColumn), new FrameworkPropertyMetadata(string.Empty, NotifyPropertyChangeForRefreshContent));
        public static readonly DependencyProperty ItemsSourceProperty = ItemsControl.ItemsSourceProperty.AddOwner(typeof(ComboboxValueConvertionColumn), new FrameworkPropertyMetadata(null, NotifyPropertyChangeForRefreshContent));

        #region ZoomButtonVisibility
        public Visibility ZoomButtonVisibility {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }
        #endregion //ZoomButtonVisibility

        #region ZoomButtonContent
        public object ZoomButtonContent {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }
        #endregion //ZoomButtonContent

        #region ZoomType
        /// <summary>
        /// Identify the type of the zoom menu. Each textBox
        /// that is managed by the data grid can be decorate by
        /// zoom type and ability to support it. This property
        /// is the decorator value of the zoom value type that this 
        /// particular textBox can support.
        /// <Remark> Zoomable preffered for use </Remark>
        /// </summary>
        public object ZoomType {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
        }
        #endregion //ZoomType

        #region IValueConverter

        /// <summary>
        /// A plain CLR property, not bindable. It is read only when a template is applied, so a new
        /// converter affects only cells whose templates are applied afterward.
        /// </summary>
        private IValueConvertionDescriptor _ValueConverter;
        public IValueConvertionDescriptor ValueConverter {
            get { return _ValueConverter; }
            set { _ValueConverter = value; }
        }

        #endregion //IValueConverter
        #region OverrideMethods
        /// <summary>
        /// After the base class binds the value, five column properties are copied onto the display
        /// template root.
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell) {
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);

            TransferValue(TransformerProperty, ValueConversionAwareTextblock.TransformerProperty, templateRoot, false);
            TransferValue(IsDescriptionVisibleProperty, ValueConversionAwareTextblock.IsDescriptionVisibleProperty, templateRoot, false);
            TransferValue(ZoomTypeProperty, ValueConversionAwareTextblock.ZoomTypeProperty, templateRoot, false);

            TransferValue(ZoomButtonVisibilityProperty,
               ValueConversionAwareTextblock.ZoomButtonVisibilityProperty, templateRoot, false);

            TransferValue(ZoomButtonContentProperty,
                          ValueConversionAwareTextblock.ZoomButtonContentProperty, templateRoot, false);

            // If the root is not a ValueConversionAwareTextblock, the converter and the IsComboBox
            // flag are skipped without error.
            ValueConversionAwareTextblock textBlock = templateRoot as ValueConversionAwareTextblock;
            if (textBlock != null) {
                textBlock.Converter = ValueConverter;
                textBlock.IsComboBox = true;
            }
        }

        /// <summary>
        /// Mirrors the display path for the combo box and adds three more steps: the zoom value
        /// type, the items source, and then the selected-value binding and paths, in that order.
        /// </summary>
        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell) {
            base.OnApplyEditingBinding(templateRoot, dataItem, cell);

            TransferValue(TransformerProperty, ValueConversionAwareComboBox.TransformerProperty, templateRoot, false);
            TransferValue(IsDescriptionVisibleProperty, ValueConversionAwareComboBox.IsDescriptionVisibleProperty, templateRoot, false);
            TransferValue(ZoomTypeProperty, ValueConversionAwareComboBox.ZoomTypeProperty, templateRoot, false);

            TransferValue(ZoomButtonVisibilityProperty, 
               ValueConversionAwareComboBox.ZoomButtonVisibilityProperty, templateRoot, false);

            TransferValue(ZoomButtonContentProperty,
                ValueConversionAwareComboBox.ZoomButtonContentProperty, templateRoot, false);

            // ZoomValueType is an attached Zoomable property read from the column itself, separate
            // from ZoomType copied above.
            Zoomable.SetZoomValueType(templateRoot, Zoomable.GetZoomValueType(this));

            ValueConversionAwareComboBox comboBox = templateRoot as ValueConversionAwareComboBox;
            if (comboBox != null)
                comboBox.Converter = ValueConverter;

            this.ApplyItemSource(templateRoot, dataItem);
            var comboBoxElement = templateRoot as ValueConversionAwareComboBox;
            this.ApplyColumnProperties(comboBoxElement);
        }

        /// <summary>
        /// The base implementation is not called, so only the combo-opening keys start editing
        /// through this override.
        /// </summary>
        protected internal override void OnCellInput(object sender, InputEventArgs e) {
            if (IsComboBoxOpeningInputEvent(e)) {
                this.DataGridOwner.BeginEdit(e);
            }
        }

        /// <summary>
        /// WPF reports Key.System while Alt is held, so the real key is read from SystemKey.
        /// Traces: F4 alone gives true, Alt+F4 gives false, and Alt+Down gives true. Key-up events
        /// and non-keyboard input return false.
        /// </summary>
        private static bool IsComboBoxOpeningInputEvent(RoutedEventArgs e) {
            KeyEventArgs keyEventArgs = e as KeyEventArgs;
            if (keyEventArgs != null && keyEventArgs.KeyStates.HasFlag(KeyStates.Down)) {
                var isAltPressed = keyEventArgs.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt);
                var effectiveKey = keyEventArgs.Key;
                if (effectiveKey == Key.System) {
                    effectiveKey = keyEventArgs.SystemKey;
                }
                return (effectiveKey == Key.F4 && !isAltPressed) || (isAltPressed && (effectiveKey == Key.Up || effectiveKey == Key.Down));
            }

            return false;
        }
        #endregion //OverrideMethods

        #region ItemSource

        /// <summary>
        /// When the column's ItemsSource is bound, a new binding with the same path is made for
        /// each cell. Its source is the original expression's DataItem if one resolved; otherwise
        /// it is the row item, or the row's Data when the row is an IDataGridItemView. For example,
        /// ItemsSource bound to Options with no column data context makes each combo box bind to
        /// row.Options.
        /// </summary>
        private void ApplyItemSource(FrameworkElement templateRoot, object dataItem) {
            BindingExpression itemsSourceBindingExpression = BindingOperations
                .GetBindingExpression(this, ItemsSourceProperty);
            if (itemsSourceBindingExpression != null) {
                var itemsSourceBinding = new Binding(ValueExtractor.GetBindingPath(itemsSourceBindingExpression));
                if (itemsSourceBindingExpression.DataItem == null) {
                    if (dataItem is IDataGridItemView) {
                        itemsSourceBinding.Source = ((IDataGridItemView)dataItem).Data;
                    }
                    else {
                        itemsSourceBinding.Source = dataItem;
                    }
                }
                else {
                    itemsSourceBinding.Source = itemsSourceBindingExpression.DataItem;
                }
                BindingOperations.SetBinding(templateRoot, ValueConversionAwareComboBox.ItemsSourceProperty, itemsSourceBinding);
            }
            else {
                // An unbound ItemsSource is captured as a fixed Source, so replacing the column's
                // collection later does not reach combo boxes already built through this binding.
                BindingOperations.SetBinding(templateRoot, ValueConversionAwareComboBox.ItemsSourceProperty, new Binding { Source = this.ItemsSource });
            }
        }

        #endregion //ItemSource
 
        #region SubItemProperties

        private void ApplyColumnProperties(ValueConversionAwareComboBox comboBox) {
            this.SetSelectedValueBinding(comboBox);
            comboBox.SelectedValuePath = this.SelectedValuePath;
            comboBox.DisplayMemberPath = this.DisplayMemberPath;
        }

        /// <summary>
        /// Gets or sets a value that indicates how two-way data bound ComboBox controls obtain their SelectedValue.
        /// </summary>
        public BindingBase SelectedValueBinding {
            get { return _selectedValueBinding; }

            set {
                // Assigning the same instance does nothing. A new one re-runs coercion of
                // IsReadOnly and SortMemberPath before announcing the change.
                if(_selectedValueBinding != value) {
                    this._selectedValueBinding = value;
                    this.CoerceValue(IsReadOnlyProperty);
                    this.CoerceValue(SortMemberPathProperty);
                    this.NotifyPropertyChanged("SelectedValueBinding");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the property path that is used to get the item to display in the ComboBox controls.
        /// </summary>
        public string DisplayMemberPath {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates the property path that is used to get the SelectedValue the ComboBox controls.
        /// </summary>
        public string SelectedValuePath {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }

        /// <summary>
        /// Handles only cells whose content is a ValueConversionAwareComboBox, that is, cells in
        /// edit mode. For example, changing DisplayMemberPath while a cell is editing updates that
        /// combo box at once, while display cells and other property names go to the base class.
        /// </summary>
        protected override void RefreshCellContent(FrameworkElement element, string propertyName) {
            DataGridCell cell = element as DataGridCell;
            ValueConversionAwareComboBox comboBox = cell != null ? cell.Content as ValueConversionAwareComboBox : null;
            if(comboBox != null) {

                switch(propertyName) {
                    case "SelectedValueBinding":
                        this.SetSelectedValueBinding(comboBox);
                        break;
                    case "SelectedValuePath":
                        comboBox.SelectedValuePath = this.SelectedValuePath;
                        break;
                    case "DisplayMemberPath":
                        comboBox.DisplayMemberPath = this.DisplayMemberPath;
                        break;
                    default:
                        base.RefreshCellContent(element, propertyName);
                        break;
                }
            }
            else {
                base.RefreshCellContent(element, propertyName);
            }
        }

        /// <summary>
        /// A null SelectedValueBinding clears any binding applied earlier, and a non-null one
        /// applies the same BindingBase instance to every combo box.
        /// </summary>
        private void SetSelectedValueBinding(ValueConversionAwareComboBox comboBox) {
            var binding = this.SelectedValueBinding;
            if(binding == null) {
                BindingOperations.ClearBinding(comboBox, ValueConversionAwareComboBox.SelectedValueProperty);
            }
            else {
                BindingOperations.SetBinding(comboBox, ValueConversionAwareComboBox.SelectedValueProperty, binding);
            }
        }

        /// <summary>
        /// Gets or sets the collection that is used to generate the content of the ComboBox controls.
        /// </summary>
        public IEnumerable ItemsSource {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        #endregion //SubItemProperties

        /// <summary>
        /// The edited value is written to the source when the combo box loses focus, not on every
        /// selection change.
        /// </summary>
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return UpdateSourceTrigger.LostFocus; }
        }

        protected internal override string CellTemplateName
        {
            get { return "ComboValueConvertionColumnRegularTemplate"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "ComboValueConvertionColumnEditingTemplate"; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return ValueConversionAwareTextblock.ValueProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return ValueConversionAwareComboBox.ValueProperty; }
        }

        /// <summary>
        /// Names of the elements inside the display and editing templates that act as binding
        /// targets.
        /// </summary>
        protected internal override string BindingTargetName
        {
            get { return "txt"; }
        }

        protected internal override string BindingTargetNameForEditing
        {
            get { return "cbo"; }
        }
    }
}
