/*
 * Holds a value string, a description string and a flag for whether the description should show,
 * all as dependency properties with no change callbacks, so styles and bindings in the markup do
 * all the work; defaults are empty strings and false.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Interaction logic for TextBlockWithDescriptionControl.xaml
    /// </summary>
    public partial class TextBlockWithDescriptionControl : UserControl
    {
        public TextBlockWithDescriptionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered with an empty-string default, so a control with nothing bound reads back ""
        /// rather than null.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(TextBlockWithDescriptionControl),
            new UIPropertyMetadata(string.Empty));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }


        /// <summary>
        /// Nothing in this class reacts when this flag changes; setting it updates no other
        /// property.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionVisibleProperty =
            DependencyProperty.Register("IsDescriptionVisible", typeof(bool),
            typeof(TextBlockWithDescriptionControl),
            new UIPropertyMetadata(false));


        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string),
            typeof(TextBlockWithDescriptionControl),
            new UIPropertyMetadata(string.Empty));

        public bool IsDescriptionVisible
        {
            get { return (bool)GetValue(IsDescriptionVisibleProperty); }
            set { SetValue(IsDescriptionVisibleProperty, value); }
        }
    }
}
