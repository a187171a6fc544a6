/*
 * Edits a value as text: a change to Value or Transformer runs Converter over the pair into the
 * Result string, plus Description when IsDescriptionVisible is on, and a change to Result runs
 * Converter back into Value. The isUpdatingValue flag breaks the loop between the two callbacks,
 * since each writes the property that triggers the other. Converter is a plain property, so it
 * must be set before the inputs change for any conversion to happen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Interaction logic for ValueConversionAwareTextbox.xaml
    /// </summary>
    public partial class ValueConversionAwareTextbox : UserControl, IProvideEditablePropertyInfo
    {
        public ValueConversionAwareTextbox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shares SourceObjectsChanged with Value, so a change to either re-runs the forward
        /// conversion.
        /// </summary>
        public static readonly DependencyProperty TransformerProperty =
            DependencyProperty.Register("Transformer", typeof(object), typeof(ValueConversionAwareTextbox),
            new UIPropertyMetadata(null, new PropertyChangedCallback(SourceObjectsChanged)));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(ValueConversionAwareTextbox),
            new UIPropertyMetadata(null, new PropertyChangedCallback(SourceObjectsChanged)));

        /// <summary>
        /// Its callback is the back-conversion path, fired by edits to Result and also by the
        /// forward conversion's own write, which it then ignores through the flag.
        /// </summary>
        public static readonly DependencyProperty ResultProperty =
            DependencyProperty.Register("Result", typeof(string), typeof(ValueConversionAwareTextbox),
            new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(ResultChanged)));

        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool),
            typeof(ValueConversionAwareTextbox),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string),
            typeof(ValueConversionAwareTextbox),
            new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility),
            typeof(ValueConversionAwareTextbox),
            new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Reuses Zoomable's identifier, so the property keeps Zoomable's name, type and default.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty =
            Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ValueConversionAwareTextbox));

        public static readonly DependencyProperty ZoomTypeProperty =
            DependencyProperty.Register("ZoomType", typeof(object),
            typeof(ValueConversionAwareTextbox), new PropertyMetadata(null));

        public System.Windows.Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }

        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        public object ZoomType
        {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
        }

        /// <summary>
        /// Set around each callback's own write so the callback that write fires returns without
        /// converting; for example, a new Value sets Result, whose ResultChanged sees the flag and
        /// does not convert the text back.
        /// </summary>
        bool isUpdatingValue;

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void SourceObjectsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueConversionAwareTextbox uc = d as ValueConversionAwareTextbox;

            if (uc == null)
            {
                throw new ArgumentException("Must be a ValueConversionAwareTextBox", "d");
            }

            if (uc.isUpdatingValue)
            {
                return;
            }

            // All three are needed; when any is null, Result and Description keep their earlier
            // values, so Result stays empty while Value is still null.
            if (uc.Converter == null ||
                uc.Transformer == null ||
                uc.Value == null)
            {
                return;
            }

            uc.isUpdatingValue = true;
            uc.Result = uc.Converter.Convert(uc.Transformer, uc.Value);
            // Description is only recomputed here; turning IsDescriptionVisible on later leaves it
            // empty or stale until Value or Transformer changes.
            if (uc.IsDescriptionVisible)
            {
                uc.Description = uc.Converter.Describe(uc.Transformer, uc.Value);
            }
            uc.isUpdatingValue = false;
        }

        public object Transformer
        {
            get { return GetValue(TransformerProperty); }
            set { SetValue(TransformerProperty, value); }

        }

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

        public IValueConvertionDescriptor Converter { get; set; }

        public string Result
        {
            get { return (string)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        private static void ResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueConversionAwareTextbox uc = d as ValueConversionAwareTextbox;

            if (uc == null)
            {
                throw new ArgumentException("Must be a ValueConversionAwareTextBox", "d");
            }

            if (uc.isUpdatingValue)
            {
                return;
            }

            // Text entered while Value is still null is not converted back, since the guard needs
            // an existing Value as well as Converter and Transformer.
            if (uc.Converter == null || uc.Transformer == null || uc.Value == null)
            {
                return;
            }

            // Converted before the flag is set, so a converter that throws leaves it clear.
            object value = uc.Converter.ConvertBack(uc.Transformer, uc.Result);
            uc.isUpdatingValue = true;
            // SourceObjectsChanged fires for this write but returns at the flag, so Result keeps
            // exactly the text entered instead of being reformatted from the new Value.
            uc.Value = value;
            uc.isUpdatingValue = false;
        }

        #region IProvideEditablePropertyInfo Members

        /// <summary>
        /// Returns the same identifier registered above, so callers can reach Value through
        /// IProvideEditablePropertyInfo without knowing this type.
        /// </summary>
        public DependencyProperty GetEditableProperty()
        {
            //the C.B.E. control value property is named " Value"
            return ValueProperty;
        }

        #endregion
    }
}
