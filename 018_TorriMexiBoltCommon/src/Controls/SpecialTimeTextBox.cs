/*
 * A masked time input over the library's TimeTextBox. The static constructor makes the mask of the
 * default TimeTextBoxForamt entry the default for the type. Keys are swallowed while read-only,
 * CorrectFormat returns text untouched, and ValidateMask does a strict parse only when
 * PerformValidation is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrimex.iBolt.Common;
using TorriMex.Common.Controls.Input;

namespace Torrimex.iBolt.Common.Controls
{
  /// <summary/>
  public class SpecialTimeTextBox : TimeTextBox
  {
    private const char PROMPED_CHAR = '0';
    /// <summary>
    /// Defaults to false, so ValidateMask accepts every value unless this is turned on.
    /// </summary>
    public static readonly DependencyProperty PerformValidationProperty = DependencyProperty.Register("PerformValidation", typeof(bool), typeof(SpecialTimeTextBox), new PropertyMetadata(false));

    /// <summary>
    /// If <code>true</code>, perform strict input validation process (on OnLostFocus event).
    /// </summary>
    public bool PerformValidation
    {
      get { return (bool)this.GetValue(PerformValidationProperty); }
      set { SetValue(PerformValidationProperty, value); }
    }

    static SpecialTimeTextBox()
    {
      OverrideMask<SpecialTimeTextBox>(TimeFormats[default(TimeTextBoxForamt)].InputMask);
    }

    /// <summary/>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      if (IsReadOnly)
      {
        e.Handled = true;
      }
      else
      {
        base.OnPreviewKeyDown(e);
      }
    }

    /// <summary/>
    public new string Mask
    {
      // Hides the inherited Mask, with accessors that read and write MaskProperty directly.
      get { return (string)GetValue(MaskProperty); }
      set { SetValue(MaskProperty, value); }
    }

    /// <summary/>
    protected override string CorrectFormat(string text)
    {
      return text;
    }

    /// <summary/>
    protected override System.ComponentModel.MaskedTextProvider CreateMaskProvider()
    {
      return new MaskedTextProvider(Mask) { PromptChar = PROMPED_CHAR };
    }

    /// <summary/>
    protected override bool ValidateMask(string value)
    {
      if (PerformValidation)
      {
        TimeSpan val;
        string localValue = value.Replace(PROMPED_CHAR, '0');
        // Only the exact string "24:00" is mapped to "00:00", so midnight written as 24:00 passes
        // validation.
        if (localValue == "24:00")
        {
          localValue = "00:00";
        }
        // The format comes from the entry for this instance's TimeFormat. A null provider makes
        // the parse use the current culture.
        return TimeSpan.TryParseExact(localValue, TimeFormats[this.TimeFormat].TimeFormat, null, out val);
      }
      return true;
    }
  }
}
