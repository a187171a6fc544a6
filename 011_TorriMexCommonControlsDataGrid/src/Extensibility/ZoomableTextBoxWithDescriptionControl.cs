/*
 * Code-behind for the editable counterpart of the text-block control, with the same Value,
 * Description and zoom button properties. It reports Value through IProvideEditablePropertyInfo,
 * and the constructor also passes Value to UIUtils.AddEditableProperty. Two private handlers relay
 * state. Validation_Error copies the control's first validation error onto the inner valueEditor's
 * Text property. Zoomable_Zoom stops an incoming zoom event and raises a new one with this control
 * as its source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Interaction logic for ZoomableTextBoxWithDescriptionControl.xaml
    /// </summary>
    public partial class ZoomableTextBoxWithDescriptionControl : UserControl, IProvideEditablePropertyInfo
    {
        /// <summary>
        /// Description and Value start as empty strings, and the description starts hidden.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ZoomableTextBoxWithDescriptionControl), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsDescriptionVisibleProperty = DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(ZoomableTextBoxWithDescriptionControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(ZoomableTextBoxWithDescriptionControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Reuses Zoomable's registered content property instead of registering a new one.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomableTextBoxWithDescriptionControl));
        
        /// <summary>
        /// Visibility defaults to Visible and ZoomType to null, the same as in the text-block
        /// variant.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonVisibilityProperty = DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomableTextBoxWithDescriptionControl), new UIPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.Register("ZoomType", typeof(object), typeof(ZoomableTextBoxWithDescriptionControl), new PropertyMetadata(null));
       public ZoomableTextBoxWithDescriptionControl()
        {
            InitializeComponent();
            // Runs for every instance created, so the same property is passed again for each new
            // control.
            UIUtils.AddEditableProperty(ValueProperty);
        }

        /// <summary>
        /// Get or set the field’s description
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Checks if the field’s description is visible
        /// </summary>
        public bool IsDescriptionVisible
        {
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }

        /// <summary>
        /// Get or set the field’s value
        /// </summary>
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        #region ZoomButton Dependency Propertys

        /// <summary>
        /// Content property for the ZoomButton (if exists)
        /// </summary>
        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }
        
        /// <summary>
        /// Visibility property for the ZoomButton (if exists)
        /// </summary>
        public Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }
        
        /// <summary>
        /// Type of Zoom.
        /// </summary>
        public object ZoomType
        {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
        }

        #endregion

        public DependencyProperty GetEditableProperty()
        {
            return ValueProperty;
        }

        /// <summary>
        /// The order matters: clearing before checking means a value that has become valid leaves
        /// no old error on the editor, and a current error is applied fresh.
        /// </summary>
        private void Validation_Error(object sender, EventArgs e)
        {
            // first clear the adorner
            UIUtils.ClearValidationError(this.valueEditor, TextBox.TextProperty);

            // now look for errors
            if (Validation.GetHasError(this))
            {
                // Only the first of the control's errors is copied, with its ErrorContent taken as
                // a string.
                string message = (string)Validation.GetErrors(this)[0].ErrorContent;
                UIUtils.SetValidationError(this.valueEditor, TextBox.TextProperty, message);
            }
        }
        /// <summary>
        /// Marks the incoming event handled so it stops here, then raises a new ZoomEvent from this
        /// control. The new event carries the original Param when the event was a
        /// ZoomRoutedEventArgs and null otherwise, so listeners above see this control as the
        /// source.
        /// </summary>
        private void Zoomable_Zoom(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // translate this event into a textblock event
            this.RaiseEvent(new ZoomRoutedEventArgs(Zoomable.ZoomEvent, this, e is ZoomRoutedEventArgs ? (e as ZoomRoutedEventArgs).Param : null));
        }
    }
}
