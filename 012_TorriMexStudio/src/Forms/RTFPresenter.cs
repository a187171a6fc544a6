/*
 * Shows a bold title above a rich-text area, with both values supplied through the Text and Title
 * dependency properties. The constructor builds a DockPanel layout and binds the inner controls
 * back to this presenter. As a result, setting Text, Title or Focusable on the presenter updates
 * the label and the text area.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Forms
{
    public class RTFPresenter : PresenterBase
    {
        /// <summary>
        /// Shares TextBox.TextProperty as this control's Text property, with a null default.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            TextBox.TextProperty.AddOwner(typeof(RTFPresenter), new UIPropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(RTFPresenter), new UIPropertyMetadata(null));

        private RichTextLabel textArea;
        private Label label;

        public RTFPresenter()
        {
            DockPanel dp = new DockPanel();

            this.label = new Label();
            // OpenType weight 700 is bold, and the padding leaves no gap on the left edge.
            this.label.FontWeight = FontWeight.FromOpenTypeWeight(700); // bold
            DockPanel.SetDock(label, Dock.Top);
            dp.Children.Add(label);
            this.label.Padding = new Thickness(0.0d, 5.0d, 5.0d, 5.0d);

            this.textArea = new RichTextLabel();
            // Added last without a dock setting, so the text area fills the space under the title.
            dp.Children.Add(this.textArea);

            this.Content = dp;

            textArea.IsCaretVisible = true;
            textArea.Background = Brushes.Transparent;

            // All three bindings use this presenter as their source. The text area's focusability,
            // rich text and label content therefore follow Focusable, Text and Title.
            Binding focusableBinding = new Binding("Focusable");
            focusableBinding.Source = this;
            BindingOperations.SetBinding(this.textArea, FocusableProperty, focusableBinding);

            Binding textBinding = new Binding("Text");
            textBinding.Source = this;
            BindingOperations.SetBinding(this.textArea, RichTextLabel.RichTextProperty, textBinding);

            Binding titleBinding = new Binding("Title");
            titleBinding.Source = this;
            BindingOperations.SetBinding(this.label, ContentProperty, titleBinding);
        }

        public string Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string Title
        {
            get { return (String)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
