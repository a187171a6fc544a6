/*
 * Acts as a DataGrid column that picks, for each row item, another template column to do the real
 * work, and forwards template loading, binding and editing to it. The delegate column and its
 * binding come from the explicit ColumnType and Binding values. When those are unset, they come
 * from bindings set by Initialize or Bind, evaluated by hand against the row item through
 * ValueExtractor and the binding's converter. LoadTemplateContent resolves the delegate, gives it
 * a copy of the binding sourced on the item, copies this column's settings onto it and hands it
 * the owner grid. The overrides below then forward to whatever CurrentColumn holds at that moment.
 * Items that raise PropertyChanged are watched for the selector path so their cell is regenerated;
 * those subscriptions are dropped when the grid unloads and re-established for leading items when
 * it loads again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Controls.DataGrid.Converters;
using TorriMex.Common.Controls.DataGrid.Extensibility;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    [Obsolete("You should use the VariantColumn instead of this column.")]
    public class TemplatedColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// Reflection handle on DataGridColumn's non-public _dataGridOwner field;
        /// LoadTemplateContent writes this column's owner into the delegate column through it, so
        /// the delegate reports the same owner grid as this column.
        /// </summary>
        private static readonly FieldInfo _dataGridOwner = typeof(DataGridColumn).GetField("_dataGridOwner", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Set on the first LoadTemplateContent so the Loaded and Unloaded handlers are attached to
        /// the owner grid once for this column, not once per cell.
        /// </summary>
        private bool registeredForLoadingEvents;
        /// <summary>
        /// Set by OnDataGridUnloaded and cleared by OnDataGridLoaded only after enough items have
        /// been re-resolved; Loaded does nothing while it is false.
        /// </summary>
        private bool wasUnloaded;

        /// <summary>
        /// Explicit delegate column used for every row; when it is null,
        /// SetCurrentColumnTypeAndBinding evaluates the binding set on this property against each
        /// row item instead.
        /// </summary>
        public static readonly DependencyProperty ColumnTypeProperty =
            DependencyProperty.Register("ColumnType", typeof(DataGridTemplateBaseColumn), typeof(TemplatedColumn), new FrameworkPropertyMetadata());

        /// <summary>
        /// Forwarded only to TextColumn, DecimalTextColumn and NumericTextColumn delegates;
        /// defaults to 0.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(TemplatedColumn), new UIPropertyMetadata(0));

        /// <summary>
        /// Shares ItemsControl.ItemsSource; forwarded only to AutoCompleteBoxColumn and
        /// ComboBoxColumn delegates.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            ItemsControl.ItemsSourceProperty.AddOwner(
                typeof(TemplatedColumn),
                new FrameworkPropertyMetadata(null, NotifyPropertyChangeForRefreshContent));

        /// <summary>
        /// Backing field of SelectedValueBinding, which is a plain CLR property rather than a
        /// dependency property.
        /// </summary>
        private BindingBase _selectedValueBinding;

        public static readonly DependencyProperty DisplayMemberPathProperty =
            ItemsControl.DisplayMemberPathProperty.AddOwner(
                typeof(TemplatedColumn), new FrameworkPropertyMetadata(string.Empty, NotifyPropertyChangeForRefreshContent));

        public static readonly DependencyProperty SelectedValuePathProperty =
            Selector.SelectedValuePathProperty.AddOwner(
                typeof(TemplatedColumn), new FrameworkPropertyMetadata(string.Empty, NotifyPropertyChangeForRefreshContent));

        /// <summary>
        /// Forwarded only to MaskedTextColumn delegates.
        /// </summary>
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(TemplatedColumn), new UIPropertyMetadata(null));

        /// <summary>
        /// Forwarded only to RegExTextColumn delegates.
        /// </summary>
        public static readonly DependencyProperty RegExProperty =
            DependencyProperty.Register("RegEx", typeof(string), typeof(TemplatedColumn), new UIPropertyMetadata(null));

        /// <summary>
        /// Forwarded only to the three zoomable delegate types checked first in TransferValues.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty =
            Zoomable.ZoomButtonContentProperty.AddOwner(typeof(TemplatedColumn));

        public TemplatedColumn()
        {
        }

        /// <summary>
        /// BindingProperty is registered here with TemplatedColumn as owner, so the Binding
        /// override is a dependency property that Initialize and Bind can target with a binding.
        /// </summary>
        static TemplatedColumn()
        {
            BindingProperty = DependencyProperty.Register("Binding", typeof(BindingBase), typeof(TemplatedColumn), new FrameworkPropertyMetadata(null)); ;
        }

        /// <summary>
        /// Prepares the delegate column for this row before the base loads the template; each step
        /// relies on the one before, and the delegate must be resolved and configured before
        /// base.LoadTemplateContent uses the forwarding members below.
        /// </summary>
        internal override FrameworkElement LoadTemplateContent(bool isEditing, object dataItem, DataGridCell cell)
        {
            // DataGridOwner must already be set on the first call, since the handlers are attached
            // to it here.
            if (!registeredForLoadingEvents)
            {
                this.DataGridOwner.Unloaded += OnDataGridUnloaded;
                this.DataGridOwner.Loaded += OnDataGridLoaded;
                registeredForLoadingEvents = true;
            }

            // CurrentColumn is a single field, so this and every later step, and every forwarding
            // override, act on the delegate chosen for the most recently resolved item.
            SetCurrentColumnTypeAndBinding(dataItem);

            // CurrentBinding must be a Binding for this cast. The clone gets the row item as
            // Source, so the delegate binds straight to this item while the resolved binding
            // itself stays untouched for other rows.
            var clonedBinding = BindingUtils.CloneBinding((Binding)CurrentBinding);
            clonedBinding.Source = dataItem;
            CurrentColumn.Binding = clonedBinding;
            // A read-only delegate leaves the cell unable to take clicks, keyboard focus or a tab
            // stop; an editable one turns all three back on.
            SetEditable(cell, !CurrentColumn.IsReadOnly);
            // Throws when the delegate's type is not one of those TransferValues handles, so the
            // owner assignment and the base call below are not reached.
            TransferValues();

            // Gives the delegate this column's owner grid through the reflected field.
            _dataGridOwner.SetValue(CurrentColumn, DataGridOwner);

            return base.LoadTemplateContent(isEditing, dataItem, cell);
        }

        /// <summary>
        /// Explicit values win: with ColumnType set, every row gets the same delegate, and with
        /// Binding set, every row gets the same binding. Only a null one falls back to evaluating
        /// its bound selector against dataItem, which yields null when nothing is bound there or
        /// the item is null.
        /// </summary>
        internal void SetCurrentColumnTypeAndBinding(object dataItem)
        {
            if (ColumnType == null)
            {
                CurrentColumn = GetBindingValue<DataGridTemplateBaseColumn>(ColumnTypeProperty, dataItem);
            }
            else
            {
                CurrentColumn = ColumnType;
            }

            if (Binding == null)
            {
                CurrentBinding = GetBindingValue<BindingBase>(BindingProperty, dataItem);
            }
            else
            {
                CurrentBinding = Binding;
            }
        }

        /// <summary>
        /// Runs two independent checks. The first forwards ZoomButtonContent to the zoomable
        /// delegates. The second forwards per-type settings and takes the first type that matches,
        /// so a delegate deriving from an earlier-listed type takes that branch. A delegate
        /// matching none of the second chain's types throws, even when the first check already
        /// handled it.
        /// </summary>
        private void TransferValues()
        {
            if (CurrentColumn is ZoomableTextColumn)
            {
                TransferValue(ZoomButtonContentProperty, ZoomableTextColumn.ZoomButtonContentProperty, CurrentColumn);
            }
            else if (CurrentColumn is ZoomableTextBoxColumn)
            {
                TransferValue(ZoomButtonContentProperty, ZoomableTextBoxColumn.ZoomButtonContentProperty, CurrentColumn);
            }
            else if (CurrentColumn is ZoomableComboBoxColumn)
            {
                TransferValue(ZoomButtonContentProperty, ZoomableComboBoxColumn.ZoomButtonContentProperty, CurrentColumn);
            }

            if (CurrentColumn is TextColumn)
            {
                TransferValue(MaxLengthProperty, BaseTextColumn.MaxLengthProperty, CurrentColumn);
            }
            else if (CurrentColumn is DecimalTextColumn)
            {
                TransferValue(MaxLengthProperty, BaseTextColumn.MaxLengthProperty, CurrentColumn);

            }
            else if (CurrentColumn is NumericTextColumn)
            {
                TransferValue(MaxLengthProperty, BaseTextColumn.MaxLengthProperty, CurrentColumn);
            }
            else if (CurrentColumn is AutoCompleteBoxColumn)
            {
                TransferValue(ItemsSourceProperty, AutoCompleteBoxColumn.ItemsSourceProperty, CurrentColumn);
            }
            else if (CurrentColumn is ComboBoxColumn)
            {
                TransferValue(ItemsSourceProperty, ComboBoxColumn.ItemsSourceProperty, CurrentColumn);
                TransferValue(SelectedValuePathProperty, ComboBoxColumn.SelectedValuePathProperty, CurrentColumn);
                TransferValue(DisplayMemberPathProperty, ComboBoxColumn.DisplayMemberPathProperty, CurrentColumn);
                ((ComboBoxColumn)CurrentColumn).SelectedValueBinding = SelectedValueBinding;
            }
            else if (CurrentColumn is ImageColumn)
            {
                // Image settings are plain CLR properties and are assigned directly; the nullable
                // ones are copied only when they have a value, so the image column otherwise keeps
                // its own setting.
                var column = CurrentColumn as ImageColumn;
                column.Source = Source;
                column.IsResource = IsResource;
                column.ImageWidth = ImageWidth;
                column.ImageHeight = ImageHeight;
                if (Stretch != null)
                {
                    column.Stretch = Stretch;
                }

                if (StretchDirection != null)
                {
                    column.StretchDirection = StretchDirection;
                }

                if (FlowDirection != null)
                {
                    column.FlowDirection = FlowDirection;
                }

                if (HorizontalAlignment != null)
                {
                    column.HorizontalAlignment = HorizontalAlignment;
                }

                if (VerticalAlignment != null)
                {
                    column.VerticalAlignment = VerticalAlignment;
                }
            }
            else if (CurrentColumn is MaskedTextColumn)
            {
                TransferValue(MaskProperty, MaskedTextColumn.MaskProperty, CurrentColumn);
            }
            else if (CurrentColumn is RegExTextColumn)
            {
                TransferValue(RegExProperty, RegExTextColumn.RegExProperty, CurrentColumn);
            }
            else
            {
                throw new InvalidOperationException("unknown column type was selected");
            }
        }

        /// <summary>
        /// Binds both Binding and ColumnType to the same selectorProperty path, each one-way
        /// through a nested converter wrapping the supplied converter. For example,
        /// Initialize("Kind", colConv, bindConv) makes GetBindingValue read Kind from each row item
        /// and pass it through the nested converters to get that row's delegate column and binding.
        /// </summary>
        public void Initialize(string selectorProperty, IValueConverter columnConverter, IValueConverter bindingConverter)
        {
            var columnBinding =
                new Binding(selectorProperty)
                {
                    Converter = new BindingNestedValueConverter { InnerConverter = bindingConverter },
                    Mode = BindingMode.OneWay
                };
            BindingOperations.SetBinding(this, BindingProperty, columnBinding);

            var cellTemplateBinding =
                new Binding(selectorProperty)
                {
                    Converter = new ColumnNestedValueConverter { InnerConverter = columnConverter },
                    Mode = BindingMode.OneWay
                };
            BindingOperations.SetBinding(this, ColumnTypeProperty, cellTemplateBinding);
        }

        /// <summary>
        /// Sets a plain binding with the given path. If it targets ColumnTypeProperty or
        /// BindingProperty, GetBindingValue then reads that path per item with no converter, so the
        /// item's value must already be a column or a binding.
        /// </summary>
        public void Bind(DependencyProperty dp, string path)
        {
            BindingOperations.SetBinding(this, dp, new Binding(path));
        }

        private void SetEditable(DataGridCell cell, bool editable)
        {
            cell.IsHitTestVisible = editable;
            cell.IsTabStop = editable;
            cell.Focusable = editable;
        }

        /// <summary>
        /// Evaluates the binding on dp by hand rather than through WPF. It takes the binding's
        /// path, reads that path from item with ValueExtractor, and passes the value through the
        /// binding's converter with null target type, parameter and culture, or casts it directly
        /// when there is no converter. It returns null when dp has no Binding (GetBinding also
        /// gives null for other BindingBase kinds) or when item is null. A result of the wrong type
        /// makes the cast throw.
        /// </summary>
        private T GetBindingValue<T>(DependencyProperty dp, object item) where T : class
        {
            Binding binding = BindingOperations.GetBinding(this, dp);

            if (binding == null || item == null)
            {
                return null;
            }

            string bindingPath = ValueExtractor.GetBindingPath(binding);
            object bindingValue = ValueExtractor.ExtractValue<object>(item, bindingPath);

            // Items raising PropertyChanged are watched for this path, so a later change of the
            // selector value refreshes that item's cell.
            System.ComponentModel.INotifyPropertyChanged notify = item as System.ComponentModel.INotifyPropertyChanged;
            if (notify != null)
            {
                RegisterForListening(notify, bindingPath);
            }

            // lets assume that if we were given a converter, it will parse the right column/binding type
            return binding.Converter != null ? (T)binding.Converter.Convert(bindingValue, null, null, null) : (T)bindingValue;
        }

        /// <summary>
        /// Subscribes at most once per item; a later call for the same item is ignored even with
        /// another path, so the path from the first registration is the one watched.
        /// </summary>
        private void RegisterForListening(INotifyPropertyChanged notify, string path)
        {
            if (!ListeningDic.ContainsKey(notify))
            {
                var args = new RegisterForListeningPropertyChangedArgs { @this = this, path = path };
                notify.PropertyChanged += args.Handler;
                ListeningDic.Add(notify, args);
            }
        }

        /// <summary>
        /// Maps each watched item to its handler object so OnDataGridUnloaded can remove exactly
        /// the delegates that were added; while subscribed, each item keeps this column reachable
        /// through the handler.
        /// </summary>
        private readonly Dictionary<INotifyPropertyChanged, RegisterForListeningPropertyChangedArgs> ListeningDic = new Dictionary<INotifyPropertyChanged, RegisterForListeningPropertyChangedArgs>();
        /// <summary>
        /// Carries the column and path one item's handler needs, since the event signature has no
        /// room for them; the same instance is kept so the handler can later be unsubscribed.
        /// </summary>
        private sealed class RegisterForListeningPropertyChangedArgs
        {
            public TemplatedColumn @this;
            public string path;

            public void Handler(object s, PropertyChangedEventArgs e)
            {
                // Only a change of the watched property name refreshes the cell; other property
                // changes on the item are ignored.
                if (e.PropertyName == path)
                {
                    @this.OnItemTemplateColumnRelatedPropertyChanged(s, e);
                }
            }
        }

        /// <summary>
        /// Removes every item subscription and empties the map, then marks the column so the next
        /// Loaded re-resolves items and subscribes them again.
        /// </summary>
        private void OnDataGridUnloaded(object s, RoutedEventArgs e)
        {
            foreach (var kvp in ListeningDic)
            {
                kvp.Key.PropertyChanged -= kvp.Value.Handler;
            }
            ListeningDic.Clear();
            wasUnloaded = true;
        }

        /// <summary>
        /// After an unload, re-resolves the delegate and binding for items in order, which also
        /// re-subscribes them. It uses ItemsSource when set, else Items, and stops once the count
        /// equals the grid's ViewportHeight; only then is wasUnloaded cleared. If the count never
        /// equals it, as with a ViewportHeight of 12.5 or more rows of viewport than items, every
        /// item is visited and the flag stays set, so the next Loaded repeats the pass.
        /// </summary>
        private void OnDataGridLoaded(object s, RoutedEventArgs e)
        {
            if (wasUnloaded)
            {
                var counter = 0;
                var viewportHeight = ((DataGrid)DataGridOwner).ViewportHeight;
                foreach (var i in DataGridOwner.ItemsSource ?? DataGridOwner.Items)
                {
                    SetCurrentColumnTypeAndBinding(i);
                    counter++;
                    if (counter == viewportHeight)
                    {
                        wasUnloaded = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the changed item's row index and this column's index, fetches that cell and
        /// replaces its content with a freshly generated editing element if the cell is in edit
        /// mode, otherwise with a display element. Does nothing when DataGridOwner is not a
        /// DataGrid.
        /// </summary>
        private void OnItemTemplateColumnRelatedPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var dataGrid = DataGridOwner as DataGrid;
            if (dataGrid == null)
            {
                return;
            }
            var i = dataGrid.GetIndex(sender);
            var j = dataGrid.Columns.IndexOf(this);
            var cell = dataGrid[i, j];
            if (cell.IsEditing)
            {
                cell.Content = GenerateEditingElement(cell, sender);
            }
            else
            {
                cell.Content = GenerateElement(cell, sender);
            }
        }

        /// <summary>
        /// The delegate for the most recently resolved item; null until the first resolution, and
        /// every forwarding member below dereferences it.
        /// </summary>
        private DataGridTemplateBaseColumn CurrentColumn { get; set; }

        public DataGridTemplateBaseColumn ColumnType
        {
            get { return (DataGridTemplateBaseColumn)GetValue(ColumnTypeProperty); }
            set
            {
                SetValue(ColumnTypeProperty, value);
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Changing it re-coerces IsReadOnly and SortMemberPath and raises a change notification;
        /// the value reaches a ComboBoxColumn delegate only when TransferValues runs.
        /// </summary>
        public BindingBase SelectedValueBinding
        {
            get { return _selectedValueBinding; }
            set
            {
                if (_selectedValueBinding != value)
                {
                    _selectedValueBinding = value;
                    CoerceValue(IsReadOnlyProperty);
                    CoerceValue(SortMemberPathProperty);
                    NotifyPropertyChanged("SelectedValueBinding");
                }
            }
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { this.SetValue(DisplayMemberPathProperty, value); }
        }

        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { this.SetValue(SelectedValuePathProperty, value); }
        }

        #region AdvancedImageColumn implementation
        public string Source { get; set; }
        public bool IsResource { get { return isResource; } set { isResource = value; } }
        /// <summary>
        /// LengthConverter lets XAML give these as lengths such as "Auto" or values with units like
        /// "2cm".
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        public double ImageWidth { get { return imageWidth; } set { imageWidth = value; } }
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        public double ImageHeight { get { return imageHeight; } set { imageHeight = value; } }
        /// <summary>
        /// Null means not set, and TransferValues then leaves the image column's own value in
        /// place.
        /// </summary>
        public System.Windows.Media.Stretch? Stretch { get; set; }
        public System.Windows.Controls.StretchDirection? StretchDirection { get; set; }
        public System.Windows.FlowDirection? FlowDirection { get; set; }
        public System.Windows.HorizontalAlignment? HorizontalAlignment { get; set; }
        public System.Windows.VerticalAlignment? VerticalAlignment { get; set; }
        #endregion
        #region MaskedEditableColumn implementation
        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set
            {
                SetValue(MaskProperty, value);
            }
        }

        public string RegEx
        {
            get { return (string)GetValue(RegExProperty); }
            set
            {
                SetValue(RegExProperty, value);
            }
        }

        /// <summary>
        /// Defaults copied unchanged to an ImageColumn delegate when these are not set on this
        /// column.
        /// </summary>
        private bool isResource = true;
        private double imageWidth = double.NaN;
        private double imageHeight = double.NaN;
        #endregion

        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        /// <summary>
        /// Backed by the BindingProperty registered in the static constructor, which lets
        /// Initialize bind it.
        /// </summary>
        public override BindingBase Binding
        {
            get { return (BindingBase)GetValue(BindingProperty); }
            set { SetValue(BindingProperty, value); }
        }

        /// <summary>
        /// The binding resolved for the most recent item; LoadTemplateContent clones it for each
        /// cell.
        /// </summary>
        internal BindingBase CurrentBinding { get; set; }

        /// <summary>
        /// This and the forwarding members below answer for the delegate of the last resolved item,
        /// so they depend on a prior resolution for the right row.
        /// </summary>
        protected internal override void OnCellInput(object sender, InputEventArgs e)
        {
            CurrentColumn.OnCellInput(sender, e);
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return CurrentColumn.RegularTargetBindingDP; }
        }
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return CurrentColumn.EditingTargetBindingDP; }
        }
        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return CurrentColumn.EditUpdateSourceTrigger; }
        }
        /// <summary>
        /// Always false, so the base does not bind; OnApplyRegularBinding and OnApplyEditingBinding
        /// check the delegate's own flags instead.
        /// </summary>
        protected internal override bool BindRegularAutomatically
        {
            get { return false; }
        }
        protected internal override bool BindEditingAutomatically
        {
            get { return false; }
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            return CurrentColumn.GetContainerForTemplate(dataTemplate, isEditing);
        }

        public override BindingExpression GetBindingExpression()
        {
            return CurrentColumn.GetBindingExpression();
        }

        /// <summary>
        /// When the delegate asks for automatic binding, this applies it with an Explicit trigger,
        /// so the display element writes to the source only when UpdateSource is called; the
        /// delegate then finishes its own setup.
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            if (CurrentColumn.BindRegularAutomatically)
            {
                CurrentColumn.ApplyBinding(
                    templateRoot,
                    RegularTargetBindingDP,
                    UpdateSourceTrigger.Explicit);
            }

            CurrentColumn.OnApplyRegularBinding(templateRoot, dataItem, cell);
        }

        /// <summary>
        /// Same pattern for editing, using the delegate's own edit update trigger.
        /// </summary>
        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            if (CurrentColumn.BindEditingAutomatically)
            {
                CurrentColumn.ApplyBinding(
                    templateRoot,
                    EditingTargetBindingDP,
                    EditUpdateSourceTrigger);
            }

            CurrentColumn.OnApplyEditingBinding(templateRoot, dataItem, cell);
        }

        /// <summary>
        /// Re-resolves the delegate from the container's DataContext first, since CurrentColumn may
        /// still hold another row's delegate; a null DataContext keeps whatever delegate is
        /// current.
        /// </summary>
        public override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            object dataContext = container.DataContext;
            if (dataContext != null)
            {
                SetCurrentColumnTypeAndBinding(dataContext);
            }

            return CurrentColumn.GetTrueChild(container, isEditing);
        }

        /// <summary>
        /// Re-resolves from the element's DataContext, as GetTrueChild does, before the delegate
        /// prepares the edit.
        /// </summary>
        protected internal override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e)
        {
            object dataContext = fe.DataContext;
            if (dataContext != null)
            {
                SetCurrentColumnTypeAndBinding(dataContext);
            }

            CurrentColumn.PrepareCellForEdit(fe, e);
        }

        protected internal override void SetContainerBinding(FrameworkElement container, object dataItem, DataGridCell cell)
        {
            CurrentColumn.SetContainerBinding(container, dataItem, cell);
        }

        protected internal override string BindingTargetName
        {
            get { return CurrentColumn.BindingTargetName; }
        }

        protected internal override string BindingTargetNameForEditing
        {
            get { return CurrentColumn.BindingTargetNameForEditing; }
        }

        protected internal override string CellTemplateName
        {
            get { return CurrentColumn.CellTemplateName; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return CurrentColumn.CellEditingTemplateName; }
        }

        /// <summary>
        /// Assigned in the static constructor rather than by an initializer.
        /// </summary>
        public static readonly DependencyProperty BindingProperty;
    }
}
