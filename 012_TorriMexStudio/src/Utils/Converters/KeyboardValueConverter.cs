/*
 * Turns a Windows Forms Keys value into a short shortcut label such as Ctrl+1. The enum's
 * comma-separated text is split and walked in reverse order. Each part is shortened through a
 * fixed rename table, and the parts are joined with plus signs. Conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Windows.Forms;

namespace TorriMex.Studio.Utils.Converters
{
    public class KeyboardValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Keys keyboardKeys = (Keys)value;

            // Combined flags print as a comma-separated list. For example, the text "D1, Control"
            // splits into "D1" and " Control", and reversing the parts puts the modifier first.
            string[] parsedKeyboardValueArr = keyboardKeys.ToString().Split(',');
            StringBuilder parsedKeyboardValueString = new StringBuilder();
            string keyboardValue;
            foreach (var singleKeyboardKey in parsedKeyboardValueArr.Reverse())
            {
                keyboardValue = singleKeyboardKey.Trim();

                // Digit-row keys print as D followed by a digit, and dropping the first character
                // turns D1 into 1. The pattern checks only the last two characters of the trimmed
                // part.
                if (new Regex(@"[D][0-9]$").IsMatch(keyboardValue))
                {
                    keyboardValue = singleKeyboardKey.Substring(1, singleKeyboardKey.Length - 1);
                }

                // Names not listed here keep their enum text, so Tab or F5 pass through unchanged.
                // Both alias names of each page key map to the same label.
                switch (keyboardValue)
                {
                    case "Subtract":
                        {
                            keyboardValue = "Minus";
                            break;
                        }
                    case "Add":
                        {
                            keyboardValue = "Plus";
                            break;
                        }
                    case "Control":
                        {
                            keyboardValue = "Ctrl";
                            break;
                        }
                    case "Insert":
                        {
                            keyboardValue = "Ins";
                            break;
                        }
                    case "Prior":
                    case "PageUp":
                        {
                            keyboardValue = "PgUp";
                            break;
                        }
                    case "Next":
                    case "PageDown":
                        {
                            keyboardValue = "PgDn";
                            break;
                        }
                    case "PrintScreen":
                        {
                            keyboardValue = "PrintScr";
                            break;
                        }
                    case "Delete":
                        {
                            keyboardValue = "Del";
                            break;
                        }
                    case "Escape":
                        {
                            keyboardValue = "Esc";
                            break;
                        }
                    case "Return":
                        {
                            keyboardValue = "Enter";
                            break;
                        }
                    case "Right":
                        {
                            keyboardValue = "Rght";
                            break;
                        }
                }
                // Each part gets a trailing plus sign. Tracing "D1, Control" builds "Ctrl+1+", and
                // the TrimEnd below removes the last plus to give Ctrl+1.
                parsedKeyboardValueString.AppendFormat("{0}+", keyboardValue.Trim());
            }
            return parsedKeyboardValueString.ToString().TrimEnd('+');
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
