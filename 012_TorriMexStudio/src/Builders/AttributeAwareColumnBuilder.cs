using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Utils;
using TorriMex.Studio.Controls;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Expressions.QuickExpression;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using Localization = TorriMex.Studio.Utils.Localization;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DataGrid = System.Windows.Controls.DataGrid;
using System.Windows.Data;

namespace TorriMex.Studio.Builders
{
    /// <summary>
    /// Builds columns based on the attributes of the given type. It is a base class that handles most cases.
    /// You should extend it in order to customize the columns sent to the datagrid by overriding the method CustomizeColumn.
    /// </summary>
    public class AttributeAwareColumnBuilder : IColumnBuilder
    {
        /// <summary>
        /// Ten digits give the reference width for a column's minimum width, so narrow columns
        /// still show about ten digits.
        /// </summary>
        private static readonly string MinimalStringForRenderMeasurement = new string('0', 10);

        /// <summary>
        /// The columns. these are work-in-progress
        /// </summary>
        protected Dictionary<string, ColumnInfo> columns;

        /// <summary>
        /// One logger is shared by all builder instances.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Called after a column type was chosen, you should override this method and control the properties of the column, using the columnInfo information.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="columnInfo"></param>
        protected virtual void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
        {
        }

        /// <summary>
        /// Builds the columns of the datagrid based on the type that was given and the provided attributes in its properties.
        /// </summary>
        /// <param name="mgDataGrid">datagrid to add the columns to</param>
        /// <param name="rowType">the type that represents the rows in the datagrid</param>
        public virtual void BuildColumns(DataGrid mgDataGrid, Type rowType)
        {
            // Logs entry to the method at debug level.
            log.DebugLogMethod();

            // Initialize must run first, because AddColumns reads the columns dictionary that it
            // fills.
            Initialize(rowType);
            // Each call rebuilds the column infos from rowType before adding columns to the grid.
            AddColumns(mgDataGrid);
        }

        /// <summary>
        /// Initializes the column builder before the BuildColumns method can be called. You should initialize the proper data structures so that
        /// the columns information can be calculated later in order to build the columns.
        /// </summary>
        /// <param name="rowType">the type that represents the rows in the datagrid</param>
        protected virtual void Initialize(Type rowType)
        {
            // Properties declared by DependencyObject or DispatcherObject are left out, so only
            // the row type's own public instance properties become candidate columns. Keys are
            // property names, so two public properties with the same name would make ToDictionary
            // throw.
            columns = rowType
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.DeclaringType != typeof(DependencyObject) && p.DeclaringType != typeof(System.Windows.Threading.DispatcherObject))
                .ToDictionary(k => k.Name, k => CreateColumnInfo(k));
        }

        /// <summary>
        /// Filters certain columns based on conditions (authorization, etc)
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected virtual bool FillterProperty(string name)
        {
            // The default keeps every column. Derived builders return false to leave a column out
            // of the grid.
            return true;
        }

        /// <summary>
        /// Returns true if the columns should be readonly
        /// </summary>
        /// <returns></returns>
        protected virtual bool GetForceReadOnly()
        {
            // By default every column is read-only while the current project is read-only.
            return ProjectManager.Instance.IsReadOnly;
        }

