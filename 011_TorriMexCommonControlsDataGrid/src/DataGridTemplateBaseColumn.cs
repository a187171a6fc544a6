using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.DataGrid.Converters;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Controls.Proxies;
using TorriMex.Common.Utils;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Base class for all column types.
    /// </summary>
    /// <remarks>
    /// In order to create a new column type one has to inherit from <see cref="DataGridTemplateBaseColumn"/>,
    /// override the following protected virtual methods:
    /// 1) <see cref="OnApplyEditingBinding(FrameworkElement, object, DataGridCell)"/>
    /// 
    /// >In order to create a WPF UserControl for each column type, two templates should be created, one for view mode (read) 
    /// and one for edit mode (see: <see cref="CellTemplateName"/>, <see cref="CellEditingTemplateName"/>).<para/>
    /// >It is strongly suggested to enclose these templates inside a UserControl and set this UserControl to be exposed 
    /// as a resource in the resource dictionnary that is loaded by the application of your column type.<para/>
    /// >Once these templates are defined, you can create a template column by overriding the binding members.
    /// The binding is responsible for making the data bindings to
    /// the WPF controls that are defined inside the view and edit templates. The rest are:<para/>
    /// Members that define the property to be bound to the bindings supplied by the two upper mentioned templates:<para/>
    /// 2) <see cref="RegularTargetBindingDP"/><para/>
    /// 3) <see cref="EditingTargetBindingDP"/><para/>
    /// </remarks>
    public abstract class DataGridTemplateBaseColumn : DataGridBoundColumn, IValidatableContainer, IDataGridTemplateBaseColumn
    {
        #region Fields

        /// <summary>
        /// Identifies the <see cref="CellBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellBackgroundProperty =
             Panel.BackgroundProperty.AddOwner(
                 typeof(DataGridTemplateBaseColumn),
                 new FrameworkPropertyMetadata(
                     null,
                     FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender | FrameworkPropertyMetadataOptions.AffectsRender,
                     OnCellBackgroundChanged));
        /// <summary>
        /// Identifies the <see cref="CellBorderBrush"/> dependency property. 
        /// </summary>
        public static readonly DependencyProperty CellBorderBrushProperty =
            Border.BorderBrushProperty.AddOwner(
                typeof(DataGridTemplateBaseColumn),
                new FrameworkPropertyMetadata(
                    Border.BorderBrushProperty.DefaultMetadata.DefaultValue,
                    FrameworkPropertyMetadataOptions.None));
        /// <summary>
        /// Identifies the <see cref="CellBorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellBorderThicknessProperty =
            Border.BorderThicknessProperty.AddOwner(
                typeof(DataGridTemplateBaseColumn),
                new FrameworkPropertyMetadata(
                    Border.BorderThicknessProperty.DefaultMetadata.DefaultValue,
                    FrameworkPropertyMetadataOptions.None));
        /// <summary>
        /// Identifies the <see cref="CellFontFamily"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellFontFamilyProperty =
            TextElement.FontFamilyProperty.AddOwner(typeof(DataGridTemplateBaseColumn), 
                new FrameworkPropertyMetadata(new FontFamily(CommonEnvironment.GetDefaultFontName(true)),
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Identifies the <see cref="CellFontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellFontSizeProperty =
            TextElement.FontSizeProperty.AddOwner(typeof(DataGridTemplateBaseColumn), 
                new FrameworkPropertyMetadata(11.0,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Identifies the <see cref="CellFontStretch"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellFontStretchProperty =
            TextElement.FontStretchProperty.AddOwner(
                typeof(DataGridTemplateBaseColumn),
                new FrameworkPropertyMetadata(
                    TextElement.FontStretchProperty.DefaultMetadata.DefaultValue,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Identifies the <see cref="CellFontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellFontStyleProperty =
             TextElement.FontStyleProperty.AddOwner(
                typeof(DataGridTemplateBaseColumn),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontStyle,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Identifies the <see cref="CellFontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellFontWeightProperty =
             TextElement.FontWeightProperty.AddOwner(
                typeof(DataGridTemplateBaseColumn),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontWeight,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Identifies the <see cref="CellForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellForegroundProperty =
             TextElement.ForegroundProperty.AddOwner(
                typeof(DataGridTemplateBaseColumn),
                new FrameworkPropertyMetadata(
                    SystemColors.ControlTextBrush,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Identifies the <see cref="CellPadding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellPaddingProperty =
             DependencyProperty.Register("CellPadding",
                                         typeof(Thickness),
                                         typeof(DataGridTemplateBaseColumn),
                                         new FrameworkPropertyMetadata(new Thickness(2, 0, 2, 0),
                                                                       FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        /// <summary>
        /// Identifies the <see cref="CellTextDecoration"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CellTextDecorationProperty =
             TextBlock.TextDecorationsProperty.AddOwner(typeof(DataGridTemplateBaseColumn));
        /// <summary>
        /// Identifies the <see cref="HandlesDoubleClick"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HandlesDoubleClickProperty =
             DependencyProperty.Register("HandlesDoubleClick",
                                          typeof(bool),
                                          typeof(DataGridTemplateBaseColumn),
                                          new UIPropertyMetadata(false));
        /// <summary>
        /// Identifies the <see cref="IsCellVisible"/> dependency property.
        /// </summary>     
        public static readonly DependencyProperty IsCellVisibleProperty =
            DependencyProperty.Register("IsCellVisible",
                typeof(bool), typeof(DataGridTemplateBaseColumn), new PropertyMetadata(true));
        /// <summary>
        /// Identifies the <see cref="IsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
             DependencyProperty.Register("IsEnabled",
                                         typeof(bool),
                                         typeof(DataGridTemplateBaseColumn),
                                         new UIPropertyMetadata(true));
        /// <summary>
        /// Identifies the ToolTipIsEnabled attached dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipIsEnabledProperty =
             DependencyProperty.RegisterAttached("ToolTipIsEnabled", typeof(bool), typeof(DataGridTemplateBaseColumn), new UIPropertyMetadata(false));
        /// <summary>
        /// Identifies the <see cref="ToolTip"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipProperty =
             DependencyProperty.RegisterAttached("ToolTip", typeof(object), typeof(DataGridTemplateBaseColumn), new PropertyMetadata());
        /// <summary>
        /// Identifies the <see cref="ValidationRules"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValidationRulesProperty =
            DependencyProperty.Register("ValidationRules", typeof(ObservableCollection<IExtendedValidationRule>),
            typeof(DataGridTemplateBaseColumn), new FrameworkPropertyMetadata());

        /// <summary>
        /// Extenders that are attached to the editing element when it is generated.
        /// </summary>
        public ExtendersCollection EditingElementExtenders = new ExtendersCollection();

        internal InputEventArgs BeginEditArgs;
        private bool backgroundChanged;
        private readonly AutoResetFlag isInFocusChange = new AutoResetFlag();
        private FrameworkElement editElement;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DataGridTemplateBaseColumn class.
        /// </summary>
        protected DataGridTemplateBaseColumn()
        {
            // Each column gets its own collection. A collection given as the property's registered
            // default would be shared by every column instance.
            this.ValidationRules = new ObservableCollection<IExtendedValidationRule>();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a Brush used to fill the background of the cell.
        /// </summary>
        public Brush CellBackground
        {
            get { return (Brush)GetValue(CellBackgroundProperty); }
            set { SetValue(CellBackgroundProperty, value); }
        }
        /// <summary>
        /// Gets or sets a Brush used to paint the border of the cell.
        /// </summary>
        public Brush CellBorderBrush
        {
            get { return (Brush)GetValue(CellBorderBrushProperty); }
            set { SetValue(CellBorderBrushProperty, value); }
        }
        /// <summary>
        /// Gets or sets the thickness of the border.
        /// </summary>
        public Thickness CellBorderThickness
        {
            get { return (Thickness)GetValue(CellBorderThicknessProperty); }
            set { SetValue(CellBorderThicknessProperty, value); }
        }
        /// <summary>
        /// Gets or sets the FontFamily property of the text in the cell.
        /// </summary>
        public FontFamily CellFontFamily
        {
            get { return (FontFamily)GetValue(CellFontFamilyProperty); }
            set { SetValue(CellFontFamilyProperty, value); }
        }
        /// <summary>
        /// Gets or sets the FontSize of the text in the cell.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double CellFontSize
        {
            get { return (double)GetValue(CellFontSizeProperty); }
            set { SetValue(CellFontSizeProperty, value); }
        }
        /// <summary>
        /// Gets or sets the FontStretch of the text in the cell.
        /// </summary>       
        public FontStretch CellFontStretch
        {
            get { return (FontStretch)GetValue(CellFontStretchProperty); }
            set { SetValue(CellFontStretchProperty, value); }
        }
        /// <summary>
        /// Gets or sets the FontStyle property of the text in the cell.
        /// </summary>
        public FontStyle CellFontStyle
        {
            get { return (FontStyle)GetValue(CellFontStyleProperty); }
            set { SetValue(CellFontStyleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the FontWeight of the text in the cell.
        /// </summary>
        public FontWeight CellFontWeight
        {
            get { return (FontWeight)GetValue(CellFontWeightProperty); }
            set { SetValue(CellFontWeightProperty, value); }
        }
        /// <summary>
        /// Gets or sets a Brush used to paint the text of the cell.
        /// </summary>
        public Brush CellForeground
        {
            get { return (Brush)GetValue(CellForegroundProperty); }
            set { SetValue(CellForegroundProperty, value); }
        }
        /// <summary>
        /// Gets or sets the thickness of inner space between the text of the cell and the cell borders.
        /// </summary>
        public Thickness CellPadding
        {
            get { return (Thickness)GetValue(CellPaddingProperty); }
            set { SetValue(CellPaddingProperty, value); }
        }
        /// <summary>
        /// Gets or sets a collection of TextDecoration objects that specify embellishments to draw on the text of the cell.
        /// </summary>
        public TextDecorationCollection CellTextDecoration
        {
            get { return (TextDecorationCollection)GetValue(CellTextDecorationProperty); }
            set { SetValue(CellTextDecorationProperty, value); }
        }
        /// <summary>
        /// Indicates whether handles double click at this level or go higher and handle the event
        /// </summary>
        public bool HandlesDoubleClick
        {
            get { return (bool)GetValue(HandlesDoubleClickProperty); }
            set { SetValue(HandlesDoubleClickProperty, value); }
        }
        /// <summary>
        /// Indicates whether cell (or child components) should be visible.
        /// </summary>
        public bool IsCellVisible
        {
            get { return (bool)GetValue(IsCellVisibleProperty); }
            set { SetValue(IsCellVisibleProperty, value); }
        }
        /// <summary>
        /// Gets or sets whether the cell is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }
        /// <summary>
        /// Gets or sets the ToolTip value of the control in the cell.
        /// </summary>
        public object ToolTip
        {
            get { return GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }
        /// <summary>
        /// Gets or sets the validation rules for this column.
        /// Adds model validation functionality over MS's DataGridValidation.
        /// </summary>
        public ObservableCollection<IExtendedValidationRule> ValidationRules
        {
            get { return (ObservableCollection<IExtendedValidationRule>)GetValue(ValidationRulesProperty); }
            set { SetValue(ValidationRulesProperty, value); }
        }

        internal FrameworkElement EditElement
        {
            get { return this.editElement; }
            set
            {
                this.editElement = value;
                // Focusing is deferred to Loaded priority so that it runs only after the new
                // editing element is in the visual tree and laid out. Focus calls made before then
                // have no effect. Each assignment queues its own call, which receives the element
                // passed at that moment.
                this.Dispatcher.BeginInvoke(new Action<FrameworkElement>(FocusOnEditElement),
                    DispatcherPriority.Loaded, this.editElement);
            }
        }

        /// <summary>
        /// Name of the resource holding the template used in edit mode.
        /// </summary>
        protected internal abstract string CellEditingTemplateName { get; }

        /// <summary>
        /// Name of the resource holding the template used in view mode.
        /// </summary>
        protected internal abstract string CellTemplateName { get; }

        /// <summary>
        /// The dependency property of the editing element that is bound to the column's binding.
        /// </summary>
        protected internal abstract DependencyProperty EditingTargetBindingDP { get; }

        /// <summary>
        /// The dependency property of the view element that is bound to the column's binding.
        /// </summary>
        protected internal abstract DependencyProperty RegularTargetBindingDP { get; }

        /// <summary>
        /// Can be overriden, indicates if we should perform apply editing automatically, or should be handled by column itself.
        /// </summary>
        protected internal virtual bool BindEditingAutomatically
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// For ongoing controls that supports this property, the target name of the element.
        /// You may also be interested in overriding GetTrueChild.
        /// </summary>
        protected internal virtual string BindingTargetName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get or set the name of the element that editors fine tuning should take place on.
        /// </summary>
        protected internal virtual string BindingTargetNameForEditing
        {
            get { return null; }
        }

        /// <summary>
        /// Can be overriden, indicates if we should perform the binding automatically, or should be handled by column itself.
        /// </summary>
        protected internal virtual bool BindRegularAutomatically
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// By default data changes performed in edit mode are applied upon <seealso cref="DataGridTemplateBaseColumn.CommitCell"/> call.
        /// Setting this property to something else might have unexpected consequences.
        /// Unless you exactly know what you are doing set this property to<seealso cref="UpdateSourceTrigger.Explicit"/>
        /// </summary>
        protected internal virtual UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get
            {
                // Explicit means edits reach the source only when the binding expression is
                // updated explicitly, for example on commit. Cancelling an edit therefore leaves
                // the data item unchanged.
                return UpdateSourceTrigger.Explicit;
            }
        }
        #endregion Properties

        #region Dependency property getters and setters
        /// <summary>
        /// Gets the <see cref="ToolTipProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">The object to take ToolTip value from.</param>
        /// <returns>Value of 'ToolTip' dependency property.</returns>
        public static object GetToolTip(DependencyObject obj)
        {
            return obj.GetValue(ToolTipProperty);
        }
        /// <summary>
        /// Gets the <see cref="ToolTipIsEnabledProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">The object to take ToolTip is enabled value from.</param>
        /// <returns>Value of 'ToolTip is enabled' dependency property.</returns>
        public static bool GetToolTipIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(ToolTipIsEnabledProperty);
        }
        /// <summary>
        /// Sets the <see cref="ToolTipProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">The object to set tool tip dependency property for.</param>
        /// <param name="value">The tool tip dependency property value.</param>
        public static void SetToolTip(DependencyObject obj, object value)
        {
            obj.SetValue(ToolTipProperty, value);
        }
        /// <summary>
        /// Sets the <see cref="ToolTipIsEnabledProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">The object to set tool tip is enabled dependency property for.</param>
        /// <param name="value">The tool tip is enabled dependency property value.</param>
        public static void SetToolTipIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(ToolTipIsEnabledProperty, value);
        }
        #endregion Dependency property getters and setters

        #region IDataGridTemplateBaseColumn Members
        /// <summary>
        /// Called when a column is in edit mode and a canceled request has been sent.
        /// </summary>
        /// <param name="editingElement">The element that the column is being edited on (if in edit mode).</param>
        /// <param name="uneditedValue">The value that was in the column when edit started.</param>
        public void CancelEdit(FrameworkElement editingElement, object uneditedValue)
        {
            CancelCellEdit(editingElement, uneditedValue);
        }

        /// <summary>
        /// Called when a cell has requested the column to commit it's edit value.
        /// </summary>
        /// <param name="editingElement">The element that the column is being edited on (if in edit mode).</param>
        /// <returns>Returns true if the current value is valid for commit.</returns>
        public bool CommitCell(FrameworkElement editingElement)
        {
            return CommitCellEdit(editingElement);
        }

        /// <summary>
        /// Override this method in order to be notified in the column type when the cell is being clicked
        /// </summary>
        /// <param name="cell">Cell that has been clicked</param>
        public virtual void ExecuteClickAction(DataGridCell cell)
        {
        }

        /// <summary>
        /// Returns the binding of the edited value.
        /// </summary>
        public virtual BindingExpression GetBindingExpression()
        {
            // The expression is read from the last generated editing element. With several cells
            // editing, it reflects only the most recent one.
            if (EditElement == null)
            {
                return null;
            }
            else
            {
                return EditElement.GetBindingExpression(EditingTargetBindingDP);
            }
        }

        /// <summary>
        /// Gets the binding path data bound to the column.
        /// </summary>
        /// <param name="dataItem">The data item (row).</param>
        /// <returns>Binding path.</returns>
        public string GetBindingPath(object dataItem)
        {
            // An empty string, not null, is returned when the column binding is missing or is not
            // a plain Binding.
            Binding binding = this.Binding as Binding;
            if (binding == null)
            {
                return string.Empty;
            }

            return ValueExtractor.GetBindingPath(binding);
        }

        /// <summary>
        /// Gets the content of a cell for a specific datagrid row.
        /// </summary>
        /// <param name="row">Row for which to extract the cell content.</param>
        /// <returns>Cell content if available or null.</returns>
        public FrameworkElement GetContainedElement(DataGridRow row)
        {
            FrameworkElement cellContent = GetCellContent(row);
            // The editing flag is taken from the row, so the editing or view target name is chosen
            // to match the row's current state.
            return cellContent != null ? GetTrueChild(cellContent, row.IsEditing) : null;
        }

        /// <summary>
        /// Returns the inner element based on the cell content.
        /// </summary>
        /// <param name="cell">Cell from which to extract the inner content.</param>
        /// <returns>Cell content or null.</returns>
        public FrameworkElement GetContainedElementFromCell(DataGridCell cell)
        {
            // A null cell is rejected at once rather than failing inside the visual tree walk.
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell), "cell can not be null.");
            }
            // The cell's content element is taken as the descendant four visual levels below the
            // cell. This depends on the visual structure of the DataGridCell template.
            var template = VisualTreeUtils.GetChildAtLevel<FrameworkElement>(cell, 4);
            return GetTrueChild(template, cell.IsEditing);
        }

        /// <summary>
        /// Returns the new value of the edited value.
        /// </summary>
        public T GetNewValue<T>()
        {
            // With no editing element (the cell was never in edit mode), default(T) is returned,
            // so 0, false or null cannot be told apart from a real edited value.
            if (EditElement == null)
            {
                return default(T);
            }

            object newValue;
            BindingExpression be;
            // For this column type the bound property is not fixed. It is inferred from the
            // editing element's control type, and the element's binding on that property is the
            // one used.
            if (this is CustomCellTemplateColumn)
            {
                DependencyProperty boundProperty = GetBoundProperty(EditElement);
                // An editor of an unknown type, or whose property is not data bound, has no value
                // to read; default(T) is returned, as for a missing editor. The fallback below
                // throws NotSupportedException for this column type.
                if (boundProperty == null)
                {
                    return default(T);
                }

                newValue = EditElement.GetValue(boundProperty);
                be = EditElement.GetBindingExpression(boundProperty);
            }
            else
            {
                newValue = EditElement.GetValue(EditingTargetBindingDP);
                be = GetBindingExpression();
            }

            // Convert the NewValue back using the converter provided by the user before passing it to the data source.
            if (be != null && be.ParentBinding != null && be.ParentBinding.Converter != null)
            {
                IValueConverter converter = be.ParentBinding.Converter;
                try
                {
                    // ConvertBack uses the invariant culture and a null parameter. If the
                    // converter throws, the exception is swallowed and the unconverted editor
                    // value is kept.
                    newValue = converter.ConvertBack(newValue, typeof(T), null, CultureInfo.InvariantCulture);
                }
                catch { }
            }

            // The unboxing cast throws InvalidCastException when the value (converted or not) is
            // not a T. A null value with a non-nullable T also fails here.
            return (T)newValue;
        }

        /// <summary>
        /// Gets the old value from the data source.
        /// </summary>
        /// <typeparam name="T">Type of the value to get</typeparam>
        /// <param name="item">Data source</param>
        /// <returns>Old value</returns>
        public virtual T GetOldValue<T>(object item)
        {
            // The column binding must be a plain Binding here. Any other BindingBase, or none,
            // makes the cast throw.
            var path = ValueExtractor.GetBindingPath((Binding)this.Binding);
            return ValueExtractor.ExtractValue<T>(item, path);
        }

        /// <summary>
        /// Returns the real content element of a cell that may include complex element such as border or DataGridCellPresenter.
        /// </summary>
        /// <param name="container">Container object (starting element) from which to extract the content.</param>
        /// <param name="isEditing">Whether the content is in edit state.</param>
        /// <returns>Content element.</returns>
        public virtual FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            if (container == null)
                return null;

            string targetName;
            // Read-only columns always resolve the view-mode target name, even while the row is
            // editing, matching the template chosen in ChooseCellTemplate.
            if (isEditing && !IsReadOnly)
                targetName = BindingTargetNameForEditing;
            else
                targetName = BindingTargetName;

            // A leaf element, or a container whose name already equals the target name, is
            // returned as is. With both names null, the name comparison matches an unnamed
            // container only when its Name is null.
            if (VisualTreeHelper.GetChildrenCount(container) == 0 || container.Name == targetName)
                return container;

            // Only the first visual child is searched. The named target is looked up with FindName
            // in that child's name scope, and if it is not found the first child itself is
            // returned.
            FrameworkElement childElement = VisualTreeHelper.GetChild(container, 0) as FrameworkElement;
            if (!string.IsNullOrEmpty(targetName) && childElement.Name != targetName)
            {
                var element = childElement.FindName(targetName) as FrameworkElement;
                if (element != null)
                {
                    return element;
                }
            }
            return childElement;
        }

        /// <summary>
        /// Checks whether the element clicked has a custom action associated.
        /// </summary>
        /// <param name="clickedElement">Element clicked</param>
        /// <returns>Returns true if the element has an associated action</returns>
        public virtual bool HasClickAction(UIElement clickedElement)
        {
            return false;
        }
        #endregion IDataGridTemplateBaseColumn Members
        #region Internal helper methods

        /// <summary>
        /// Notifies base class that a change occurred in the value of some property for which we also need to refresh the content
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        internal static void NotifyPropertyChangeForRefreshContent(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGridTemplateBaseColumn column = d as DataGridTemplateBaseColumn;
            // This helper is meant only as a property-changed callback on column types derived
            // from this class. Any other sender is rejected.
            if (!(d is DataGridTemplateBaseColumn))
            {
                throw new NotSupportedException("NotifyPropertyChangeForRefreshContent should be called only on the propiatery column types (that derive from DataGridTemplateBaseColumn).");
            }
            column.NotifyPropertyChanged(e.Property.Name);
        }

        /// <summary>
        /// Focus on edit element so as to prepare the cell for edit.
        /// </summary>
        /// <param name="child">The element that should receive focus.</param>
        internal void FocusOnEditElement(FrameworkElement child)
        {
            // Re-entrancy guard: calling Focus or Keyboard.Focus can raise focus events that lead
            // back here. While the flag is set, nested calls return at once and do not prepare the
            // cell a second time.
            if (isInFocusChange.IsSet) return;

            using (isInFocusChange.Set())
            {
                if (child != null)
                {
                    child.Focus();
                    Keyboard.Focus(child);
                    PrepareCellForEdit(child, BeginEditArgs);
                    // The input that started the edit is consumed once. Later focus passes call
                    // PrepareCellForEdit with null args.
                    BeginEditArgs = null;
                }
            }
        }

        /// <summary>
        /// Original name of the bound property.
        /// </summary>
        internal virtual string GetBoundPropertyName(object item)
        {
            // Null is returned when the column binding is missing or is not a plain Binding,
            // unlike GetBindingPath, which returns an empty string.
            Binding boundBinding = Binding as Binding;
            if (boundBinding != null)
            {
                return ValueExtractor.GetBindingPath(boundBinding);
            }

            return null;
        }

        /// <summary>
        /// Loads and applies the template depending on readonly and edit mode status
        /// </summary>
        /// <param name="isEditing">Determines whether the row is in edit mode.</param>
        /// <param name="dataItem">Data item related to that row.</param>
        /// <param name="cell">Cell to which the row belongs.</param>
        /// <exception cref="NotImplementedException">
        /// Thrown when no valid data template is found corresponding to edit/readonly mode.
        /// </exception>
        internal virtual FrameworkElement LoadTemplateContent(bool isEditing, object dataItem, DataGridCell cell)
        {
            // Templates are looked up by resource name from the owning DataGrid upward through the
            // resource tree. The column must therefore already belong to a grid when cells are
            // generated.
            DataTemplate dataTemplate = ChooseCellTemplate(isEditing);

            if (dataTemplate == null)
                throw new NotImplementedException("missing datatemplate");

            FrameworkElement container = GetContainerForTemplate(dataTemplate, isEditing, dataItem);
            // ApplyTemplate is forced so that the template's visual children exist before
            // GetTrueChild walks them. Without it the container has no children yet.
            container.ApplyTemplate();

            FrameworkElement templateChild = GetTrueChild(container, isEditing);

            // Order matters. The value binding is applied first (and, in edit mode, the editing
            // element is set, which queues the focus call). Container bindings, fonts and padding
            // follow, and visibility comes last because it also binds the cell's tab and focus
            // state.
            ApplyBinding(isEditing, templateChild, dataItem, cell);
            SetContainerBinding(container, dataItem, cell);

            SetControlProperties(templateChild, dataItem);
            SetVisibility(container, dataItem, cell);

            return container;
        }
        #endregion Internal helper methods

        #region Protected helper methods

        /// <summary>
        /// Applies the proper binding.
        /// </summary>
        /// <param name="target">Target element.</param>
        /// <param name="property">Target property.</param>
        /// <param name="updateSourceTrigger">Update source trigger to use.</param>
        protected internal virtual void ApplyBinding(DependencyObject target, DependencyProperty property, UpdateSourceTrigger? updateSourceTrigger = UpdateSourceTrigger.Explicit)
        {
            ApplyBinding(this.Binding, target, property, updateSourceTrigger);
        }

        /// <summary>
        /// Wraps a template in an element around it
        /// </summary>
        /// <param name="dataTemplate">data template to wrap.</param>
        /// <param name="isEditing">determines whether data is editable and in edit mode</param>
        /// <returns>Container for the template</returns>
        protected internal virtual FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            var presenter = new ContentPresenter { ContentTemplate = dataTemplate };
            // A Binding with no path makes the presenter's Content the inherited DataContext,
            // which is the row's data item, so the template binds against the row.
            BindingOperations.SetBinding(presenter, ContentPresenter.ContentProperty, new Binding());
            return presenter;
        }

        /// <summary>
        /// Called when applying binding in edit mode to the template content.
        /// Use this method in order to apply your own bindings in edit mode (or any other modification to the elements).
        /// </summary>
        /// <param name="templateRoot">Root element of the template</param>
        /// <param name="dataItem">Data item for the row being templated.</param>
        /// <param name="cell">Cell in which the row resides.</param>
        protected internal virtual void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
        }

        /// <summary>
        /// Called when applying binding in readonly mode to the template content.
        /// Use this method in order to apply your own bindings in readonly mode (or any other modification to the elements).
        /// </summary>
        /// <param name="templateRoot">Root element of the template</param>
        /// <param name="dataItem">Data item for the row being templated.</param>
        /// <param name="cell">Cell in which the row resides.</param>
        protected internal virtual void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
        }

        /// <summary>
        /// Called when a something happens on the cell. To handle it you must set the Handles property to true in the e.Handled. 
        /// The handling is important - in order to prevent the data grid to handle it as well and in order to allow the internal
        /// bubbling to respond to it.
        /// </summary>
        protected internal virtual void OnCellInput(object sender, InputEventArgs e)
        {
        }

        /// <summary>
        /// An opportunity for the column type to do some pre work before the editing of the cells.
        /// </summary>
        /// <param name="fe">The editing element.</param>
        /// <param name="e">The event args, if exists.</param>
        protected internal virtual void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e)
        {
        }

        /// <summary>
        /// To be overridden in edit mode. Allows binding the entire container object.
        /// </summary>
        /// <param name="container">Container object (usually contentpresenter).</param>
        /// <param name="dataItem">Data item.</param>
        /// <param name="cell">Datagrid cell object in which the content resides.</param>
        protected internal virtual void SetContainerBinding(FrameworkElement container, object dataItem, DataGridCell cell)
        {
        }

        /// <summary>
        /// Apply several common properties on the child element
        /// </summary>
        protected internal void SetControlProperties(FrameworkElement child, object dataItem)
        {
            SetPadding(child);
            // The background is pushed to the child only after CellBackground has been set at
            // least once. Until then the template's own background stays in place.
            if (backgroundChanged)
            {
                SetBackground(child);
            }
            SetFontFamily(child, dataItem);
            SetFontStyle(child, dataItem);
            SetFontWeight(child, dataItem);
            SetTextDecoration(child, dataItem);
        }

        /// <summary>
        /// Sets the visibility.
        /// </summary>
        /// <param name="target">The target container object.</param>
        /// <param name="dataItem">The data item.</param>
        /// <param name="cell">The data grid cell object for rows in which the specific column appears.</param>
        protected internal void SetVisibility(FrameworkElement target, object dataItem, DataGridCell cell)
        {
            // When IsCellVisible is data bound, the binding is cloned, not shared, and its
            // converter chain is extended to map bool to Visibility. It is then applied to the
            // content element so that visibility follows each row's data.
            if (BindingOperations.GetBindingExpressionBase(this, IsCellVisibleProperty) != null)
            {
                BindingBase bindingBase = ClonePropertyBinding(IsCellVisibleProperty);
                IBindingAdapter adapter = BindingUtils.GetBindingAdapter(bindingBase);
                adapter.Converter = DecorateWithBooleanToVisibilityConverter(adapter.Converter);
                BindingOperations.SetBinding(target, UIElement.VisibilityProperty, bindingBase);

                // The cell's IsTabStop and Focusable follow the content's Visibility in reverse
                // through the converter chain, so a hidden cell cannot be reached with Tab or
                // focused.
                Binding cellBind = new Binding("Visibility") { Source = target };
                cellBind.Converter = new ReversingConverter(new BooleanToVisibilityConverter());
                BindingOperations.SetBinding(cell, Control.IsTabStopProperty, cellBind);

                Binding cellBind2 = BindingUtils.CloneBinding(cellBind);
                BindingOperations.SetBinding(cell, UIElement.FocusableProperty, cellBind2);
            }
            else
            {
                // Without a binding, the current IsCellVisible value is copied once. Later changes
                // to the column property do not reach cells that have already been generated.
                if (this.IsCellVisible)
                {
                    target.Visibility = Visibility.Visible;
                    cell.Focusable = true;
                    cell.IsTabStop = true;
                }
                else
                {
                    target.Visibility = Visibility.Collapsed;
                    cell.Focusable = false;
                    cell.IsTabStop = false;
                }
            }
        }

        /// <summary>
        /// Applies the binding.
        /// </summary>
        /// <param name="bindingBase">The binding (usually the <see cref="DataGridBoundColumn.Binding"/>).</param>
        /// <param name="target">The target.</param>
        /// <param name="property">The property.</param>
        /// <param name="updateSourceTrigger">The update source trigger.</param>
        protected void ApplyBinding(BindingBase bindingBase, DependencyObject target, DependencyProperty property, 
            UpdateSourceTrigger? updateSourceTrigger = UpdateSourceTrigger.Explicit, bool addDebuging = false)
        {
            if (target != null)
            {
                if (bindingBase != null)
                {
                    // The column's binding is cloned for each target because one column binding
                    // serves many cells, and a binding that is already in use cannot be modified.
                    BindingBase clonedBinding = BindingUtils.CloneBinding(bindingBase);

                    if (addDebuging)
                        PresentationTraceSources.SetTraceLevel(clonedBinding, PresentationTraceLevel.High);

                    // If updateSourceTrigger has value, and the binding's UpdateSourceTrigger has default value (Default), use the given trigger
                    if (updateSourceTrigger.HasValue)
                    {
                        IBindingAdapter binding = BindingUtils.GetBindingAdapter(clonedBinding);
                        // The given trigger replaces only the Default trigger. A trigger set
                        // explicitly on the column binding is kept, for example PropertyChanged
                        // instead of the Explicit used for editing.
                        if (binding.UpdateSourceTrigger == UpdateSourceTrigger.Default)
                        {
                            binding.UpdateSourceTrigger = updateSourceTrigger.Value;
                        }
                    }

                    BindingOperations.SetBinding(target, property, clonedBinding);
                }
                else
                {
                    // A null binding clears any binding already on the target property, so a
                    // recycled element does not keep a stale binding.
                    BindingOperations.ClearBinding(target, property);
                }
            }
        }

        /// <summary>
        /// Chooses the template to apply for a specific display/edit mode.
        /// </summary>
        /// <param name="isEditing">Determines whether the UI is in edit or view mode.</param>
        protected virtual DataTemplate ChooseCellTemplate(bool isEditing)
        {
            String templateName;

            // An editing request on a read-only column falls back to the view template, so
            // read-only cells never show the editor.
            if (isEditing && !this.IsReadOnly)
            {
                templateName = CellEditingTemplateName;
            }
            else
            {
                templateName = CellTemplateName;
            }

            // A null or empty template name yields no template, which LoadTemplateContent reports
            // as an exception.
            if (string.IsNullOrEmpty(templateName))
                return null;
            else
                return this.DataGridOwner.TryFindResource(templateName) as DataTemplate;
        }

        /// <summary>
        /// Clones the binding of a specific dependency property.
        /// </summary>
        /// <param name="property">The property to clone.</param>
        protected BindingBase ClonePropertyBinding(DependencyProperty property)
        {
            // The property must currently be data bound on this column. With no binding expression
            // there is nothing to clone, so callers check first, as SetVisibility does.
            return BindingUtils.CloneBinding(BindingOperations.GetBindingExpressionBase(this, property).ParentBindingBase);
        }

        /// <summary>
        /// Added specific handling for handling bool to violate visibility types.
        /// </summary>
        /// <param name="valueToBooleanConverter">The converter that converts the bound value to bool.</param>
        /// <returns>The decorated converter.</returns>
        protected DecoratingConvertersChain DecorateWithBooleanToVisibilityConverter(object valueToBooleanConverter)
        {
            // The chain first applies the bound converter to get a bool, then converts that bool
            // to Visibility. For example, true becomes Visible and false becomes Collapsed.
            DecoratingConvertersChain converter = DecoratingConvertersChain.Create(valueToBooleanConverter);
            converter.AddDecoratingConverter(new BooleanToVisibilityConverter(), typeof(bool));
            return converter;
        }
        #endregion Protected helper methods

        #region Private helper methods
        /// <summary>
        /// Generates the editing element for displaying in edit mode.
        /// </summary>
        /// <param name="cell">Cell in which the editing element resides.</param>
        /// <param name="dataItem">Data item bound to the cell row.</param>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // These handlers are added every time an editing element is generated for the cell. A
            // cell edited several times gets OnCellInput subscribed once per generation.
            cell.PreviewKeyDown += OnCellInput;
            cell.PreviewMouseDown += OnCellInput;

            FrameworkElement editingElement = LoadTemplateContent(true, dataItem, cell);

            ApplyExtenders(editingElement, EditingElementExtenders);

            return editingElement;
        }

        protected void ApplyExtenders(FrameworkElement element, ExtendersCollection extenders)
        {
            // The proxy is attached only when extenders exist. Each extender is detached first,
            // because the same instances are reused for every editing element generated, and each
            // one stays attached only to the most recent element.
            if (extenders.Count > 0)
            {
                FrameworkElementProxy.SetProxy(element, new FrameworkElementProxy());
                foreach (IElementExtender extender in extenders)
                {
                    extender.Detach();
                    extender.AttachTo(element);
                }
            }
        }
        /// <summary>
        /// Generates the element for displaying in readonly mode.
        /// </summary>
        /// <param name="cell">Cell in which the editing element resides.</param>
        /// <param name="dataItem">Data item bound to the cell row.</param>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            //IsEnabled doesnt work well with syncfusion.                
            if (IsReadOnly && !(this is ZoomableTextColumn))
            {
                cell.IsTabStop = false;
                cell.Focusable = false;
            }

            return LoadTemplateContent(false, dataItem, cell);
        }

        /// <summary>
        /// Wraps a template in an element around it
        /// </summary>
        /// <param name="dataTemplate">data template to wrap.</param>
        /// <param name="isEditing">determines whether data is editable and in edit mode</param>
        /// <param name="dataItem">data item for the row in which the cell resides.</param>
        /// <returns>Container for the template</returns>
        protected FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing, object dataItem)
        {
            FrameworkElement container = GetContainerForTemplate(dataTemplate, isEditing);

            // Save validation information for validation support.
            IExtendedValidatableObject validatableItem;
            // A row wrapped in IDataGridItemView is unwrapped so that validation sees the
            // underlying data object, not the wrapper.
            IDataGridItemView item = dataItem as IDataGridItemView;
            if (item != null)
                validatableItem = item.Data as IExtendedValidatableObject;
            else
                validatableItem = dataItem as IExtendedValidatableObject;

            // The Tag receives the validation info only for a plain Binding. Other BindingBase
            // kinds leave Tag unset, and validatableItem may be null when the row does not
            // implement the interface.
            if (this.Binding is Binding)
                container.Tag = new CellDataInfo(validatableItem,
                   ValueExtractor.GetBindingPath((Binding)this.Binding));
            return container;
        }

        /// <summary>
        /// Transfers the value or binding from the column to a target object.
        /// If a target object is defined through the binding path, the value will be taken
        /// from that target.
        /// </summary>
        /// <param name="sourceDependencyProperty">Source column dependency property.</param>
        /// <param name="destinationDependencyProperty">Target column dependency property.</param>
        /// <param name="elementOrColumn">Target element or column that will receive the value/binding.</param>
        /// <param name="elementRequired">When false, a missing (null) target is skipped; when true it throws.</param>
        protected void TransferValue(DependencyProperty sourceDependencyProperty, DependencyProperty destinationDependencyProperty,
            DependencyObject elementOrColumn, bool elementRequired = true)
        {
            if (elementOrColumn == null)
            {
                if (elementRequired)
                {
                    throw new ArgumentNullException("elementOrColumn");
                }
                return;
            }

            // A binding on the column property takes priority and is reapplied, cloned, to the
            // target with the editing trigger. Only when there is none is the current value
            // copied, and that copy does not track later changes.
            BindingBase binding = BindingOperations.GetBindingBase(this, sourceDependencyProperty);

            if (binding != null)
            {
                // When the source property is bound, the trigger passed in is
                // EditUpdateSourceTrigger. It takes effect only if the column binding leaves its
                // trigger at Default.
                ApplyBinding(binding, elementOrColumn, destinationDependencyProperty, EditUpdateSourceTrigger);
            }
            else
            {
                object value = GetValue(sourceDependencyProperty);
                elementOrColumn.SetValue(destinationDependencyProperty, value);
            }
        }
        #endregion Private helper methods

        #region Private event handlers
        /// <summary>
        /// Invokes cell background changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnCellBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGridTemplateBaseColumn col = d as DataGridTemplateBaseColumn;
            // The flag is only ever set, never cleared. Once set, every later generated element
            // gets the background binding, even after CellBackground returns to null.
            col.backgroundChanged = true;
        }
        #endregion Private event handlers

        #region Private common setters

        /// <summary>
        /// Applies the binging to a given template.
        /// </summary>
        /// <param name="isEditing">Whether the template is in edit mode.</param>
        /// <param name="templateChild">Actual content of the template.</param>
        /// <param name="dataItem">Underlying data item.</param>
        /// <param name="cell">The data grid cell hosting the template.</param>
        private void ApplyBinding(bool isEditing, FrameworkElement templateChild,
            object dataItem, DataGridCell cell)
        {
            if (isEditing && !this.IsReadOnly)
            {
                // Column types that bind their editors themselves return false here. The
                // OnApplyEditingBinding override still runs either way.
                if (BindEditingAutomatically)
                {
                    ApplyBinding(templateChild, EditingTargetBindingDP, EditUpdateSourceTrigger);
                }
                OnApplyEditingBinding(templateChild, dataItem, cell);
                // EditElement is assigned after the custom editing bindings, so the deferred focus
                // and PrepareCellForEdit see a fully bound element.
                this.EditElement = templateChild;
            }
            else
            {
                if (BindRegularAutomatically)
                {
                    ApplyBinding(templateChild, RegularTargetBindingDP);
                }

                OnApplyRegularBinding(templateChild, dataItem, cell);
            }

            OnApplyCommonBinding(templateChild, dataItem, cell);
        }

        /// <summary>
        /// Applies a dependency property binding to a target element if the column property has
        /// a binding. If no binding found, performs a simple value transfer.
        /// </summary>
        /// <param name="cellProperty">
        /// Column property that may potentially have a binding behind.
        /// If no binding is defined the value of the property will be assigned to the target element.
        /// </param>
        /// <param name="targetElement">The element to set value or binding</param>
        /// <param name="targetProperty">The dependency property</param>
        /// <param name="sourceDataItem">Datasource that will hold the binding in case there is one.</param>
        private void BindPropertyOrSetValue(DependencyProperty cellProperty, FrameworkElement targetElement,
            DependencyProperty targetProperty, object sourceDataItem)
        {
            var bindingExpr = BindingOperations.GetBindingExpression(this, cellProperty);
            if (bindingExpr != null)
            {
                // Only the path of the column's binding is reused, with the row's data item as the
                // source. The column's own source, converter and other settings are dropped, so
                // the path is resolved on the row item.
                var newBinding = new Binding(ValueExtractor.GetBindingPath(bindingExpr))
                {
                    Source = sourceDataItem
                };
                BindingOperations.SetBinding(targetElement, targetProperty, newBinding);
            }
            else
            {
                // Without a binding, the column's current value is copied once, including the
                // registered default when the property was never set.
                targetElement.SetValue(targetProperty, GetValue(cellProperty));
            }
        }

        private DependencyProperty GetBoundProperty(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }

            DependencyProperty boundProperty = null;

            // The checks run in order and later matches overwrite earlier ones. A ToggleButton is
            // also a ContentControl and ends with IsChecked. An editable ComboBox is also a
            // Selector and ends with Text.
            if (element is ContentControl)
            {
                boundProperty = ContentControl.ContentProperty;
            }
            if (element is TextBox)
            {
                boundProperty = TextBox.TextProperty;
            }
            if (element is TextBlock)
            {
                boundProperty = TextBlock.TextProperty;
            }
            if (element is ToggleButton)
            {
                boundProperty = ToggleButton.IsCheckedProperty;
            }
            if (element is Selector)
            {
                // A Selector uses SelectedItem only when that property is data bound. Otherwise
                // SelectedValue is assumed.
                if (BindingOperations.IsDataBound(element, Selector.SelectedItemProperty))
                {
                    boundProperty = Selector.SelectedItemProperty;
                }
                else
                {
                    boundProperty = Selector.SelectedValueProperty;
                }
            }
            if (element is ComboBox && ((ComboBox)element).IsEditable)
            {
                boundProperty = ComboBox.TextProperty;
            }

            // Null is returned both for unknown control types and when the chosen property has no
            // binding. Callers reading GetValue with it must allow for that.
            if (boundProperty == null || !BindingOperations.IsDataBound(element, boundProperty))
            {
                return null;
            }
            return boundProperty;
        }

        /// <summary>
        /// Applies the common binging.
        /// </summary>
        /// <param name="templateChild">The template child.</param>
        /// <param name="dataItem">the data item.</param>
        /// <param name="cell">The data grid cell hosting the element.</param>
        private void OnApplyCommonBinding(FrameworkElement templateChild, object dataItem, DataGridCell cell)
        {
            // ToolTip and ToolTipIsEnabled are set as this class's attached properties on the
            // child. Some other element has to read them for a tooltip to appear.
            TransferValue(ToolTipProperty, ToolTipProperty, templateChild);
            TransferValue(ToolTipIsEnabledProperty, ToolTipIsEnabledProperty, templateChild);
            // IsEnabled goes to the DataGridCell rather than to the template child, so the whole
            // cell, including focus and input, follows it.
            TransferValue(IsEnabledProperty, UIElement.IsEnabledProperty, cell);
        }

        /// <summary>
        /// Applies the background to the child element.
        /// </summary>
        /// <param name="templateChild">The child element.</param>
        private void SetBackground(FrameworkElement templateChild)
        {
            // A TextBlock is not a Control, so it takes the matching TextElement or Block attached
            // properties instead of the Control ones.
            DependencyProperty prop = templateChild is TextBlock ?
                    TextElement.BackgroundProperty : Control.BackgroundProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellBackground });
        }

        /// <summary>
        /// Sets the border brush into the child control.
        /// </summary>
        private void SetBorderBrush(FrameworkElement templateChild)
        {
            DependencyProperty prop = templateChild is TextBlock ?
                    Block.BorderBrushProperty : Control.BorderBrushProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellBorderBrush });
        }

        /// <summary>
        /// Sets the border thickness into the child control.
        /// </summary>
        private void SetBorderThickness(FrameworkElement templateChild)
        {
            DependencyProperty prop = templateChild is TextBlock ?
                    Block.BorderThicknessProperty : Control.BorderThicknessProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellBorderThickness });
        }

        /// <summary>
        /// Sets the font family.
        /// </summary>
        private void SetFontFamily(FrameworkElement child, object dataItem)
        {
            DependencyProperty prop = child is TextBlock ?
                    TextElement.FontFamilyProperty : Control.FontFamilyProperty;
            BindPropertyOrSetValue(CellFontFamilyProperty, child, prop, dataItem);
        }

        /// <summary>
        /// Sets the font size into the child control.
        /// </summary>
        private void SetFontSize(FrameworkElement templateChild)
        {
            DependencyProperty prop = templateChild is TextBlock ?
                    TextElement.FontSizeProperty : Control.FontSizeProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellFontSize });
        }

        /// <summary>
        /// Sets the font stretch into the child control.
        /// </summary>
        private void SetFontStretch(FrameworkElement templateChild)
        {
            DependencyProperty prop = templateChild is TextBlock ?
                    TextElement.FontStretchProperty : Control.FontStretchProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellFontStretch });
        }

        /// <summary>
        /// Sets the font style.
        /// </summary>
        /// <param name="child">The child element.</param>
        /// <param name="dataItem">The underlying data item.</param>
        private void SetFontStyle(FrameworkElement child, object dataItem)
        {
            DependencyProperty prop = child is TextBlock ?
                    TextElement.FontStyleProperty : Control.FontStyleProperty;
            BindPropertyOrSetValue(CellFontStyleProperty, child, prop, dataItem);
        }

        /// <summary>
        /// Sets the font weight into the child control.
        /// </summary>
        private void SetFontWeight(FrameworkElement child, object dataItem)
        {
            DependencyProperty prop = child is TextBlock ?
                    TextElement.FontWeightProperty : Control.FontWeightProperty;
            BindPropertyOrSetValue(CellFontWeightProperty, child, prop, dataItem);
        }

        /// <summary>
        /// Sets the foreground into the given child control.
        /// </summary>
        private void SetForeground(FrameworkElement templateChild)
        {
            DependencyProperty prop = templateChild is TextBlock ?
                    TextElement.ForegroundProperty : Control.ForegroundProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellForeground });
        }

        /// <summary>
        /// Sets the padding of the child control to the cell's padding.
        /// </summary>
        private void SetPadding(FrameworkElement templateChild)
        {
            DependencyProperty prop = templateChild is TextBlock ?
                Block.PaddingProperty : Control.PaddingProperty;
            BindingOperations.SetBinding(templateChild, prop, new Binding { Source = this.CellPadding });
        }

        /// <summary>
        /// Sets the text decoration.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="dataItem">The data item.</param>
        private void SetTextDecoration(FrameworkElement child, object dataItem)
        {
            BindPropertyOrSetValue(CellTextDecorationProperty, child, TextBlock.TextDecorationsProperty, dataItem);
        }
        #endregion Private common setters
    }
}
