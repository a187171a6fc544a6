/*
 * Code-behind for a user control that shows a string Value with an optional description and a zoom
 * button. Its dependency properties are what the XAML part and callers bind to. Through
 * IProvideEditablePropertyInfo it reports Value as the property holding the edited content. Unlike
 * the TextBox variant, its constructor does not register Value with UIUtils.
 */
using TorriMex.Common.Utils;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Interaction logic for ZoomableTextBlockWithDescriptionControl.xaml
    /// </summary>
    public partial class ZoomableTextBlockWithDescriptionControl : UserControl, IProvideEditablePropertyInfo
    {
        /// <summary>
        /// Value and Description start as empty strings, so an unbound control shows no text rather
        /// than null.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(ZoomableTextBlockWithDescriptionControl), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// The description is hidden until this is set to true.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty = DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(ZoomableTextBlockWithDescriptionControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ZoomableTextBlockWithDescriptionControl), new UIPropertyMetadata(string.Empty));

        public ZoomableTextBlockWithDescriptionControl()
        {
            InitializeComponent();
        }

        #region ZoomButton Dependency Propertys
        /// <summary>
        /// The zoom button is visible by default.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonVisibilityProperty = DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(ZoomableTextBlockWithDescriptionControl), new UIPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Reuses Zoomable's registered property through AddOwner instead of registering a new one,
        /// so the same identifier serves both types.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty = Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ZoomableTextBlockWithDescriptionControl));
        /// <summary>
        /// ZoomType is untyped and defaults to null.
        /// </summary>
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.Register("ZoomType", typeof(object), typeof(ZoomableTextBlockWithDescriptionControl), new PropertyMetadata(null));

        /// <summary>
        /// Visibility property for the ZoomButton (if exists)
        /// </summary>
        public Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Content property for the ZoomButton (if exists)
        /// </summary>
        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        /// <summary>
        /// Type of Zoom.
        /// </summary>
        public object ZoomType
        {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
        }

        /// <summary>
        /// A plain CLR property rather than a dependency property, so it can be set as a literal
        /// but cannot be bound or styled.
        /// </summary>
        public string ZoomTargetElementName
        {
            get;
            set;
        }

        #endregion

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }


        public bool IsDescriptionVisible
        {
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Lets a caller ask which property carries the edited value; both zoomable controls answer
        /// with Value.
        /// </summary>
        public DependencyProperty GetEditableProperty()
        {
            return ValueProperty;
        }
    }
}
