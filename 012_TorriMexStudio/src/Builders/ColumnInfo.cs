using System;
using System.Collections;
using System.Reflection;
using System.Windows.Data;

using TorriMex.Common.Controls;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Builders
{
    /// <summary>
    /// Holds the settings read from one property's ColumnPropertiesAttribute, used by
    /// AttributeAwareColumnBuilder to create and size one column.
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// Returns/Sets Property name
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Returns/Sets column visibility
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Returns/Sets header text
        /// </summary>
        public String Header { get; set; }

        /// <summary>
        /// Returns/Sets value converter for column binding
        /// </summary>
        public IValueConverter ValueConverter { get; set; }

        /// <summary>
        /// Returns/Sets column type
        /// </summary>
        public ControlTypes ControlType { get; set; }

        /// <summary>
        /// Returns/Sets column display index
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Returns/Sets Cell Visibility property.
        /// If a cell visibility property name is provided, the cell visibility of the column is bound to it.
        /// </summary>
        public String CellVisibilityProperty { get; set; }

        /// <summary>
        /// Used only when ItemsSourceBindingPath is null.
        /// </summary>
        private IEnumerable itemsSource;
        public IEnumerable ItemsSource
        {
            get
            {
                return itemsSource;
            }
            set
            {
                itemsSource = value;
            }
        }

        /// <summary>
        /// When set, it takes precedence over ItemsSource and is bound relative to the column's
        /// data context.
        /// </summary>
        private string itemsSourceBindingPath;
        public string ItemsSourceBindingPath
        {
            get
            {
                return itemsSourceBindingPath;
            }
            set
            {
                itemsSourceBindingPath = value; 
            }
        }

        /// <summary>
        /// ZoomType.Undefined gives a plain text column. Any other value adds a zoom button and 22
        /// pixels to the text column's maximum width.
        /// </summary>
        public ZoomType ControlZoomInfo { get; set; }

        public ITemplateResourceNameProvider TemplateResourceNameProvider { get; set; }

        /// <summary>
        /// Set the column anotation by the ColumnPropertiesAttribute
        /// </summary>
        public PropertyInfo RelatedPropertyInfo { get; set; }

        /// <summary>
        /// The related column factory, can be null
        /// </summary>
        public IColumnFactory Factory { get; set; }

        /// <summary>
        /// Returns/Sets Number of characters fo the column
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// Returns/Sets min value of the column
        /// </summary>
        public int MinValue { get; set; }

        /// <summary>
        /// Sets allowance to negative values. this is relevant for numeric columns.
        /// </summary>
        public bool AllowNegetiveValues { get; set; }

        /// <summary>
        /// Returns/Sets the columns layout weight used for size distribution between the different columns
        /// </summary>
        public double LayoutWeight { get; set; }

		/// <summary>
		/// Returns/Sets Initial length (# of characters)
		/// </summary>
		public int InitialLength { get; set; }

		/// <summary>
		/// Returns/Sets Force LTR, by default we force left to right for techinal types like: GroupName, CharBufferLength, Groups etc..
		/// but if we need we can force it manulay.
		/// </summary>
		public bool ForceLTR { get; set; }
    }

}
