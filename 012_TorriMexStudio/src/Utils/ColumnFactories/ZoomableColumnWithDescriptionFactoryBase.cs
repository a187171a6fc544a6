using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid.Extensibility;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Extensibility;

namespace TorriMex.Studio.Utils.ColumnFactories
{
    /// <summary>
    /// 	ZoomableTextBoxWithDescriptionControl column initially created using a add-in
    /// </summary>
    abstract internal class ZoomableColumnWithDescriptionFactoryBase : IColumnFactory
    {
        /// <summary>
        ///     Computes the binding string for the column's Description property
        /// </summary>
        public abstract string GetDescriptionPropertyName();

        /// <summary>
        /// Gets the <see cref="CustomZoomTypes"/> for this column
        /// </summary>
        public abstract object GetZoomType();

        /// <summary>
        ///  layoutWeight specified by the <see cref="ColumnPropertiesAttribute"/>
        /// </summary>
        private double layoutWeight;

        /// <summary>
        /// maxTextLength specified by the <see cref="ColumnPropertiesAttribute"/>
        /// </summary>
        private int maxTextLength;

        /// <summary>
        /// The property info of the property creating the datagrid column
        /// </summary>
        protected PropertyInfo CurrentPropertyInfo { get; private set; }

        /// <summary>
        /// Gets or sets the property path that precedes the current binding
        /// path leading to the actual property.
        /// For example - the discount property should be accessed via the 
        /// CurrentCustomer.Discount binding path.
        /// In this case PropertyPathPrefix = "CurrentCustomer".
        /// </summary>
        public string PropertyPathPrefix { get; set; }

        /// <summary>
        /// Subclasses can override this method to control further initialization of the new column
        /// </summary>
        public virtual DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            // Fields keep their previous values when the property has no
            // ColumnPropertiesAttribute, so one factory instance can carry a weight and length
            // over from an earlier property.
            ReadFactoryParams(propertyInfo);

            CurrentPropertyInfo = propertyInfo;
            var descriptionColumn = new ZoomableTextWithDescriptionColumn();
            var propertyPath = "Data." ;
            // A prefix with or without a trailing dot gives the same path, e.g. "CurrentCustomer"
            // and "CurrentCustomer." both give "Data.CurrentCustomer.Discount".
            if(PropertyPathPrefix != null)
            {
                propertyPath += PropertyPathPrefix;
                if(!propertyPath.EndsWith("."))
                {
                    propertyPath += ".";
                }
            }
            propertyPath += propertyInfo.Name;
            var bindingPath = propertyPath;

            bindingPath =
                ProjectManager.ElementReferenceTranslator.ComputeDisplayIdProperty(
                    propertyInfo.PropertyType,
                    bindingPath);

            // Two-way, and the source is written only when the editor loses focus, not on every
            // keystroke.
            descriptionColumn.Binding = new Binding(bindingPath) { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, Mode = BindingMode.TwoWay };

            var colMaxCharacterLength = this.maxTextLength;

            descriptionColumn.IsDescriptionVisible = GetIsDescriptionVisible(propertyInfo);
            if (descriptionColumn.IsDescriptionVisible)
            {
                var propertyName = GetDescriptionPropertyName();
                // Built from the untranslated property path, so the description follows the
                // property and not its display id.
                var descriptionBinding = new Binding(propertyPath + "." + propertyName);
                descriptionBinding.Converter = GetDescriptionConverter(propertyInfo);
                BindingOperations.SetBinding(descriptionColumn,
                    ZoomableTextWithDescriptionColumn.DescriptionProperty,
                    descriptionBinding);
                // Without an attribute this adds 1000 characters, which leaves the maximum width
                // effectively open; with the default attribute it adds 30.
                colMaxCharacterLength += GetMaxDescriptionLength(propertyInfo);
            }

            BindingOperations.SetBinding(descriptionColumn,
                ZoomableTextWithDescriptionColumn.ZoomButtonVisibilityProperty,
                UIUtils.GetZoomButtonVisibilityBinding());

