/*
 * Shows a value through a combo box in text form and writes edits back: when Value or Transformer
 * changes, Converter turns the pair into the Result string and, if IsDescriptionVisible is set, a
 * Description; when Result changes, Converter maps it back into Value. The isUpdatingValue flag
 * stops each callback from re-entering the other during its own write. A selection made in the
 * combo box sets a second flag, so the next back-conversion also pushes Value to its binding
 * source at once. Assigning Converter starts no conversion, so it must be set before the inputs
 * change.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Interaction logic for ValueConversionAwareComboBox.xaml
    /// </summary>
    public partial class ValueConversionAwareComboBox : UserControl, IProvideEditablePropertyInfo
    {
        /// <summary>
        /// Set by the selection handler when an item is picked and cleared by ResultChanged after
        /// it pushes Value to its source; if ResultChanged returns early at a guard, the flag stays
        /// set until a later Result change gets through.
        /// </summary>
        bool itemSelectedFromCombo = false;

        public ValueConversionAwareComboBox()
        {
            InitializeComponent();
        }

        static ValueConversionAwareComboBox()
        {
            // Static field initializers run before this body, so ValueProperty is already
            // registered when it is handed to UIUtils here, once per type rather than per
            // instance.
            UIUtils.AddEditableProperty(ValueProperty);
        }

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }

        /// <summary>
        /// Transformer and Value share SourceObjectsChanged, so changing either one re-runs the
        /// forward conversion with the current value of the other.
        /// </summary>
        public static readonly DependencyProperty TransformerProperty =
            DependencyProperty.Register("Transformer", typeof(object), typeof(ValueConversionAwareComboBox),
            new UIPropertyMetadata(null, new PropertyChangedCallback(SourceObjectsChanged)));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(ValueConversionAwareComboBox),
            new UIPropertyMetadata(null, new PropertyChangedCallback(SourceObjectsChanged)));

        /// <summary>
        /// Its callback is the reverse path, which converts a new Result string back into Value;
        /// the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty ResultProperty =
            DependencyProperty.Register("Result", typeof(string), typeof(ValueConversionAwareComboBox),
            new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(ResultChanged)));

        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool),
            typeof(ValueConversionAwareComboBox),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string),
            typeof(ValueConversionAwareComboBox),
            new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ZoomButtonVisibilityProperty =
            DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility),
            typeof(ValueConversionAwareComboBox),
            new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ZoomButtonContentProperty =
            Zoomable.ZoomButtonContentProperty.AddOwner(typeof(ValueConversionAwareComboBox));

        public static readonly DependencyProperty ZoomTypeProperty =
            DependencyProperty.Register("ZoomType", typeof(object),
            typeof(ValueConversionAwareComboBox), new PropertyMetadata(null));

        /// <summary>
        /// AddOwner reuses the framework's existing identifier, keeping the property name and type,
        /// but gives this control its own empty-string default.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty =
            System.Windows.Controls.ItemsControl.DisplayMemberPathProperty.AddOwner(
            typeof(ValueConversionAwareComboBox),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty SelectedValuePathProperty =
            System.Windows.Controls.Primitives.Selector.SelectedValuePathProperty.AddOwner(
            typeof(ValueConversionAwareComboBox),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ItemsSourceProperty =
             System.Windows.Controls.ItemsControl.ItemsSourceProperty.AddOwner(
             typeof(ValueConversionAwareComboBox),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Binds two-way by default, so a plain binding on SelectedValue writes changes back to its
        /// source without Mode being stated.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(ValueConversionAwareComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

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
        /// True while one callback is writing Value, Result or Description, so the callback fired
        /// by that write returns at once instead of converting again.
        /// </summary>
        bool isUpdatingValue;

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void SourceObjectsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueConversionAwareComboBox uc = d as ValueConversionAwareComboBox;

            if (uc == null)
            {
                throw new ArgumentException("Must be a ValueConversionAwareComboBox", "d");
            }

            if (uc.isUpdatingValue)
            {
                return;
            }

            // Conversion needs all three; with any missing, Result and Description keep their old
            // values. For example, if Converter is assigned after Value and Transformer were
            // bound, Result stays empty until one of them changes again.
            if (uc.Converter == null ||
                uc.Transformer == null ||
                uc.Value == null)
            {
                return;
            }

            uc.isUpdatingValue = true;
            uc.Result = uc.Converter.Convert(uc.Transformer, uc.Value);

            // Description is only computed at conversion time; switching IsDescriptionVisible on
            // later has no callback, so it stays stale until Value or Transformer changes.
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
            ValueConversionAwareComboBox uc = d as ValueConversionAwareComboBox;

            if (uc == null)
            {
                throw new ArgumentException("Must be a ValueConversionAwareComboBox", "d");
            }

            if (uc.isUpdatingValue)
            {
                return;
            }

            // Value must already be non-null, so text entered while Value is null is not converted
            // back.
            if (uc.Converter == null || uc.Transformer == null || uc.Value == null)
            {
                return;
            }

            // Converted before the flag is set, so a converter that throws leaves it clear.
            object value = uc.Converter.ConvertBack(uc.Transformer, uc.Result);
            uc.isUpdatingValue = true;
            // This write fires SourceObjectsChanged, which returns at once because the flag is
            // set, so Result keeps the text just entered rather than being reformatted from the
            // new Value.
            uc.Value = value;

            if (uc.itemSelectedFromCombo)
            {
                // Pushes Value to its binding source right away for combo selections instead of
                // waiting for the binding's own update trigger; GetBindingExpression returns null
                // when Value has no binding, so Value needs a binding before a selection is made.
                uc.GetBindingExpression(uc.GetEditableProperty()).UpdateSource();
                uc.itemSelectedFromCombo = false;
            }
            uc.isUpdatingValue = false;
        }

        #region IProvideEditablePropertyInfo Members

        public DependencyProperty GetEditableProperty()
        {
            //the C.B.E. control value property is named " Value"
            return ValueProperty;
        }

        #endregion

        private void cboResult_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selections that add an item count; clearing the selection, which only removes
            // items, leaves the flag as it was.
            if (e.AddedItems.Count > 0)
            {
                itemSelectedFromCombo = true;
            }
        }
    }
}
