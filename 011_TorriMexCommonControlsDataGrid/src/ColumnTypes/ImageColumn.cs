/*
 * Shows an image in each cell of a read-only grid column. The image comes either from the column's
 * Binding or, when that has no path, from a fixed Source URI. Display and editing use the same
 * template, and the binding targets Image.Source on the element named "Image_Part". Each time a
 * binding is applied, SetProperties loads the fixed image if one is needed. It then copies onto
 * the Image only those size, stretch, flow and alignment settings that were actually set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class ImageColumn : DataGridTemplateBaseColumn
    {
        const string AppURI = "pack://application:,,,/";
        /// <summary>
        /// Defaults to true, so Source is read as a path relative to the application's pack URI
        /// unless this is switched off.
        /// </summary>
        bool isResource = true;
        /// <summary>
        /// NaN marks the width and height as unset, so SetProperties leaves the template's own size
        /// alone.
        /// </summary>
        double width = double.NaN;
        double height = double.NaN;

        public ImageColumn()
        {
            // The column never enters edit mode, so the editing hooks below only repeat the
            // display setup.
            IsReadOnly = true;
        }

        #region Static Properties
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return System.Windows.Controls.Image.SourceProperty; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return System.Windows.Controls.Image.SourceProperty; }
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        protected internal override string BindingTargetName
        {
            get { return "Image_Part"; }
        }

        protected internal override string BindingTargetNameForEditing
        {
            get { return "Image_Part"; }
        }

        protected internal override string CellTemplateName
        {
            get { return "SimpleImageCellTemplate"; }
        }

        protected internal override string CellEditingTemplateName
        {
            get { return "SimpleImageCellTemplate"; }
        }
        #endregion

        /// <summary>
        /// Display and editing both call SetProperties, so the fixed image and layout settings look
        /// the same in either mode.
        /// </summary>
        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            SetProperties(templateRoot);
        }

        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            SetProperties(templateRoot);
        }

        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            get { return UpdateSourceTrigger.PropertyChanged; }
        }

        #region DP
        public string Source { get; set; }

        public bool IsResource
        {
            get { return isResource; }
            set { isResource = value; }
        }

        [TypeConverter(typeof(LengthConverter))]
        public double ImageWidth
        {
            get { return width; }
            set { width = value; }
        }

        [TypeConverter(typeof(LengthConverter))]
        public double ImageHeight
        {
            get { return height; }
            set { height = value; }
        }

        public Stretch? Stretch { get; set; }

        public System.Windows.Controls.StretchDirection? StretchDirection { get; set; }

        public System.Windows.FlowDirection? FlowDirection { get; set; }

        public HorizontalAlignment? HorizontalAlignment { get; set; }

        public VerticalAlignment? VerticalAlignment { get; set; }
        #endregion

        private void SetProperties(FrameworkElement templateRoot)
        {
            Image image = templateRoot as Image;

            // A missing Binding and a Binding with an empty path are handled the same way: the
            // cell shows the fixed Source image instead of a bound one.
            if (Binding == null || string.IsNullOrEmpty(ValueExtractor.GetBindingPath((Binding)Binding)))
            {
                // Both a null and an empty Source throw here, because a column with no binding and
                // no Source has nothing to show.
                if (string.IsNullOrEmpty(Source))
                {
                    throw new ArgumentNullException("Source");
                }

                TryLoadImage(image);
            }

            // Each setting is copied only when it was given, so a NaN size or a null enum keeps
            // whatever the cell template set.
            if (!double.IsNaN(width)) { image.Width = width; }
            if (!double.IsNaN(height)) { image.Height = height; }
            if (Stretch.HasValue) { image.Stretch = Stretch.Value; }
            if (StretchDirection.HasValue) { image.StretchDirection = StretchDirection.Value; }
            if (FlowDirection.HasValue) { image.FlowDirection = FlowDirection.Value; }
            if (HorizontalAlignment.HasValue) { image.HorizontalAlignment = HorizontalAlignment.Value; }
            if (VerticalAlignment.HasValue) { image.VerticalAlignment = VerticalAlignment.Value; }
        }

        private bool TryLoadImage(Image image)
        {
            string fullPath;
            if (isResource)
            {
                fullPath = AppURI + Source;
            }
            else
            {
                fullPath = Source;
            }

            // Clearing first means a failed load leaves the cell empty instead of showing an
            // earlier image.
            image.Source = null;

            try
            {
                BitmapFrame frame = System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(fullPath));
                image.Source = frame;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
