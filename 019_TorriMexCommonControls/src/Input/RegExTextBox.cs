using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Controls.Input
{
    /// <summary>
    /// Text box that refuses a typed or pasted change after which the whole text would not match
    /// RegEx. An empty text is always accepted.
    /// </summary>
    public class RegExTextBox : TextBox
    {
        public static readonly DependencyProperty RegExProperty = DependencyProperty.Register("RegEx", typeof(string), typeof(RegExTextBox), new UIPropertyMetadata(null));

        public RegExTextBox()
        {
            DataObject.AddPastingHandler(this, OnPasting);
        }

        public string RegEx
        {
            get { return (string)GetValue(RegExProperty); }
            set { SetValue(RegExProperty, value); }
        }

        public bool Validate(string str)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(RegEx))
            {
                return true;
            }
            return Regex.IsMatch(str, "^(?:" + RegEx + ")$");
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!Validate(GetProposedText(e.Text)))
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            var pasted = e.DataObject.GetData(typeof(string)) as string;
            if (pasted == null || !Validate(GetProposedText(pasted)))
            {
                e.CancelCommand();
            }
        }

        private string GetProposedText(string input)
        {
            string text = Text ?? string.Empty;
            return text.Substring(0, SelectionStart) + input + text.Substring(SelectionStart + SelectionLength);
        }
    }
}
