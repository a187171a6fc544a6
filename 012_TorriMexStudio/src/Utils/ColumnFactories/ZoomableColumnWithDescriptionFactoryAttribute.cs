using System;

namespace TorriMex.Studio.Utils.ColumnFactories
{
    /// <summary>
    /// Use this attribute to override the default configurations 
    /// of a ZoomableTextBoxWithDescriptionColumn defined by the 
    /// ZoomableColumnWithDescriptionFactory
    /// </summary>
    public class ZoomableColumnWithDescriptionFactoryAttribute : Attribute
    {
        /// <summary>
        /// Descriptions are shown by default and capped at 30 characters unless the attribute sets
        /// otherwise.
        /// </summary>
        public ZoomableColumnWithDescriptionFactoryAttribute()
        {
            this.ShowDescription = DefaultShowDescription;
            this.MaxDescriptionLength = 30;
        }

        /// <summary>
        /// Added to the column's text length to size its maximum width when the description is
        /// shown.
        /// </summary>
        public int MaxDescriptionLength { get; set;}

        public bool ShowDescription { get; set; }

        public const bool DefaultShowDescription = true;

        /// <summary>
        ///		the type of the converter to use to bind the description, not implicitly defined by the control.
        /// </summary>
        public Type DescriptionConverterType { get; set; }
    }
}
