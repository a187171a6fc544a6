/*
 * Builds a zoomable grid column for a property holding an element reference. The base factory
 * creates the column, then this one adds an int-to-string converter to its binding and sets the
 * zoom value type to int. The zoom type comes from the property's ColumnProperties attribute. For
 * SelectExpression, a quick-expression extender is added to the editor and the description path
 * points at the referenced element's Description. Data-source-column and model zooms use the
 * referenced element's Name instead.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions.QuickExpression;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Utils.ColumnFactories
{
    /// <summary>
    /// Creates a referece zoomable column
    /// 1) Sets expression bindings
    /// 2) Sets element reference binding content (lazy load)
    /// </summary>
    class ElementReferenceZoomableColumnFactory : ZoomableColumnWithDescriptionFactoryBase
    {
        public override System.Windows.Controls.DataGridColumn CreateColumn(System.Windows.Controls.DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            ZoomableTextWithDescriptionColumn column = (ZoomableTextWithDescriptionColumn)base.CreateColumn(columnOwner, propertyInfo);
            ((System.Windows.Data.Binding)column.Binding).Converter = new IntToStringConverter();
            Zoomable.SetZoomValueType(column, typeof(int));
            object zoomType = GetZoomType();
            // The is-check guards the cast, because GetZoomType returns null when the property has
            // no ColumnProperties attribute.
            if( zoomType is ZoomType && ((ZoomType)zoomType) == ZoomType.SelectExpression)
                column.EditingElementExtenders.Add(new QuickExpressionExtender());
            return column;
        }

        public override object GetZoomType()
        {
            // Inherited attributes are included (true), and the first ColumnProperties attribute
            // found supplies the zoom type.
            foreach (object attribute in CurrentPropertyInfo.GetCustomAttributes(true))
            {
                if (attribute is ColumnPropertiesAttribute)
                {
                    return ((ColumnPropertiesAttribute)attribute).zoomType;
                }
            }
            return null;
        }

        public override string GetDescriptionPropertyName()
        {
            string descriptionProperty = "ReferencedElement";
            // The cast needs a zoom type to be present. Zoom types not listed below leave the path
            // as plain "ReferencedElement".
            switch ((ZoomType)GetZoomType())
            {
                case ZoomType.SelectExpression:
                    descriptionProperty += ".Description";
                    break;
                case ZoomType.SelectDataSourceColumns:
                case ZoomType.SelectAllModels:
                    descriptionProperty += ".Name";
                    break;
            }
            return descriptionProperty;
        }

        protected override int GetMaxDescriptionLength(PropertyInfo propertyInfo)
        {
            // The same fixed limit of 2048 applies whatever propertyInfo is passed.
            return 2048;
        }
    }
}
