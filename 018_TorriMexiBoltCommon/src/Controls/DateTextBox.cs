/*
 * A masked date input built on the library's DateTextBox. A static table maps each
 * MagicDateFormatType to a display format and an input mask, and the static constructor makes the
 * mask for the configured date mode the default for the type. Changing DateFormat on an instance
 * swaps that instance's Mask. Keys are swallowed while the box is read-only, and empty mask
 * positions show as '0'. CorrectFormat zero-pads one-digit parts of the text, and ValidateMask
 * accepts every value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Controls
{
  /// <summary/>
  public class SpecialDateTextBox : TorriMex.Common.Controls.Input.DateTextBox
  {
    private const char PROMPED_CHAR = '0';

    /// <summary/>
    public static readonly Dictionary<MagicDateFormatType, DateFormatToMaskConversion> DateFormats = new Dictionary<MagicDateFormatType, DateFormatToMaskConversion>()
        {   
            {MagicDateFormatType.American, new DateFormatToMaskConversion("MM/dd/yyyy", "00/00/0000")},
            {MagicDateFormatType.Buddhist, new DateFormatToMaskConversion("dd/MM/yy","00/00/00")},
            {MagicDateFormatType.European, new DateFormatToMaskConversion("dd/MM/yyyy", "00/00/0000")},
            {MagicDateFormatType.Japnees, new DateFormatToMaskConversion("yyyy/MM/dd", "0000/00/00")},
            {MagicDateFormatType.Scandinavian, new DateFormatToMaskConversion("yyyy/MM/dd", "0000/00/00")} 
        };

    //days in month  + for Feb in leap year
    private static readonly int[] DaysInMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    /// <summary/>
    public static readonly DependencyProperty DateFormatProperty = DependencyProperty.Register("DateFormat",
        typeof(MagicDateFormatType), typeof(SpecialDateTextBox), new UIPropertyMetadata(MagicDateFormatType.European, OnFormatChanged));

    /// <summary>
    /// This runs once per type; a date mode missing from DateFormats makes the indexer throw, which
    /// surfaces as a TypeInitializationException on first use of the class.
    /// </summary>
    static SpecialDateTextBox()
    {
      OverrideMask<SpecialDateTextBox>(DateFormats[Torrimex.iBolt.Common.Utils.GetDateModeForamt()].InputMask);
    }

    /// <summary/>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      if (IsReadOnly)
      {
        // Marking the key handled keeps the base class from editing the masked text while it is
        // read-only.
        e.Handled = true;
      }
      else
      {
        base.OnPreviewKeyDown(e);
      }
    }

    /// <summary/>
    protected override System.ComponentModel.MaskedTextProvider CreateMaskProvider()
    {
      // Unfilled positions of the mask take PROMPED_CHAR, so they display as '0'.
      return new MaskedTextProvider(Mask) { PromptChar = PROMPED_CHAR };
    }

    /// <summary/>
    protected override string CorrectFormat(string text)
    {
      if (string.IsNullOrEmpty(text)) return text;
      // For example, "1/2/2020" splits into "1", "2" and "2020" and comes back as "01/02/2020".
      // Text without exactly three slash-separated parts, such as "1-2-2020", is returned
      // unchanged. The first two parts are padded whichever format is active, and the third is
      // never padded.
      string[] parts = text.Split('/');
      if (parts.Count() != 3) return text;
      string dd = parts[0];
      string mm = parts[1];
      string yy = parts[2];
      if (dd.Length == 1) dd = "0" + dd;
      if (mm.Length == 1) mm = "0" + mm;
      return string.Format(@"{0}/{1}/{2}", dd, mm, yy);
    }

    /// <summary/>
    protected override bool ValidateMask(string val)
    {
      // No day or month range check is made here; every string passes.
      return true;
    }

    /// <summary>
    /// mm must be 1 to 12, or the array index throws. Example: 29/2/1900 gives 28 days, because
    /// 1900 is divisible by 100 but not by 400, so it returns false; 29/2/2000 gives 29 days and
    /// returns true.
    /// </summary>
    private bool CheckDaysInMonth(int dd, int mm, int yyyy)
    {
      // get days in month
      int d = DaysInMonth[mm - 1];
      //for feb on leap year check is 29 days
      if (yyyy % 4 == 0 && (yyyy % 100 != 0 || yyyy % 400 == 0) && mm == 2)
        d += 1;
      return dd <= d;
    }

    /// <summary>
    /// Date picker display format.
    /// </summary>
    public MagicDateFormatType DateFormat
    {
      get { return (MagicDateFormatType)GetValue(DateFormatProperty); }
      set { SetValue(DateFormatProperty, value); }
    }

    private static void OnFormatChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      // Any failure, such as obj not being a MaskedTextBox or a format missing from the table, is
      // swallowed and leaves the mask as it was.
      try
      {
        TorriMex.Common.Controls.Input.MaskedTextBox input = obj as TorriMex.Common.Controls.Input.MaskedTextBox;
        DateFormatToMaskConversion conversion = DateFormats[(MagicDateFormatType)args.NewValue];
        input.Mask = conversion.InputMask;
      }
      catch (Exception)
      { }
    }
  }
  /// <summary/>
  public class DateFormatToMaskConversion
  {
    /// <summary/>
    public string DateFormat { get; private set; }
    /// <summary/>
    public string InputMask { get; private set; }
    /// <summary/>
    public DateFormatToMaskConversion(string timeFormat, string inputMask)
    {
      this.DateFormat = timeFormat;
      this.InputMask = inputMask;
    }
  }
}
