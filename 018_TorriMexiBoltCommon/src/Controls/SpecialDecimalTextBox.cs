/*
 * Validates decimal text for the library's DecimalTextBox, with the separator chosen by
 * DecimalSeperator (dot by default, comma optional). Validate first scans the characters, then
 * confirms the result parses with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Torrimex.iBolt.Common;
namespace Torrimex.iBolt.Common.Controls
{
  /// <summary/>
  public class SpecialDecimalTextBox : TorriMex.Common.Controls.Input.DecimalTextBox
  {
    /// <summary/>
    public static readonly Dictionary<DecimalSeperatorsEnum, char> DecimalSeperators = new Dictionary<DecimalSeperatorsEnum, char>() {
      {DecimalSeperatorsEnum.Comma,','},
      {DecimalSeperatorsEnum.Dot,'.'}
    };

    /// <summary/>
    public DecimalSeperatorsEnum DecimalSeperator
    {
      get { return (DecimalSeperatorsEnum)GetValue(DecimalSeperatorProperty); }
      set { SetValue(DecimalSeperatorProperty, value); }
    }
    /// <summary/>
    public static readonly DependencyProperty DecimalSeperatorProperty = DependencyProperty.Register("DecimalSeperator",
        typeof(DecimalSeperatorsEnum), typeof(SpecialDecimalTextBox), new UIPropertyMetadata(DecimalSeperatorsEnum.Dot, null));

    /// <summary/>
    public override bool Validate(string str)
    {
      var defaultSeperator = DecimalSeperators[DecimalSeperator];
      if (string.IsNullOrEmpty(str)) return true;
      bool ret = true;
      int n = str.Length;
      // A MaxLength of 0 means no length limit.
      if (n > this.MaxLength && this.MaxLength != 0) return false;
      char ch = str[0];
      // The first character must be a digit, or '-' when negatives are allowed, so ".5" fails.
      if (!AllowNegativeValues && (ch == '-')) ret = false;
      else ret &= ((ch == '-') || char.IsDigit(ch));
      int cnt = 0;
      for (int i = 1; (i < n) && ret; i++)
      {
        ch = str[i];
        // A second separator rejects the text at once. Every other character must be a digit.
        if (ch == defaultSeperator) { cnt++; if (cnt >= 2) return false; }
        else ret &= char.IsDigit(ch);
      }
        if (ret)
        {
            // A lone minus is accepted as a number still being typed.
            if (str == "-")
                return true;

            double testDouble;

            // convert seperator to dot as we parsing double numbers
            // which are using dot as seperator.
            string protoDouble = str.Replace(defaultSeperator, DecimalSeperators[DecimalSeperatorsEnum.Dot]);
            // With a comma separator, "12,5" becomes "12.5" and parses. "-," becomes "-." and
            // fails.
            if (double.TryParse(protoDouble, NumberStyles.Float, CultureInfo.InvariantCulture, out testDouble))
                return true;
        }
            
      return false;
    }
  }
}