            descriptionColumn.ZoomType = GetZoomType();
            // Zero or a negative weight leaves the column without a proportional layout rule.
            if (this.layoutWeight > 0)
            {
                ProportionalColumnDistribution.SetColumnLayoutRule(descriptionColumn, new ProportionalColumnLayoutRule(this.layoutWeight));
            }
            var colFontInfo = new ControlFontInfoAdapter(columnOwner);
            // 'W' is the widest character that still has the magic iObj font.
            descriptionColumn.MaxWidth = this.GetMinWidth(Math.Max(3,colMaxCharacterLength), 'W', colFontInfo); //make sure we use at least 3 chars min width.
            // Minimum width is always the empty control plus three 'W' characters, independent of
            // the property.
            descriptionColumn.MinWidth = this.GetMinWidth(3, 'W', colFontInfo);
            return descriptionColumn;
        }

        /// <summary>
        /// Determines whether the description of a ZoomableTextBoxWithDescriptionControl
        /// should be visible.
        /// Initial value is the default behavior.
        /// Subclasses should read whatever logic to determine the actual
        /// visibility
        /// </summary>
        protected virtual bool GetIsDescriptionVisible(PropertyInfo propertyInfo)
        {
            var attribute = propertyInfo.GetCustomAttribute<ZoomableColumnWithDescriptionFactoryAttribute>(false);
            return attribute == null || attribute.ShowDescription;
        }

        protected virtual int GetMaxDescriptionLength(PropertyInfo propertyInfo)
        {
            var attribute = propertyInfo.GetCustomAttribute<ZoomableColumnWithDescriptionFactoryAttribute>(false);

            // No attribute means a 1000-character allowance rather than the attribute's default of
            // 30.
            return attribute == null ? 1000 : attribute.MaxDescriptionLength;
        }

        protected virtual IValueConverter GetDescriptionConverter(PropertyInfo propertyInfo)
        {
            var attribute = propertyInfo.GetCustomAttribute<ZoomableColumnWithDescriptionFactoryAttribute>(false);

            // The converter type must have a parameterless constructor and implement
            // IValueConverter, or creation or the cast throws.
            return attribute == null || attribute.DescriptionConverterType == null
                ? null
                : (IValueConverter)Activator.CreateInstance(attribute.DescriptionConverterType);
        }

        /// <summary>
        /// Read factory parameters from the meta attribute ColumnPropertiesAttribute
        /// </summary>
        /// <param name="propertyInfo">Property info</param>
        protected void ReadFactoryParams(PropertyInfo propertyInfo)
        {
            var columnAttributes = propertyInfo.GetCustomAttribute<ColumnPropertiesAttribute>(false);
            if (columnAttributes != null)
            {
                this.layoutWeight = columnAttributes.LayoutWeight;
                this.maxTextLength = columnAttributes.MaxLength;
            }
        }

        /// <summary>
        /// Measures the width that a text box containing the specified number of
        /// characters with the specified width reference occupies.
        /// </summary>
        /// <param name="minVisibleCharacter">the width we use to measure (e.g. 3)</param>
        /// <param name="widthReferenceChar">The character to take the size from.</param>
        /// <param name="fontInfo">The font used to measure the text.</param>
        /// <returns>
        /// The measured width.
        /// </returns>
        private double GetMinWidth(int minVisibleCharacter, char widthReferenceChar, ControlFontInfoAdapter fontInfo)
        {
            // Measures an empty control with the description hidden to get its fixed chrome width,
            // then adds the rendered width of the reference text.
            var colCtrl = new ZoomableTextBoxWithDescriptionControl();
            colCtrl.Value = "";
            colCtrl.IsDescriptionVisible = false;
            colCtrl.Measure(new Size(double.MaxValue, double.MaxValue));
            return colCtrl.DesiredSize.Width + UIUtils.GetTextRenderWidth(new string(widthReferenceChar, minVisibleCharacter), fontInfo, colCtrl);
        }
    }
}
