/*
 * Keeps a TextBox to non-negative whole numbers. Typed characters, pasted text and dropped text
 * are each checked with IsTextValid, which requires text that parses as an int of zero or more;
 * failing input is blocked or swapped for empty text, and Text itself is coerced to empty when
 * invalid. The MinValue and MaxValue range is not enforced while typing; IsValueValid checks it,
 * and OnPreviewLostKeyboardFocus uses that check to cancel any focus change until the value lies
 * in range.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Controls
{
    public class NumberTextBox : TextBox
    {
        #region Public Dependency Properties

        /// <summary>
        /// The default of 0 is read by IsValueValid as no upper limit.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(int), typeof(NumberTextBox), new UIPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(int), typeof(NumberTextBox), new UIPropertyMetadata((PropertyChangedCallback)null));
        #endregion Public Dependency Properties


        #region Constructors
        
        static NumberTextBox()
        {
            EventManager.RegisterClassHandler(typeof(NumberTextBox), DataObject.PastingEvent, new DataObjectPastingEventHandler((object sender, DataObjectPastingEventArgs e) =>
            {
                // Invalid clipboard text is replaced by an empty DataObject, and the paste still
                // goes ahead, so nothing is inserted.
                if (!IsDataValid(e.DataObject))
                {
                    //copy paste a word (cannot be parsed as int)---> nullify text box
                    DataObject pasteData = new DataObject();
                    pasteData.SetText(string.Empty);
                    e.DataObject = pasteData;
                    e.Handled = false;
                }
                else
                {
                    string text = e.DataObject.GetData(DataFormats.Text) as string;
                    TextBox senderControl = (TextBox)sender;
                    int value;
                    string textBoxValue = senderControl.Text;
                    int.TryParse(textBoxValue, out value);
                    int newValue;

                    // Builds the text the paste would produce. With Text "5", caret at 0 and "0"
                    // pasted, the result "05" parses to 5, the same value, so the paste is
                    // emptied; with Text "12", caret at 2 and "0" pasted, "120" differs and the
                    // paste proceeds.
                    if (int.TryParse(textBoxValue.Substring(0, senderControl.SelectionStart) + text +
                        textBoxValue.Substring(senderControl.SelectionStart + senderControl.SelectionLength),
                        out newValue) && newValue == value
                        && !string.IsNullOrEmpty(textBoxValue)) //avoid nullify with space calc
                    {
                        // the pasted text does not change the value. Cancel Paste
                        DataObject pasteData = new DataObject();
                        pasteData.SetText("");
                        e.DataObject = pasteData;
                    }
                }
            }));

            // Coercion applies to every assignment of Text, including bindings and
            // OnPreviewTextInput, so null, empty, negative or non-numeric text becomes "".
            TextProperty.OverrideMetadata(typeof(NumberTextBox), new FrameworkPropertyMetadata(null, new CoerceValueCallback((element, baseValue) =>
            {
                //because number greatet then Maximum is allowed and will be fixed by IsValueValid() when user will profuce other input
                if (!IsTextValid(baseValue?.ToString()))
                    return "";
                else return baseValue;
            })));

        }
        
        #endregion Constructors


        #region Public Properties

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }
        
        #endregion Public Properties


        #region Overrides
        
        protected override void OnDrop(DragEventArgs e)
        {
            e.Handled = !IsDataValid(e.Data);
            base.OnDrop(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Effects None shows the no-drop cursor for data without valid text.
            if (!IsDataValid(e.Data))
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
            }
            base.OnDragEnter(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            var value = e.Text;
            // Each typed chunk must itself be a non-negative int, so digits pass while signs,
            // letters and spaces are rejected.
            if (IsReadOnly || !IsTextValid(value))
            {
                e.Handled = true;
                return;
            }
            int caretIndex = this.CaretIndex;

            string text = this.Text;

            if (SelectionLength > 0)
                text = this.Text.Remove(this.SelectionStart, this.SelectionLength);

            // Insert the previously typed character to get the correct validation result
            text = text.Insert(caretIndex, e.Text);
            caretIndex++;

            // When the result fits, Text is set directly and the event is handled, which stops the
            // default insertion from adding the character a second time. With MaxLength left at 0
            // this check fails for any non-empty text, so input falls through to normal TextBox
            // handling.
            if (text.Length <= this.MaxLength)
            {
                this.Text = text;
                this.CaretIndex = caretIndex;
                e.Handled = true;
            }
        }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Handling the preview event cancels the focus change while the text is empty,
            // unparsable or out of range.
            if (!IsValueValid())
                e.Handled = true;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            var key = e.Key;

            // spacebar handled by OnPreviewTextInput
            if (key == Key.Space)
                e.Handled = true;
            else
                base.OnPreviewKeyDown(e);
        }
        #endregion Overrides


        #region Public Methods

        public bool IsValueValid()
        {
            bool valid = false;
            if (!string.IsNullOrEmpty(Text?.Trim()))
            {
                int value = -1;
                if (int.TryParse(Text, out value))
                {
                    // With MinValue 1 and MaxValue 0, "500" is valid because the upper bound
                    // becomes int.MaxValue; with MaxValue 100, "500" is invalid.
                    int maximum = MaxValue == 0 ? int.MaxValue : MaxValue;
                    if (value >= MinValue && value <= maximum)
                        valid = true;
                }
            }
            return valid;
        }
        #endregion Public Methods


        #region Private Methods

        private static bool IsDataValid(IDataObject data)
        {
            bool isValid = false;
            if (data != null)
            {
                // Data with no text format yields null and is invalid.
                isValid = IsTextValid(data.GetData(DataFormats.Text) as string);
            }

            return isValid;
        }

        private static bool IsTextValid(string text)
        {
            bool isValid = false;
            if (!string.IsNullOrEmpty(text?.Trim()))
            {
                int value = -1;
                // "-3" parses but fails the zero-or-more check; int.TryParse accepts surrounding
                // whitespace, so " 7" passes.
                if (int.TryParse(text, out value) && value >= 0)
                {
                    isValid = true;
                }
            }

            return isValid;
        }
        
        #endregion Private Methods
    }
}
