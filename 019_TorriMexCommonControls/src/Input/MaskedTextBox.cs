using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Controls.Input
{
    /// <summary>
    /// Text box whose text follows Mask (the syntax of MaskedTextProvider). Typed characters fill
    /// the mask from the caret on; a character that the mask or ValidateMask refuses is dropped.
    /// Text set from outside is passed through CorrectFormat and then laid into the mask.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox), new FrameworkPropertyMetadata(null, OnMaskChanged));

        private MaskedTextProvider maskProvider;
        private bool isUpdatingText;

        public MaskedTextBox()
        {
            DataObject.AddPastingHandler(this, OnPasting);
            Loaded += (sender, e) => EnsureMaskProvider();
        }

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// Gives the controls of type T their own default mask.
        /// </summary>
        protected static void OverrideMask<T>(string mask) where T : MaskedTextBox
        {
            MaskProperty.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(mask, OnMaskChanged));
        }

        protected virtual MaskedTextProvider CreateMaskProvider()
        {
            return new MaskedTextProvider(Mask);
        }

        /// <summary>
        /// Brings text set from outside into the form the mask expects.
        /// </summary>
        protected virtual string CorrectFormat(string text)
        {
            return text;
        }

        /// <summary>
        /// Decides whether an edit that leaves the masked text as value is accepted.
        /// </summary>
        protected virtual bool ValidateMask(string value)
        {
            return true;
        }

        private static void OnMaskChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var textBox = (MaskedTextBox)obj;
            textBox.maskProvider = null;
            textBox.EnsureMaskProvider();
        }

        private void EnsureMaskProvider()
        {
            if (maskProvider == null && !string.IsNullOrEmpty(Mask))
            {
                maskProvider = CreateMaskProvider();
                LayTextIntoMask();
            }
        }

        private void LayTextIntoMask()
        {
            if (maskProvider == null || isUpdatingText)
            {
                return;
            }

            maskProvider.Clear();
            string text = CorrectFormat(Text);
            if (!string.IsNullOrEmpty(text))
            {
                maskProvider.Set(text);
            }
            SetTextFromMask(SelectionStart);
        }

        private void SetTextFromMask(int caretIndex)
        {
            isUpdatingText = true;
            try
            {
                Text = maskProvider.ToDisplayString();
                CaretIndex = System.Math.Min(caretIndex, Text.Length);
            }
            finally
            {
                isUpdatingText = false;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!isUpdatingText)
            {
                EnsureMaskProvider();
                LayTextIntoMask();
            }
            base.OnTextChanged(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            EnsureMaskProvider();
            if (maskProvider != null)
            {
                e.Handled = true;
                if (!IsReadOnly)
                {
                    InsertText(e.Text);
                }
                return;
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            EnsureMaskProvider();
            if (maskProvider != null && !IsReadOnly && (e.Key == Key.Back || e.Key == Key.Delete))
            {
                e.Handled = true;
                int start = SelectionStart;
                int end = SelectionLength > 0 ? start + SelectionLength - 1 : (e.Key == Key.Back ? --start : start);
                if (start >= 0 && end < maskProvider.Length)
                {
                    var candidate = (MaskedTextProvider)maskProvider.Clone();
                    if (candidate.RemoveAt(start, end) && ValidateMask(candidate.ToDisplayString()))
                    {
                        maskProvider = candidate;
                        SetTextFromMask(start);
                    }
                }
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            var pasted = e.DataObject.GetData(typeof(string)) as string;
            e.CancelCommand();
            if (pasted != null && maskProvider != null && !IsReadOnly)
            {
                InsertText(pasted);
            }
        }

        /// <summary>
        /// Replaces the characters from the caret on with text, skipping the mask's literals.
        /// </summary>
        private void InsertText(string text)
        {
            var candidate = (MaskedTextProvider)maskProvider.Clone();
            int testPosition;
            MaskedTextResultHint hint;
            int position = SelectionStart;
            if (position < candidate.Length && candidate.Replace(text, position, out testPosition, out hint) && ValidateMask(candidate.ToDisplayString()))
            {
                maskProvider = candidate;
                SetTextFromMask(testPosition + 1);
            }
        }
    }
}
