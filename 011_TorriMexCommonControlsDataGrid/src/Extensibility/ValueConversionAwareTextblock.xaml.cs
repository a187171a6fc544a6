/*
 * Displays a value in converted text form without writing back: a change to Value or Transformer
 * runs Converter over the pair to set Result and, when IsDescriptionVisible is on, Description.
 * Result has no change callback, so nothing flows from it to Value and no re-entry guard is
 * needed. The remaining properties hold zoom button settings, an editing flag and an option to
 * hide the drop-down arrow, and their effect is left to the markup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Interaction logic for ValueConversionAwareTextblock.xaml
    /// </summary>
    public partial class ValueConversionAwareTextblock : UserControl, IProvideEditablePropertyInfo
    {
        public ValueConversionAwareTextblock()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Value and Transformer share SourceObjectsChanged, so changing either re-runs the
        /// conversion against the current value of the other.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(null, new PropertyChangedCallback(SourceObjectsChanged)));

        public static readonly DependencyProperty TransformerProperty =
            DependencyProperty.Register("Transformer", typeof(object), typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(null, new PropertyChangedCallback(SourceObjectsChanged)));

        /// <summary>
        /// Plain output: a Result set directly is kept until the next successful conversion
        /// overwrites it.
        /// </summary>
        public static readonly DependencyProperty ResultProperty =
            DependencyProperty.Register("Result", typeof(string), typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool),
            typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string),
            typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility),
            typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsEditingProperty =
            DependencyProperty.Register("IsEditing", typeof(bool),
            typeof(ValueConversionAwareTextblock),
            new UIPropertyMetadata(false,
            new PropertyChangedCallback(IsEditingChanged)));


        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        private static void IsEditingChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
        }

        public System.Windows.Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Reuses the identifier Zoomable registers, so this control shares its name, type and
        /// default metadata rather than declaring its own.
        /// </summary>
        public static readonly DependencyProperty ZoomButtonContentProperty =
           TorriMex.Common.Controls.Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ValueConversionAwareTextblock));

        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        public static readonly DependencyProperty ZoomTypeProperty =
          DependencyProperty.Register("ZoomType", typeof(object),
          typeof(ValueConversionAwareTextblock), new PropertyMetadata(null));

        public object ZoomType
        {
            get { return GetValue(ZoomTypeProperty); }
            set { SetValue(ZoomTypeProperty, value); }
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

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public object Transformer
        {
            get { return GetValue(TransformerProperty); }
            set { SetValue(TransformerProperty, value); }
        }

        /// <summary>
        /// A plain CLR property, not a dependency property: it cannot be bound, and assigning it
        /// triggers no conversion.
        /// </summary>
        public IValueConvertionDescriptor Converter { get; set; }

        /// <summary>
        /// Write-only: false hides the Arrow element from the markup, while true does nothing, so
        /// once hidden the arrow is not shown again through this property. Hidden keeps the arrow's
        /// layout space, and Arrow exists only after InitializeComponent has run.
        /// </summary>
        public bool IsComboBox
        {
            set
            {
                if (!value)
                {
                    Arrow.Visibility = Visibility.Hidden;
                }
            }
        }

        public string Result
        {
            get { return (string)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        private static void SourceObjectsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueConversionAwareTextblock uc = d as ValueConversionAwareTextblock;

            if (uc == null)
            {
                throw new ArgumentException("Must be a ValueConversionAwareTextblock", "d");
            }

            // With any of the three missing, Result and Description keep their previous values;
            // for example, setting Value to null leaves the last converted text on screen.
            if (uc.Converter == null ||
                uc.Transformer == null ||
                uc.Value == null)
            {
                return;
            }

            uc.Result = uc.Converter.Convert(uc.Transformer, uc.Value);
            // Description is only refreshed here; turning IsDescriptionVisible on later does not
            // fill it in until Value or Transformer changes.
            if (uc.IsDescriptionVisible)
            {
                uc.Description = uc.Converter.Describe(uc.Transformer, uc.Value);
            }
        }

        #region IProvideEditablePropertyInfo Members

        /// <summary>
        /// Returns the same identifier registered above, so callers can reach Value through
        /// IProvideEditablePropertyInfo without knowing this type.
        /// </summary>
        public DependencyProperty GetEditableProperty()
        {
            //the C.B.E. control value property is named "Value"
            return ValueProperty;
        }

        #endregion
    }
}
