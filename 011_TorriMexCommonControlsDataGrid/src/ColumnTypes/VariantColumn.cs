/*
 * Makes one grid column act as whichever column the row's bound value picks. The column picked for
 * an item is stored in CurrentColumn, and nearly every template, binding, edit and click member
 * forwards to it. The value is looked up in ColumnVariations. A missing or unmatched value falls
 * back to UndefinedValueColumn, which is created on first use. CurrentColumn is one field shared
 * by all rows. LoadTemplateContent, GetTrueChild and PrepareCellForEdit resolve it again from the
 * item first; the other forwarding members use whatever was resolved last. Items that raise
 * PropertyChanged on the bound path have their cell regenerated. The grid's Unloaded event drops
 * those subscriptions, and its next Loaded event resolves visible rows again.
 */
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Input;
using TorriMex.Common.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    /// <summary>
    /// Allows the column to behave like different column types based on the underlying data value.
    /// </summary>
    [ContentProperty("ColumnVariations")]
    [System.ComponentModel.DefaultProperty("ColumnVariations")]
    public class VariantColumn : DataGridTemplateBaseColumn, IAddChild
    {
        /// <summary>
        /// Field holding the private re-flected field
        /// </summary>
        private static readonly System.Reflection.FieldInfo _dataGridOwner = typeof(DataGridColumn).GetField("_dataGridOwner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        #region DependencyProperties
        /// <summary>
        /// The default dictionary in metadata is one instance shared by all columns, which is why
        /// the constructor sets a separate one on each column.
        /// </summary>
        public static readonly DependencyProperty ColumnVariationsProperty = DependencyProperty.Register("ColumnVariations", typeof(ResourceDictionary), typeof(VariantColumn),
            new UIPropertyMetadata(new ResourceDictionary()));
        public static readonly DependencyProperty UndefinedValueColumnProperty = DependencyProperty.Register("UndefinedValueColumn", typeof(DataGridTemplateBaseColumn), typeof(VariantColumn),
            new UIPropertyMetadata(null));
        #endregion

        #region : Input got from XAML :
        /// <summary>
        /// Gets/Sets a collection of column types
        /// </summary>
        public ResourceDictionary ColumnVariations
        {
            get { return (ResourceDictionary)GetValue(ColumnVariationsProperty); }
            set { SetValue(ColumnVariationsProperty, value); }
        }
        /// <summary>
        /// Gets/Sets the column which will be used when there is no defined
        /// column for the current value.<br/>
        /// <b>BE AWARE</b> that once this property is used, then the column is defined.<br/>
        /// So, changing the DataContext for the <see cref="DataGridTemplateBaseColumn.Binding"/>
        /// will not change the UnhandledValueColumn.
        /// </summary>
        public DataGridTemplateBaseColumn UndefinedValueColumn
        {
            get { return (DataGridTemplateBaseColumn)GetValue(UndefinedValueColumnProperty); }
            set { SetValue(UndefinedValueColumnProperty, value); }
        }



        /// <summary>
        /// Shared across every row of this column; set by SetCurrentColumnTypeAndBinding each time
        /// an item is resolved.
        /// </summary>
        private DataGridTemplateBaseColumn CurrentColumn { get; set; }

        #endregion : Input got from XAML :


        public VariantColumn()
        {
            // A local value gives this column its own dictionary, so entries added from XAML
            // content do not land in the shared default.
            SetValue(ColumnVariationsProperty, new ResourceDictionary());
            Binding b = new Binding("CurrentCell." + DataGridTemplateBaseColumn.IsCellVisibleProperty.Name);
            // Binds IsCellVisible to the path "CurrentCell.IsCellVisible", using the property's
            // registered name, relative to the column's binding source.
            BindingOperations.SetBinding(this, DataGridTemplateBaseColumn.IsCellVisibleProperty, b);
        }
        /// <summary>
        /// field holding the ListeningArgs (dictionaries to unregister from)
        /// </summary>
        private readonly Dictionary<INotifyPropertyChanged, RegisterForListeningPropertyChangedArgs> ListeningDic =
            new Dictionary<INotifyPropertyChanged, RegisterForListeningPropertyChangedArgs>();
        /// <summary>
        /// field indicating whether all the column is registered for the data grid events
        /// </summary>
        private bool registeredForLoadingEvents = false, wasUnloaded = false;
        /// <summary>
        /// Get's the correct column before loading the template content.
        /// </summary>
        internal override FrameworkElement LoadTemplateContent(bool isEditing, object dataItem, DataGridCell cell)
        {
            // Subscribes once per column on the first cell load, because DataGridOwner exists only
            // after the column is in a grid.
            if (!registeredForLoadingEvents)
            {
                DataGridOwner.Unloaded += OnDataGridUnloaded;
                DataGridOwner.Loaded += OnDataGridLoaded;
                registeredForLoadingEvents = true;
            }

            // Resolves CurrentColumn for this item before anything forwards to it.
            this.SetCurrentColumnTypeAndBinding(dataItem);

            SetEditable(cell, true);
            if (CurrentColumn != null)
            {
                // Copies this column's owner into the private _dataGridOwner field of the selected
                // column through reflection, so that column can use the grid even though it was
                // never added to it.
                _dataGridOwner.SetValue(CurrentColumn, DataGridOwner);
            }
            return CurrentColumn.LoadTemplateContent(isEditing, dataItem, cell);

        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var t = base.GenerateEditingElement(cell, dataItem);
            // Extenders come from the column selected for the item rather than from this column's
            // own list.
            this.ApplyExtenders(t, CurrentColumn.EditingElementExtenders);
            return t;
        }

        internal void SetCurrentColumnTypeAndBinding(object dataItem)
        {
            CurrentColumn = this.GetBindingValue<DataGridTemplateBaseColumn>((Binding)this.Binding, dataItem);
        }

        /// <summary>
        /// Gets the binding value from <paramref name="item"/> by the given property
        /// </summary>
        /// <typeparam name="T">a type assignable to TextBox.TextProperty</typeparam>
        /// <param name="dp">the property whose binding is used.</param>
        /// <param name="item">Underlying cell data (usually DataRowView)</param>
        /// <returns>The value, might be null</returns>
        private T GetBindingValue<T>(DependencyProperty dp, object item)
            where T : class
        {
            // Reads the binding set on this column for dp and resolves it the same way as the
            // column's Binding.
            var b = BindingOperations.GetBinding(this, dp);
            return GetBindingValue<T>(b, item);
        }
        /// <summary>
        /// Gets a column which deals with unhandled situation , see <see cref="UndefinedValueColumn"/>
        /// </summary>
        /// <returns>The column</returns>
        private DataGridTemplateBaseColumn GetColumnForUnhandledValue()
        {
            if (UndefinedValueColumn == null)
            {
                // Created once and stored, so later calls reuse it along with the Binding copy it
                // took at that moment.
                UndefinedValueColumn = CreateDefaultUndefinedColumn();
            }
            return UndefinedValueColumn;
        }
        /// <summary>
        /// see comments for generic version
        /// </summary>
        private T GetBindingValue<T>(System.Windows.Data.Binding binding, object item)
            where T : class
        {
            // With no binding or no item there is nothing to look up, so the fallback column is
            // returned.
            if (binding == null || item == null)
            {
                return GetColumnForUnhandledValue() as T;
            }
            string path = ValueExtractor.GetBindingPath(binding);
            // Example: an item whose bound path holds null goes straight to the fallback, and no
            // listener is registered for that item.
            object value = ValueExtractor.ExtractValue<object>(item, path);
            if (value == null)
            {
                return GetColumnForUnhandledValue() as T;
            }
            var notifyObj = item as INotifyPropertyChanged;
            if (notifyObj != null)
            {
                // Listening starts only after a non-null value was found; each item object is
                // registered once, with the first path seen.
                RegisterForListening(notifyObj, path);
            }

            if (binding.Converter != null)
            {
                // The binding's converter runs with null target type, parameter and culture, so it
                // must cope without them.
                value = binding.Converter.Convert(value, null, null, null);
            }

            if (value != null && !(value is T))
            {
                // A value that is not already a column is used as a key into ColumnVariations.
                // Example: a value of "Date" picks the entry stored under key "Date".
                value = ColumnVariations[value];
            }

            if (value == null)
            {
                // No matching entry also falls back to the undefined-value column.
                value = GetColumnForUnhandledValue();
            }
            return (T)value;
        }

        /// <summary>
        /// LoadTemplateContent always passes true, so every cell of this column is clickable and
        /// focusable.
        /// </summary>
        private void SetEditable(DataGridCell cell, bool editable)
        {
            cell.IsHitTestVisible = editable;
            cell.IsTabStop = editable;
            cell.Focusable = editable;
        }

        private void RegisterForListening(INotifyPropertyChanged notify, string path)
        {
            // Keyed by the item object, so repeated loads of the same row add no second handler.
            if (!ListeningDic.ContainsKey(notify))
            {
                var args = new RegisterForListeningPropertyChangedArgs { This = this, Path = path };
                notify.PropertyChanged += args.Handler;
                ListeningDic.Add(notify, args);
            }
        }
        /// <summary>
        /// Unregister from the PropertyChangedHandlers
        /// </summary>
        private void OnDataGridUnloaded(object s, RoutedEventArgs e)
        {
            // Removes every handler added by RegisterForListening, then clears the dictionary so
            // the next load can register again.
            foreach (var pair in ListeningDic)
            {
                pair.Key.PropertyChanged -= pair.Value.Handler;
            }
            ListeningDic.Clear();
            wasUnloaded = true;
        }

        private void OnDataGridLoaded(object s, RoutedEventArgs e)
        {
            if (wasUnloaded)
            {
                int i = 0;
                // After an unload, only about one viewport's worth of rows is resolved again,
                // counted in items. Example: ViewportHeight 20 and 50 items resolves the first 20
                // and clears wasUnloaded. With fewer items than that, the loop ends with the flag
                // still set, and the next Loaded repeats the pass.
                int vpHeight = ((DataGrid)DataGridOwner).ViewportHeight;
                foreach (var item in DataGridOwner.ItemsSource)
                {
                    // Resolving again also re-registers PropertyChanged listeners, because
                    // GetBindingValue calls RegisterForListening.
                    SetCurrentColumnTypeAndBinding(item);

                    i++;
                    if (i == vpHeight)
                    {
                        wasUnloaded = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the column and the watched path for one item, so the handler reacts only to that
        /// property's PropertyChanged.
        /// </summary>
        private sealed class RegisterForListeningPropertyChangedArgs
        {
            public VariantColumn This;
            public string Path;
            public void Handler(object s, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == Path)
                {
                    This.OnItemTemplateColumnRelatedPropertyChanged(s, e);
                }
            }
        }



        /// <summary>
        /// Finds the changed item's cell from its row index and this column's index, then
        /// regenerates its content so the column picked for the new value is used.
        /// </summary>
        private void OnItemTemplateColumnRelatedPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var dg = DataGridOwner as DataGrid;
            // Dev Note: this might cause a problem with grouping
            if (dg == null) return;
            int rowIndex = dg.GetIndex((sender));
            int columnIndex = dg.Columns.IndexOf(this);

            var cell = dg[rowIndex, columnIndex];
            if (cell.IsEditing)
            {
                // The content is rebuilt in the cell's current mode, so an editing cell gets an
                // editing element again.
                cell.Content = GenerateEditingElement(cell, sender);
            }
            else
            {
                cell.Content = GenerateElement(cell, sender);
            }
        }

        /// <summary>
        /// Fallback column created by CreateDefaultUndefinedColumn; both modes use
        /// UndefinedColumnTemplate.
        /// </summary>
        private class UndefinedColumn : BaseTextColumn
        {
            protected internal override string CellTemplateName { get { return "UndefinedColumnTemplate"; } }
            protected internal override string CellEditingTemplateName { get { return "UndefinedColumnTemplate"; } }
        }

        protected internal override void OnCellInput(object sender, InputEventArgs e)
        {
            // Input goes to whichever column was resolved last.
            this.CurrentColumn.OnCellInput(sender, e);
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return this.CurrentColumn.RegularTargetBindingDP; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return CurrentColumn.EditingTargetBindingDP; }
        }

        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return CurrentColumn.EditUpdateSourceTrigger; }
        }

        protected internal override bool BindRegularAutomatically
        {
            // Both automatic-binding flags are false so the base does not bind. The OnApply
            // methods below check the selected column's own flags instead.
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

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            if (CurrentColumn.BindRegularAutomatically)
            {
                // RegularTargetBindingDP forwards to CurrentColumn, so the selected column binds
                // its own target property.
                CurrentColumn.ApplyBinding(templateRoot, RegularTargetBindingDP, UpdateSourceTrigger.Explicit);
            }
            CurrentColumn.OnApplyRegularBinding(templateRoot, dataItem, cell);
        }

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            if (CurrentColumn.BindEditingAutomatically)
            {
                CurrentColumn.ApplyBinding(templateRoot, EditingTargetBindingDP, EditUpdateSourceTrigger);
            }

            CurrentColumn.OnApplyEditingBinding(templateRoot, dataItem, cell);
        }

        public override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            // The container's DataContext is the row item, so CurrentColumn is resolved again
            // before delegating; a null DataContext keeps the previous selection.
            var dc = container.DataContext;
            if (dc != null)
            {
                this.SetCurrentColumnTypeAndBinding(dc);
            }
            return CurrentColumn.GetTrueChild(container, isEditing);
        }

        protected internal override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e)
        {
            // Resolves CurrentColumn from the element's item so editing is prepared by the column
            // that matches this row.
            var dc = fe.DataContext;
            if (dc != null)
            {
                this.SetCurrentColumnTypeAndBinding(dc);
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

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            // Commit and cancel use the selected column's public CommitCell and CancelEdit.
            return CurrentColumn.CommitCell(editingElement);
        }

        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            CurrentColumn.CancelEdit(editingElement, uneditedValue);
        }

        /// <summary>
        /// XAML content is routed to ColumnVariations through the ContentProperty attribute, so
        /// direct child and text additions are rejected.
        /// </summary>
        public void AddChild(object value)
        {
            throw new NotSupportedException();
        }

        public void AddText(string text)
        {
            throw new NotSupportedException();
        }



        public override bool HasClickAction(UIElement clickedElement)
        {
            return CurrentColumn.HasClickAction(clickedElement);
        }

        public override void ExecuteClickAction(DataGridCell cell)
        {
            CurrentColumn.ExecuteClickAction(cell);
        }

        public override T GetOldValue<T>(object item)
        {
            return (CurrentColumn.GetOldValue<T>(item));
        }

        private DataGridTemplateBaseColumn CreateDefaultUndefinedColumn()
        {
            var col = new UndefinedColumn();
            // The fallback binds through a copy of this column's Binding, so it shows the same
            // value as the variant column.
            System.Windows.Data.BindingBase b = Utils.BindingUtils.CloneBinding(this.Binding);
            // The StringFormat turns the value into a message naming the value that has no entry
            // in ColumnVariations.
            b.StringFormat = "There is no column type defined for value: {0}";
            col.Binding = b;
            return col;
        }

    }
}