        /// <summary>
        /// Adds the columns to the datagrid based on the columns' information.
        /// </summary>
        /// <param name="mgDataGrid">datagrid to add columns to</param>
        private void AddColumns(DataGrid mgDataGrid)
        {
            // Only visible column infos are built, ordered by DisplayIndex. A property without the
            // attribute keeps DisplayIndex -1 but is never visible.
            var orderedColumns = from c in ColumnsList
                                 where c.IsVisible
                                 orderby c.DisplayIndex
                                 select c;
            // Declared outside the loop, so each branch below must assign it before the common
            // properties are set.
            DataGridColumn column = null;
            foreach (ColumnInfo columnInfo in orderedColumns)
            {
                // Filtering happens here, after ordering, so a filtered-out column leaves no gap
                // in the ordering logic.
                if (FillterProperty(columnInfo.Name))
                {
                    // Cells bind through the row item's Data property, for example "Data.Name" for
                    // a property called Name.
                    string propertyPath = "Data." + columnInfo.Name;

                    // For ControlTypeExpression the Binging shoud only to the selected item
                    if (columnInfo.ControlType != ControlTypes.TrueFalseExpression)
                        propertyPath = ProjectManager.ElementReferenceTranslator.ComputeDisplayIdProperty(columnInfo.RelatedPropertyInfo.PropertyType, propertyPath);

                    // Edits are committed on lost focus by default. The check box and combo box
                    // cases change the trigger afterwards, which works only because the binding is
                    // not yet applied to any element.
                    Binding binding = new Binding(propertyPath)
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                        NotifyOnSourceUpdated = true,
                        Converter = columnInfo.ValueConverter
                    };

                    // A column factory replaces the whole switch below, but the header, cell
                    // visibility, validation and CustomizeColumn steps still run on its result.
                    if (columnInfo.Factory != null && GetShouldApplyColumnFactory())
                    {
                        // The factory is created per property in GetColumnFactory, so each column
                        // gets its own factory instance.
                        column = columnInfo.Factory.CreateColumn(mgDataGrid, columnInfo.RelatedPropertyInfo);
                    }
                    else
                        switch (columnInfo.ControlType)
                        {
                            // Template columns skip the header, validation and CustomizeColumn
                            // steps too, and are never added by this builder.
                            case ControlTypes.Template:
                                // This is a template column that is manually constructed in the ManageControlGrid method
                                // Don't add it here
                                continue;
                            case ControlTypes.TextBox:
                                // A plain TextBox column has no zoom. Any other zoom type switches
                                // to a zoomable column.
                                if (columnInfo.ControlZoomInfo == ZoomType.Undefined)
                                {
                                    column = new TextColumn { Binding = binding };

                                    // In the zoom branch only the text is made read-only, so the
                                    // zoom button can still be shown.
                                    if (GetForceReadOnly())
                                        ((TextColumn)column).IsReadOnly = true;

                                    // In a Hebrew environment, text runs right to left unless the
                                    // column forces left to right.
                                    if (StudioEnvironment.IsHebrew && !columnInfo.ForceLTR)
                                    {
                                        ((TextColumn)column).FlowDirection = FlowDirection.RightToLeft;
                                        ((TextColumn)column).TextAlignment = TextAlignment.Right;
                                    }
                                }
                                else // this column has a zoom
                                {
                                    column = new ZoomableTextBoxColumn { Binding = binding, ZoomType = columnInfo.ControlZoomInfo };

                                    if (GetForceReadOnly())
                                        ((ZoomableTextBoxColumn)column).IsTextReadOnly = true;

                                    // The zoom button's visibility follows a shared binding
                                    // instead of a fixed value.
                                    BindingOperations.SetBinding(column, ZoomableTextBoxColumn.ZoomButtonVisibilityProperty, UIUtils.GetZoomButtonVisibilityBinding());
                                }
                                // The proportional layout rule applies only for a positive weight.
                                // A weight of zero or less leaves the grid's default sizing.
                                if (columnInfo.LayoutWeight > 0)
                                {
                                    ProportionalColumnDistribution.SetColumnLayoutRule(column, new ProportionalColumnLayoutRule(columnInfo.LayoutWeight));
                                }
                                // Editable text columns can opt out of width limits through the
                                // override. Read-only TextBlock columns always get them.
                                if (ShouldApplyColumnWidthLimit(columnInfo))
                                {
                                    SetTextColumnWidthLimits(column, columnInfo, mgDataGrid);
                                }
                                break;
                            case ControlTypes.NumericTextBox:
                                // The read-only flag is set before the binding here, unlike the
                                // text cases. Both orders leave the same final state.
                                column = new NumericTextColumn();
                                if (GetForceReadOnly())
                                    ((NumericTextColumn)column).IsReadOnly = true;
                                ((NumericTextColumn)column).Binding = binding;
                                // Numeric limits come straight from the attribute. MinValue and
                                // negative-value handling are enforced by the column itself.
                                if (columnInfo.LayoutWeight > 0)
                                {
                                    ProportionalColumnDistribution.SetColumnLayoutRule(column, new ProportionalColumnLayoutRule(columnInfo.LayoutWeight));
                                }
                                ((NumericTextColumn)column).MaxLength = columnInfo.MaxLength;
                                ((NumericTextColumn)column).MinValue = columnInfo.MinValue;
                                ((NumericTextColumn)column).AllowNegativeValues = columnInfo.AllowNegetiveValues;
                                break;
                            case ControlTypes.CheckBox:
                                column = new CheckBoxColumn { Binding = binding };
                                // Check box changes are written to the source at once, not on lost
                                // focus.
                                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                // The check box column gets a fixed narrow width and cannot be
                                // resized by the user.
                                column.Width = new DataGridLength(20, DataGridLengthUnitType.SizeToHeader);
                                column.CanUserResize = false;
                                if (GetForceReadOnly())
                                    ((CheckBoxColumn)column).IsReadOnly = true;
                                break;
                            // A TextBlock column is always read-only, whatever the project mode.
                            case ControlTypes.TextBlock:
                                if (columnInfo.ControlZoomInfo == ZoomType.Undefined)
                                {
                                    column = new TextColumn { Binding = binding };
                                    ((TextColumn)column).IsReadOnly = true;

                                    if (StudioEnvironment.IsHebrew && !columnInfo.ForceLTR)
                                    {
                                        ((TextColumn)column).FlowDirection = FlowDirection.RightToLeft;
                                        ((TextColumn)column).TextAlignment = TextAlignment.Right;
                                    }
                                }
                                else // this column has a zoom
                                {
                                    column = new ZoomableTextBoxColumn { Binding = binding, ZoomType = columnInfo.ControlZoomInfo };
                                    ((ZoomableTextBoxColumn)column).IsTextReadOnly = true;

                                    // The zoom button's visibility is bound using whether the
                                    // project is editable, so in a read-only project the zoom
                                    // button follows that state.
                                    BindingOperations.SetBinding(column, ZoomableTextBoxColumn.ZoomButtonVisibilityProperty, UIUtils.GetZoomButtonVisibilityBinding(!ProjectManager.Instance.IsReadOnly));
                                }
                                if (columnInfo.LayoutWeight > 0)
                                {
                                    ProportionalColumnDistribution.SetColumnLayoutRule(column, new ProportionalColumnLayoutRule(columnInfo.LayoutWeight));
                                }
                                // Width limits always apply here, without consulting
                                // ShouldApplyColumnWidthLimit.
                                SetTextColumnWidthLimits(column, columnInfo, mgDataGrid);
                                break;
                            case ControlTypes.ComboBox:
                                var comboColumn = new ComboBoxValueColumn();
                                // A new selection is written back as soon as it changes.
                                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                comboColumn.SelectedValueBinding = binding;
                                // Items must expose Val (the stored value) and Description (the
                                // displayed text), as the choice options from ChoiceFactory do.
                                comboColumn.SelectedValuePath = "Val";
                                comboColumn.DisplayMemberPath = "Description";

                                // A binding path takes precedence over a fixed items source. With
                                // neither set, for a non-enum property without a path, the combo
                                // box has no items.
                                if (columnInfo.ItemsSourceBindingPath != null)
                                {
                                    BindingOperations.SetBinding(comboColumn, ItemsControl.ItemsSourceProperty, new Binding(columnInfo.ItemsSourceBindingPath));
                                }
                                else
                                {
                                    comboColumn.ItemsSource = columnInfo.ItemsSource;
                                }
                                column = comboColumn;
                                // Sizing for combo box columns is derived from enum descriptions
                                // or the initial length, not from MaxLength.
                                SetComboColumnLayoutRule(column, columnInfo, mgDataGrid);
                                break;

                            case ControlTypes.Image:
                                // FindResource throws if the resource is missing. "as" gives a
                                // null template if the resource is not a DataTemplate.
                                column = new DataGridTemplateColumn()
                                {
                                    CellTemplate = mgDataGrid.FindResource("ImageColumnTemplate") as DataTemplate
                                };
                                break;
                            // This column binds to the expression object itself. It does not use
                            // the display-id path or the value converter taken from the attribute.
                            case ControlTypes.TrueFalseExpression:
                                var trueFalseExpressionColumn = new ComboboxValueConvertionColumn();

                                var bindingSource = new Binding();
                                // The choice list is the fixed set of true/false values, the same
                                // for every row.
                                bindingSource.Source = TrueFalseExpressionControl.BooleanValues;

                                BindingOperations.SetBinding(trueFalseExpressionColumn, ComboboxValueConvertionColumn.ItemsSourceProperty, bindingSource);

                                trueFalseExpressionColumn.DisplayMemberPath = "Description";
                                trueFalseExpressionColumn.SelectedValuePath = "Val";

                                //it was done to make sure ComboValue get the empty value
                                var val = new Binding(propertyPath);
                                val.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
                                val.Mode = BindingMode.TwoWay;
                                trueFalseExpressionColumn.Binding = val;

                                //set Transformer
                                BindingOperations.SetBinding(trueFalseExpressionColumn, ComboboxValueConvertionColumn.TransformerProperty, new Binding(propertyPath + ".Task"));

                                //set converter
                                trueFalseExpressionColumn.ValueConverter = new TrueFalseExpressionColumnConverter();
                                //set zoom
                                trueFalseExpressionColumn.ZoomType = ZoomType.SelectExpression;
                                // The zoom value type is int for this column.
                                Zoomable.SetZoomValueType(trueFalseExpressionColumn, typeof(int));

                                BindingOperations.SetBinding(trueFalseExpressionColumn, ComboboxValueConvertionColumn.ZoomButtonVisibilityProperty, UIUtils.GetZoomButtonVisibilityBinding());

                                column = trueFalseExpressionColumn;
                                if (columnInfo.LayoutWeight > 0)
                                {
                                    ProportionalColumnDistribution.SetColumnLayoutRule(column, new ProportionalColumnLayoutRule(columnInfo.LayoutWeight));
                                }
                                SetTextColumnWidthLimits(column, columnInfo, mgDataGrid);

                                ((System.Collections.Generic.List<IElementExtender>)((DataGridTemplateBaseColumn)trueFalseExpressionColumn).EditingElementExtenders)
                                    .Add(new QuickExpressionExtender());
                                break;

                            default:
                                break;
                        }

                    // Common properties for all column types

                    column.Header = columnInfo.Header;

                    // A null or empty property name means cell visibility is not bound.
                    // GetCellVisibilityProperty returns "" for hidden or unannotated properties.
                    if (!String.IsNullOrEmpty(columnInfo.CellVisibilityProperty))
                        BindingOperations.SetBinding(column, DataGridTemplateBaseColumn.IsCellVisibleProperty, new Binding(columnInfo.CellVisibilityProperty));

                    // Only template-based columns get the extended validation rule. Stock WPF
                    // columns such as the image column do not.
                    if (column is DataGridTemplateBaseColumn)
                        (column as DataGridTemplateBaseColumn).ValidationRules.Add(new ExtendedValidationRule());

                    log.DebugFormat("Adding column '{0}' of type {1}", column.Header, column.GetType().Name);
                    // Derived builders see the finished column before it joins the grid, so their
                    // changes are in place from the first layout.
                    CustomizeColumn(column, columnInfo); // Allow modification by the user
                    mgDataGrid.Columns.Add(column);
                }
            }
        }

        /// <summary>
        /// A limit of zero or less leaves the column's existing limit unchanged.
        /// </summary>
        private void SetColumnWidthLimits(DataGridColumn column, double maxWidth, double minWidth)
        {
            if (maxWidth > 0)
            {
                column.MaxWidth = maxWidth;
            }
            if (minWidth > 0)
            {
                column.MinWidth = minWidth;
            }
        }

        /// <summary>
        /// Width limits come from measured text, using 'W' as a wide character. For example, with
        /// MaxLength 8 and a 4-character header, the maximum width is the larger of the widths of
        /// "WWWWWWWW" and "WWWW".
        /// </summary>
        private void SetTextColumnWidthLimits(DataGridColumn column, ColumnInfo columnInfo, Control fontFallback)
        {
            // With neither a MaxLength nor an enum type, the maximum stays infinite, so only the
            // minimum applies.
            var maxWidth = double.PositiveInfinity;
            var minWidth = 0d;
            if (columnInfo.MaxLength > 0)
            {
                // The header measurement keeps a short MaxLength from clipping a longer header.
                var minimalHeaderWidth = GetTextRenderWidth(new string('W', columnInfo.Header.Length), columnInfo, fontFallback); //try to give the header enough space in case it's larger than the text
                maxWidth = Math.Max(GetTextRenderWidth(new string('W', columnInfo.MaxLength), columnInfo, fontFallback), minimalHeaderWidth);
            }
            else if (columnInfo.RelatedPropertyInfo.PropertyType.IsEnum)
            {
                // Calc the max width by the max enum description within the enum type (+ 20 width for the combobox arrows marked)
                maxWidth = GetEnumerationMaxWidth(columnInfo.RelatedPropertyInfo.PropertyType, columnInfo, fontFallback) + 20;
            }

            // Add extra width when there is zoom label (+ 22 width for ocon width in the designer
            if (columnInfo.ControlZoomInfo != ZoomType.Undefined)
            {
                // Infinity plus 22 stays infinity, so unbounded columns stay unbounded.
                maxWidth += 22;
            }

            // The minimum is capped at the maximum, so the grid never gets MinWidth greater than
            // MaxWidth.
            minWidth = Math.Min(GetMinimalStringRenderWidth(columnInfo, fontFallback), maxWidth);
            SetColumnWidthLimits(column, maxWidth, minWidth);

            // A zero or negative InitialLength keeps the default width.
            if (columnInfo.InitialLength > 0)
            {
                var initialWidth = GetTextRenderWidth(new string('W', columnInfo.InitialLength), columnInfo, fontFallback);
                if (initialWidth > 0)
                {
                    // The starting width is Auto, with its desired and displayed values set to the
                    // measured width of InitialLength 'W' characters.
                    column.Width = new DataGridLength(initialWidth, DataGridLengthUnitType.Auto, initialWidth, initialWidth);
                }
            }
        }

        /// <summary>
        /// For enums, the width is the widest description plus 40 and serves as both the start
        /// width and the maximum. For other types only the start width comes from InitialLength
        /// digits.
        /// </summary>
        private void SetComboColumnLayoutRule(DataGridColumn column, ColumnInfo columnInfo, Control fontFallback)
        {
            Type type = columnInfo.RelatedPropertyInfo.PropertyType;
            double comboBoxWidth = 0;
            double minWidth = 0;

            if (type.IsEnum)
            {
                // Calc the max width by the max enum description within the enum type. 
                comboBoxWidth = GetEnumerationMaxWidth(type, columnInfo, fontFallback) + 40;
                // Only enums get a maximum. For other types minWidth stays 0, so
                // SetColumnWidthLimits changes nothing.
                minWidth = comboBoxWidth;
            }
            else if (columnInfo.InitialLength > 0)
            {
                // Measured with '0' characters, not 'W', so this width is narrower than a text
                // column with the same length.
                comboBoxWidth = GetTextRenderWidth(new string('0', columnInfo.InitialLength), columnInfo, fontFallback);
            }

            if (comboBoxWidth > 0)
            {
                column.Width = new DataGridLength(comboBoxWidth, DataGridLengthUnitType.Auto, comboBoxWidth, comboBoxWidth);
            }
            // The minimum is the smaller of the ten-digit width and the enum width, so it never
            // exceeds the maximum.
            double minimalComboAndTextWidth = Math.Min(GetMinimalStringRenderWidth(columnInfo, fontFallback), minWidth);
            SetColumnWidthLimits(column, minWidth, minimalComboAndTextWidth);
        }

        /// <summary>
        /// Returns a value indicating whether the width limit of the given column should be applied.
        /// </summary>
        /// <param name="columnInfo">The source column info.</param>
        /// <returns>True if the width limit should be applied; otherwise, false.</returns>
        protected virtual bool ShouldApplyColumnWidthLimit(ColumnInfo columnInfo)
        {
            // The default applies width limits to editable text columns.
            return true;
        }

        private double GetEnumerationMaxWidth(Type propertyType, ColumnInfo columnInfo, Control fontFallback)
        {
            // Max throws if the enum yields no choice options.
            return ChoiceFactory.GetChoiceOptions(propertyType, null, false)
                .Max(option => GetTextRenderWidth(option.Description, columnInfo, fontFallback));
        }

        private static double GetMinimalStringRenderWidth(ColumnInfo columnInfo, Control fontFallback)
        {
            return GetTextRenderWidth(MinimalStringForRenderMeasurement, columnInfo, fontFallback);
        }

        private static IFontInfo GetFontInfo(ColumnInfo columnInfo, Control fontFallback)
        {
            // The font always comes from the fallback control. columnInfo does not affect it.
            return new ControlFontInfoAdapter(fontFallback);
        }

        /// <summary>
        /// Measures the rendered width, in pixels, of the provided message with a font that best matches the provided column.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="columnInfo"></param>
        /// <param name="fontFallback"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public static double GetTextRenderWidth(string text, ColumnInfo columnInfo, Control fontFallback)
        {
            // The width is in pixels for the font of the given control.
            return UIUtils.GetTextRenderWidth(text, GetFontInfo(columnInfo, fontFallback), fontFallback);
        }

        /// <summary>
        /// This method returns true if the column builder should ask for column factory in the case that an attribute is
        /// defined for this.
        /// </summary>
        /// <returns></returns>
        protected virtual bool GetShouldApplyColumnFactory()
        {
            // The default lets an attribute's column factory replace the built-in column types.
            return true;
        }

        /// <summary>
        /// This method returns true if the column should be visible when using simple area properties attributes without 
        /// calling ColumnPropertiesAttribute.ApplyTo extension method.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <returns></returns>
        protected virtual bool GetIsVisible(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // Properties without the attribute are hidden by default.
            if (attr == null)
                return false;

            return attr.IsVisible;
        }

        /// <summary>
        /// If the column should be set as hidden using cell visibility property i.e. visibility of column depend on this property. When the cell visibility is changed cells visibility is changed accordingly.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual string GetCellVisibilityProperty(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // Hidden or unannotated columns get an empty name, which AddColumns treats as no
            // binding.
            if (attr == null || !attr.IsVisible)
                return "";

            return attr.CellVisibilityProperty;
        }

        /// <summary>
        /// This method is relevant only when the simple area properties attributes are used. When the ColumnPropertiesAttribute 
        /// extension method ApplyTo is used the translation must be setup in the Localization class in the CreateTranslator method.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <returns></returns>
        protected virtual string GetHeaderResourceKey(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // Called only when an attribute exists. A null key makes CreateColumnInfo use the
            // default key for the property name.
            return attr.HeaderResourceKey;
        }

        /// <summary>
        /// This method returns any value converter defined by the value converter type property.
        /// When the ColumnPropertiesAttribute extension method ApplyTo is used the value converter is specifically 
        /// set for each column. 
        /// </summary>
        /// <param name="propInfo"></param>
        /// <returns></returns>
        protected virtual IValueConverter GetValueConverter(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            IValueConverter converter = null;
            // Activator needs a public parameterless constructor, and each column gets its own
            // converter instance.
            if (attr.ValueConverterType != null)
                converter = (IValueConverter)Activator.CreateInstance(attr.ValueConverterType);
            return converter;
        }

        /// <summary>
        /// This method returns a control type for the column. 
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual ControlTypes GetControlType(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.ControlType;
        }

        /// <summary>
        /// This method returns the display index. This is where the column is displayed in the data grid.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual int GetDisplayIndex(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.DisplayIndex;
        }

        /// <summary>
        /// If the column is combobox and the items source is set by the attribute this method get items source binding path.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual string GetItemsSourceBindingPath(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.ItemsSourceBindingPath;
        }

        /// <summary>
        /// This method returns zoom info type. This zoom types to be used to show different zoom windows.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual ZoomType GetZoomInfo(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.zoomType;
        }

        /// <summary>
        /// If the combobox items source is a values of an enumeration type, this property return values from the enumeration type that are to be used
        /// in the combobox.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual Array GetEnumSubsetValues(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // Null means every value of the enum is offered.
            return null;
        }

        /// <summary>
        /// If the column is template column the name of the template should be here. This is used only when the extension method ApplyTo of 
        /// ColumnPropertiesAttribute is used.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns> template resource name provider </returns>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected virtual ITemplateResourceNameProvider GetTemplateResourceNameProvider(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            ITemplateResourceNameProvider provider = null;
            // Activator needs a public parameterless constructor. Null means the attribute names
            // no provider.
            if (attr.TemplateResourceProviderType != null)
                provider = (ITemplateResourceNameProvider)Activator.CreateInstance(attr.TemplateResourceProviderType);
            return provider;
        }

        /// <summary>
        /// This method returns max length.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual int GetMaxLength(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // A value of zero or less means no maximum, and width then falls back to enum or
            // infinite limits.
            return attr.MaxLength;
        }

        /// <summary>
        /// This method returns min value.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual int GetMinValue(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.MinValue;
        }

        /// <summary>
        /// This method returns negative values allowance.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual bool GetAllowNegetiveValues(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.AllowNegetiveValue;
        }

        /// <summary>
        /// This method returns initial length. This is for cases there is attribute.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual int GetInitialLength(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.InitialLength;
        }

        /// <summary>
        /// This method returns if force left to right value.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual bool GetForceLTR(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            return attr.ForceLTR;
        }

        /// <summary>
        /// If the column is to use a specific factory class that is found as attribute in the property of the ViewModel we
        /// create an instance of that class here.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected virtual IColumnFactory GetColumnFactory(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            IColumnFactory factory = null;
            // Null means the built-in column types are used.
            if (attr.ColumnFactoryType != null)
                factory = (IColumnFactory)Activator.CreateInstance(attr.ColumnFactoryType);
            return factory;
        }
        
        /// <summary>
        /// This method returns the layout weight of the column. 
        /// </summary>
        /// <param name="propInfo">Property info.</param>
        /// <param name="attr">The attribute with layout weight definition.</param>
        /// <returns></returns>
        protected virtual double GetLayoutWeight(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
        {
            // The 1.0 fallback applies only when an override passes a null attribute, because
            // CreateColumnInfo calls this only with an attribute.
            if (attr != null)
                return attr.LayoutWeight;
            else
                return 1.0;
        }

        /// <summary>
        /// Creates ColumnInfo from PropertyInfo
        /// </summary>
        /// <param name="propInfo"></param>
        /// <returns></returns>
        private ColumnInfo CreateColumnInfo(PropertyInfo propInfo)
        {
            // Inherited attributes are included. If several apply, only the first is used.
            var attr = (ColumnPropertiesAttribute[])Attribute.GetCustomAttributes(propInfo, typeof(ColumnPropertiesAttribute), true);
            ColumnInfo column = new ColumnInfo();
            column.RelatedPropertyInfo = propInfo;
            column.Name = propInfo.Name;
            string headerResourceKey = null;
            // -1 marks a property without the attribute. Such columns stay hidden unless
            // GetIsVisible is overridden.
            column.DisplayIndex = -1;
            if ((attr != null) && (attr.Length > 0))
            {
                ColumnPropertiesAttribute attribute = attr[0];
                column.IsVisible = GetIsVisible(propInfo, attribute);

                headerResourceKey = GetHeaderResourceKey(propInfo, attribute);
                column.CellVisibilityProperty = GetCellVisibilityProperty(propInfo, attribute);
                column.ValueConverter = GetValueConverter(propInfo, attribute);
                column.ControlType = GetControlType(propInfo, attribute);
                column.DisplayIndex = GetDisplayIndex(propInfo, attribute);

                if (column.ControlType == ControlTypes.ComboBox)
                {
                    // The attribute's own path is tested, so the GetItemsSourceBindingPath
                    // override is consulted only when that path is non-null.
                    if (attribute.ItemsSourceBindingPath != null)
                    {
                        column.ItemsSourceBindingPath = GetItemsSourceBindingPath(propInfo, attribute);
                    }
                    else
                    {
                        Type pType = propInfo.PropertyType;
                        // Only enum properties get a generated items source. Other types without a
                        // binding path get none.
                        if (pType.IsEnum)
                        {
                            column.ItemsSource = ChoiceFactory.GetChoiceOptions(pType, GetEnumSubsetValues(propInfo, attribute), false);
                        }
                    }
                }

                column.ControlZoomInfo = GetZoomInfo(propInfo, attribute);
                column.TemplateResourceNameProvider = GetTemplateResourceNameProvider(propInfo, attribute);
                column.Factory = GetColumnFactory(propInfo, attribute);
                column.MaxLength = GetMaxLength(propInfo, attribute);
                column.LayoutWeight = GetLayoutWeight(propInfo, attribute);
                column.InitialLength = GetInitialLength(propInfo, attribute);
                column.ForceLTR = GetForceLTR(propInfo, attribute);
                column.MinValue = GetMinValue(propInfo, attribute);
                column.AllowNegetiveValues = GetAllowNegetiveValues(propInfo, attribute);
            }
            else
                column.IsVisible = GetIsVisible(propInfo, null);

            // Without an attribute key, the header comes from the default key for the property
            // name.
            if (headerResourceKey == null)
                headerResourceKey = Localization.GetDefaultResourceKey(column.Name);

            column.Header = Localization.GetStringByKey(headerResourceKey);
            // The property name is the last-resort header when no localized string is found.
            if (column.Header == null)
                column.Header = column.Name; // default
            return column;
        }

        /// <summary>
        /// Returns a list of the (already created) columns; to be used by derived classes.
        /// </summary>
        public virtual IList<ColumnInfo> ColumnsList
        {
            // Each read builds a new list from the dictionary, so callers cannot add or remove
            // columns through it, and its order is not the display order.
            get { return columns.Values.ToList(); }
        }

    }
}
