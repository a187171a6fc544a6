using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Controls.Input
{
    /// <summary>
    /// Text box that takes only whole numbers: a typed or pasted change that would make the text
    /// fail Validate is refused.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public static readonly DependencyProperty AllowNegativeValuesProperty = DependencyProperty.Register("AllowNegativeValues", typeof(bool), typeof(NumericTextBox), new UIPropertyMetadata(true));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(int), typeof(NumericTextBox), new UIPropertyMetadata(int.MinValue));

        public NumericTextBox()
        {
            DataObject.AddPastingHandler(this, OnPasting);
        }

        public bool AllowNegativeValues
        {
            get { return (bool)GetValue(AllowNegativeValuesProperty); }
            set { SetValue(AllowNegativeValuesProperty, value); }
        }

        /// <summary>
        /// Lowest value accepted; a value of 0 or more also refuses the minus sign.
        /// </summary>
        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// True when str is empty, a lone minus sign where negatives are allowed, or a whole number
        /// within MaxLength and not below MinValue.
        /// </summary>
        public virtual bool Validate(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return true;
            }

            if (str.Length > MaxLength && MaxLength != 0)
            {
                return false;
            }

            bool negativeAllowed = AllowNegativeValues && MinValue < 0;
            if (str == "-")
            {
                return negativeAllowed;
            }

            long value;
            if (!long.TryParse(str, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out value) || str[0] == '+')
            {
                return false;
            }

            return (value >= 0 || negativeAllowed) && value >= MinValue;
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

        /// <summary>
        /// The text as it would be with input replacing the selection.
        /// </summary>
        protected string GetProposedText(string input)
        {
            string text = Text ?? string.Empty;
            return text.Substring(0, SelectionStart) + input + text.Substring(SelectionStart + SelectionLength);
        }
    }
}
