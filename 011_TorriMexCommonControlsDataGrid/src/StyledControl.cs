/*
 * Hosts one editing or display control chosen by StyleType. A DataTemplate named for that type is
 * looked up in the merged column-template dictionary, and its content becomes Content. Either
 * Binding or Value is then applied to the property that StyleType selects on the inner control.
 * Binding and Value exclude each other, and setting either one, or changing StyleType, rebuilds
 * the content. The inner control is reached through Control, which looks inside the template root
 * by a per-type name, and the typed accessors return it only when StyleType matches.
 * ControlInitialized is raised at most once, on the first Loaded.
 */
using TorriMex.Common.Controls.AutoCompleteBox;
using TorriMex.Common.Controls.Input;
using TorriMex.Common.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace TorriMex.Common.Controls.DataGrid
{
    public class StyledControl : ContentControl
    {
        /// <summary>
        /// Defaults to TextBlock. Each change calls RefreshTemplateContent, which replaces the
        /// inner control and reapplies Binding or Value.
        /// </summary>
        public static readonly DependencyProperty StyleTypeProperty =
            DependencyProperty.Register("StyleType", typeof(StyleType), typeof(StyledControl),
                new FrameworkPropertyMetadata(StyleType.TextBlock, StyleTypeChanged));

        private const string ColumnTemplatesPath = "pack://application:,,,/TorriMex.Common.Controls.DataGrid;component/DataGridColumnTemplates.xaml";
        private Binding binding;        
        private object value;

        public StyledControl()
        {
            // The dictionary is merged before the first refresh so that TryFindResource can find
            // the default TextBlock template. Content therefore already holds a control when
            // construction ends.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(ColumnTemplatesPath) });
            RefreshTemplateContent();
            Loaded += StyledControl_Loaded;
        }

        /// <summary>
        /// The handler removes itself, so ControlInitialized is raised at most once per instance.
        /// It is not raised at all if no inner control exists at first load.
        /// </summary>
        private void StyledControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Control != null)
            {
                InvokeControlInitialized();
            }
            Loaded -= StyledControl_Loaded;
        }

        public StyleType StyleType
        {
            get { return (StyleType)GetValue(StyleTypeProperty); }
            set { SetValue(StyleTypeProperty, value); }
        }

        private static void StyleTypeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((StyledControl)o).RefreshTemplateContent();
        }

        private void RefreshTemplateContent()
        {
            var newTemplate = TryFindResource(TemplateName) as DataTemplate;
            Content = null;
            // A new visual tree is loaded from the template on each refresh, so state set on the
            // previous inner control is lost and Binding or Value is applied again below.
            Content = newTemplate.LoadContent();

            // Binding takes precedence: the Value branch runs only when no binding is stored. With
            // neither set, the new control keeps its template defaults.
            if (Binding != null)
            {
                BindingOperations.SetBinding(Control, DependencyProperty, Binding);
                // For Hyperlink, the inner TextBlock's first inline is a Hyperlink, and that
                // Hyperlink's first inline is an InlineUIContainer. The same binding feeds three
                // targets: the TextBlock text, the link target and the shown content.
                if (StyleType == StyleType.Hyperlink)
                {
                    Hyperlink linkControl = Hyperlink.Inlines.FirstInline as Hyperlink;
                    BindingOperations.SetBinding(linkControl, System.Windows.Documents.Hyperlink.NavigateUriProperty, Binding);
                    //hyperlink text is binded to the ContentPresenter inside the containing InlineUIContainer.
                    BindingOperations.SetBinding((linkControl.Inlines.FirstInline as InlineUIContainer).Child, ContentPresenter.ContentProperty, Binding);
                }                
            }
            else if (Value != null)
            {
                Control.SetValue(DependencyProperty, Value);
                if (StyleType == StyleType.Hyperlink)
                {
                    Hyperlink linkControl = Hyperlink.Inlines.FirstInline as Hyperlink;
                    // NavigateUri takes a Uri, not the string Value; the binding branch gets the
                    // same conversion from the binding.
                    linkControl.SetValue(System.Windows.Documents.Hyperlink.NavigateUriProperty, new Uri(Value.ToString(), UriKind.RelativeOrAbsolute));
                     ((linkControl.Inlines.FirstInline as InlineUIContainer).Child).SetValue(ContentPresenter.ContentProperty, Value);
                }
            }

            // Whatever the template sets, the checkbox is made focusable and hit-testable after
            // every refresh.
            if (StyleType == StyleType.CheckBox)
            {
                var checkBox = CheckBox;
                checkBox.Focusable = checkBox.IsHitTestVisible = true;
            }
        }

        /// <summary>
        /// Raised with this instance from the first Loaded event, when the inner control exists.
        /// </summary>
        public event Action<StyledControl> ControlInitialized;

        private void InvokeControlInitialized()
        {
            Action<StyledControl> handler = ControlInitialized;
            if (handler != null) handler(this);
        }

        /// <summary>
        /// Resolves the template root to the inner control. When the root has visual children and
        /// StyleType has a ControlName the root does not already carry, the named element is looked
        /// up from the root. Otherwise, or if the lookup finds nothing, the root itself is
        /// returned. For example, a ComboBox root not named cbo is searched for cbo.
        /// </summary>
        private FrameworkElement GetTrueChild(FrameworkElement element)
        {
            if (element == null)
                return null;
            if (VisualTreeHelper.GetChildrenCount(element) != 0)
            {
                string childName = ControlName;

                if (!string.IsNullOrEmpty(childName) && element.Name != childName)
                {
                    var res = element.FindName(childName) as FrameworkElement;
                    if (res != null)
                        return res;
                }
            }

            return element;
        }

        //templates are located in DataGridColumnTemplates.xaml
        private string TemplateName
        {
            // Each name must match a DataTemplate key in the merged dictionary; any StyleType not
            // listed gives null.
            get
            {
                switch (StyleType)
                {
                    case StyleType.AutoCompleteBox:			return "SimpleAutoCompleteBoxEditingCellTemplate";

                    case StyleType.TextBlock:				return "SimpleTextCellTemplate";
                    case StyleType.TextBox:					return "SimpleTextEditingCellTemplate";
                    
					case StyleType.ComboBox:				return "SimpleComboBoxEditingCellTemplate";                    
                    case StyleType.CheckBox:				return "SimpleCheckBoxEditingCellTemplate";

                    case StyleType.DateTextBox:				return "DateTextEditingCellTemplate";                    
                    case StyleType.DecimalTextBox:			return "DecimalTextEditingCellTemplate";                    

                    case StyleType.Hyperlink:				return "SimpleHyperlinkCellTemplate";

                    case StyleType.Image:					return "SimpleImageCellTemplate";

                    case StyleType.MaskedTextBox:			return "MaskedTextEditingCellTemplate";                    
                    case StyleType.RegExTextBox:			return "RegExTextEditingCellTemplate";
                    case StyleType.NumericTextBox:			return "NumericTextEditingCellTemplate";
                    case StyleType.TimeTextBox:				return "TimeTextEditingCellTemplate";

                    default:								return null;
                }
            }
        }

        private string ControlName
        {
            // Only these types need a named child; for the others GetTrueChild returns the
            // template root. TextBlock and Hyperlink both look for txt.
            get
            {
                switch (StyleType)
                {
                    case StyleType.AutoCompleteBox:			return "acb";
                    case StyleType.TextBlock:				return "txt";
                    case StyleType.ComboBox:				return "cbo";
                    case StyleType.Hyperlink:				return "txt";
					case StyleType.Image:					return "Image_Part";
                    default:								return null;
                }
            }
        }

        private DependencyProperty DependencyProperty
        {
            // This is the property that Binding or Value is written to. Every text-entry type
            // shares TextBox.TextProperty, and Hyperlink writes text to its TextBlock.
            get
            {
                switch (StyleType)
                {
                    case StyleType.AutoCompleteBox:			return TorriMex.Common.Controls.AutoCompleteBox.AutoCompleteBox.SelectedItemProperty;                    
                    case StyleType.ComboBox:				return Selector.SelectedItemProperty;
                    case StyleType.CheckBox:				return ToggleButton.IsCheckedProperty;
                    
                    case StyleType.TextBlock:				
                    case StyleType.Hyperlink:				return TextBlock.TextProperty;

                    case StyleType.TextBox:					
                    case StyleType.DecimalTextBox:
                    case StyleType.DateTextBox:				
                    case StyleType.MaskedTextBox:
                    case StyleType.RegExTextBox:	
                    case StyleType.NumericTextBox:	
                    case StyleType.TimeTextBox:				return TextBox.TextProperty;
					
					case StyleType.Image:					return Image.SourceProperty;
                    default:								return null;
                }
            }
        }

        public Binding Binding
        {
            get { return binding; }
            // Setting a non-null binding clears Value and rebuilds the content. Setting null only
            // drops the stored binding and leaves any binding already on the current control in
            // place.
            set {
                    binding = value;
                    if (value != null)
                    {
                        Value = null;
                        RefreshTemplateContent();
                    }
                }
        }

        public object Value
        {
            get { return value; }
            // Mirrors Binding: a non-null value clears Binding and rebuilds the content. Null
            // changes nothing visible until the next refresh.
            set { this.value = value;
                    if (value != null)
                    {
                        Binding = null;
                        RefreshTemplateContent();
                    }
                }
        }

        public FrameworkElement Control
        {
            // Recomputed on each read, so it follows the latest template content.
            get { return GetTrueChild(Content as FrameworkElement); }
        }

        public AutoCompleteBox.AutoCompleteBox AutoCompleteBox
        {
            // Each typed accessor returns null unless StyleType is its own type, even when Control
            // happens to be of that type.
            get { return StyleType == StyleType.AutoCompleteBox ? Control as AutoCompleteBox.AutoCompleteBox : null; }
        }

        public TextBlock TextBlock
        {
            get { return StyleType == StyleType.TextBlock ? Control as TextBlock : null; }
        }

        public TextBox TextBox
        {
            get { return StyleType == StyleType.TextBox ? Control as TextBox : null; }
        }

        public ComboBox ComboBox
        {
            get { return StyleType == StyleType.ComboBox ? Control as ComboBox : null; }
        }

        public CheckBox CheckBox
        {
            get { return StyleType == StyleType.CheckBox ? Control as CheckBox : null; }
        }

        public DateTextBox DateTextBox
        {
            get { return StyleType == StyleType.DateTextBox ? Control as DateTextBox : null; }
        }

        public DecimalTextBox DecimalTextBox
        {
            get { return StyleType == StyleType.DecimalTextBox ? Control as DecimalTextBox : null; }
        }

        /// <summary>
        /// Returns the TextBlock that contains the link, not the Hyperlink element itself.
        /// </summary>
        public TextBlock Hyperlink
        {
            get { return StyleType == StyleType.Hyperlink ? Control as TextBlock : null; }
        }
		
		public Image Image
		{
			get { return StyleType == StyleType.Image ? Control as Image : null; }
		}

        public MaskedTextBox MaskedTextBox
        {            
            get { return StyleType == StyleType.MaskedTextBox ? Control as MaskedTextBox : null; }
        }
    
        public RegExTextBox RegExTextBox
        {
            get { return StyleType == StyleType.RegExTextBox ? Control as RegExTextBox : null; }
        }

        public NumericTextBox NumericTextBox
        {
            get { return StyleType == StyleType.NumericTextBox ? Control as NumericTextBox : null; }
        }

        public TimeTextBox TimeTextBox
        {
            get { return StyleType == StyleType.TimeTextBox ? Control as TimeTextBox : null; }
        }
    }
}
