using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace TorriMex.Common.Controls.SearchTextBox
{
    /// <summary>
    /// Search field: a text box that shows SearchPrompt while it is empty and raises TextChanged
    /// on each change of Text.
    /// </summary>
    public class SearchTextBoxControl : UserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SearchTextBoxControl), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        public static readonly DependencyProperty SearchPromptProperty = DependencyProperty.Register("SearchPrompt", typeof(string), typeof(SearchTextBoxControl), new UIPropertyMetadata(string.Empty));

        private readonly TextBox textBox;

        public SearchTextBoxControl()
        {
            textBox = new TextBox();
            textBox.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

            var prompt = new TextBlock { IsHitTestVisible = false, Foreground = Brushes.Gray, Margin = new Thickness(4, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            prompt.SetBinding(TextBlock.TextProperty, new Binding("SearchPrompt") { Source = this });
            prompt.SetBinding(VisibilityProperty, new Binding("Text") { Source = this, Converter = new EmptyTextToVisibleConverter() });

            var grid = new Grid();
            grid.Children.Add(textBox);
            grid.Children.Add(prompt);
            Content = grid;

            GotKeyboardFocus += (sender, e) => { if (e.NewFocus == this) textBox.Focus(); };
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string SearchPrompt
        {
            get { return (string)GetValue(SearchPromptProperty); }
            set { SetValue(SearchPromptProperty, value); }
        }

        public event EventHandler TextChanged;

        private static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = (SearchTextBoxControl)obj;
            var handler = control.TextChanged;
            if (handler != null)
            {
                handler(control, EventArgs.Empty);
            }
        }

        private class EmptyTextToVisibleConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return string.IsNullOrEmpty(value as string) ? Visibility.Visible : Visibility.Collapsed;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
