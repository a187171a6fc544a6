using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid.Converters;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// This control will implement the headerrow rendering. 
    /// It is in a control just so it can have default style properties.
    /// </summary>
    public class FolderControl : ItemsControl
    {
        /// <summary>
        /// Shared converter used whenever ImageConverter is still null when the template is
        /// applied.
        /// </summary>
        private static readonly IValueConverter defaultImageConverter;
        private Image img;

        static FolderControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FolderControl), new FrameworkPropertyMetadata(typeof(FolderControl)));
            defaultImageConverter = new DemoBooleanToFolderImageConverter();
        }

        /// <summary>
        /// Finish initialization of the object.
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.img = this.GetTemplateChild("img") as Image;
            // Keeps a converter the caller set before the template existed; otherwise falls back
            // to the default one.
            IValueConverter tempConverter = ImageConverter ?? defaultImageConverter;
            // A dependency property only raises its changed callback when the value differs, so
            // the value is cleared and restored to run ImageConverterChanged against the new
            // template's image.
            ImageConverter = null;    //need to set to null and back to invoke ImageConverterChanged
            ImageConverter = tempConverter;
        }

        /// <summary>
        /// Helper method to process ImageConverter changes.
        /// </summary>
        private static void ImageConverterChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
			FolderControl ctrl = o as FolderControl;
            // Before the template is applied there is no image to bind, so changes are ignored
            // until OnApplyTemplate replays them.
            if (ctrl.img == null)
                return;
        
            BindingExpression bindingExpression = System.Windows.Data.BindingOperations.GetBindingExpression(ctrl.img, Image.SourceProperty);
            if (bindingExpression != null)
            {
                // Rebinding with the same converter would only rebuild an identical binding, so it
                // is skipped.
                if (bindingExpression.ParentBinding.Converter == e.NewValue)
                    return;
                System.Windows.Data.BindingOperations.ClearBinding(ctrl.img, Image.SourceProperty);
            }
            // A null converter leaves the image with no source binding at all.
            if (e.NewValue == null)
                return;

            // The image source follows the IsExpanded state of the element named HeaderRowExpander
            // in the template, passed through the converter.
            Binding imageSourceBinding = new Binding
            {
                ElementName = "HeaderRowExpander",
                Path = new PropertyPath("IsExpanded"),
                Converter = (System.Windows.Data.IValueConverter)e.NewValue
            };

            System.Windows.Data.BindingOperations.SetBinding(ctrl.img, Image.SourceProperty, imageSourceBinding);
        }

        /// <summary>
        /// ImageConverter is a custom IValueConverter the user can implement to control how a custom group header expands / collapses.
        /// </summary>
        public IValueConverter ImageConverter
        {
            get { return (IValueConverter)GetValue(ImageConverterProperty); }
            set { SetValue(ImageConverterProperty, value); }
        }

        /// <summary>
        /// Define an IValueConverter dependency property called ImageConverter.
        /// </summary>
        public static readonly DependencyProperty ImageConverterProperty =
            DependencyProperty.Register("ImageConverter",
                                        typeof(IValueConverter),
                                        typeof(FolderControl),
                                        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ImageConverterChanged)));
    }
}
