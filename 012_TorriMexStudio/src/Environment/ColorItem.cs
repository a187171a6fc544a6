/*
 * Represents one color-table entry: it copies an id, a name, attribute flags and two packed int
 * color values to and from a native struct, and turns them into grid text and System.Drawing
 * colors. The Attribute flags decide how each int is read: as a system color index, as a
 * transparent background, or as a packed value whose top byte is inverted before it is split into
 * bytes. The text and color getters recompute from the stored fields on every call, so changing
 * Attribute or either int changes their results at once.
 */
using com.torrimex.controls;
using com.torrimex.unipaas.management;
using com.torrimex.util;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using System;
using System.Drawing;
using System.Windows.Controls;

namespace TorriMex.Studio.Environment
{
  public class ColorItem : TableDataElementBase<StudioDllWrapper.ColorItem>, IItemName
  {
    /// <summary>
    /// Maximum length of the color's name
    /// </summary>
    private const int ColorNameLength = 13;

    #region DunamicColumns

    public override int Isn { get; set; }
    public override int HeaderIsn { get; set; }

    [ColumnProperties(ColumnFactoryType = typeof(ColorNameColumnFactory), MaxLength = 30)]
    [PropertyUsedInHashCode]
    public string Name { get; set; }

    [PropertyUsedInHashCode]
    public ColorUtils.ColorAttributes Attribute { get; set; }

    [PropertyUsedInHashCode]
    public int ForegroundColor { get; set; }

    [PropertyUsedInHashCode]
    public int BackgroundColor { get; set; }

    /// <summary>
    /// Both text columns are display-only TextBlocks whose zoom type opens a color selector. Their
    /// setters discard the assigned value and only raise a change notification named "Isn".
    /// </summary>
    [ColumnProperties(HeaderResourceKey = "Foreground_s", MaxLength = ColorNameLength,
      ControlType = ControlTypes.TextBlock, zoomType = ZoomType.SelectForegroundColor)]
    public string ForegroundColorText
    {
      // Recomputed on each read from Attribute and ForegroundColor, so it holds no state of its
      // own.
      get { return GetForegroundColorText(); }//bridge
      set { OnPropertyChanged("Isn"); }
    }

    [ColumnProperties(HeaderResourceKey = "Background_s", MaxLength = ColorNameLength,
      ControlType = ControlTypes.TextBlock, zoomType = ZoomType.SelectBackgroundColor)]
    public string BackgroundColorText
    {
      get { return GetBackgroundColorText(); }//bridge
      set { OnPropertyChanged("Isn"); }
    }
    #endregion

    public bool IsBackGroundColorTransparent
    {
      get { return Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundTransparent); }
    }

    public bool IsSystemBackgroundColor
    {
      get { return Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundSystem); }
    }

    public bool IsSystemForegroundColor
    {
      get { return Attribute.HasFlag(ColorUtils.ColorAttributes.ForegroundSystem); }
    }

    /// <summary>
    /// Bridge function to get ForeColor in Studio enviorment items(Colors Dain exist in dll)
    /// </summary>
    /// <returns>Returns A Color</returns>
    internal Color GetForeColor()
    {
      // These defaults reach MgColor unchanged on the system-color path, where only msc and the
      // system flag vary.
      int r = 0xff; int g = 0; int b = 0; int a = 0;
      MagicSystemColor msc = MagicSystemColor.WINDOW_BACK_GROUND;;

      if (Attribute.HasFlag(ColorUtils.ColorAttributes.ForegroundSystem))
      {
        // The stored index may be negative; Abs maps -12 and 12 to the same value, 12.
        msc = (MagicSystemColor) System.Math.Abs(ForegroundColor);
      }
      else
      {
        
        // XOR with 0xff000000 inverts only the top byte before the split, e.g. 0x00FF8040 becomes
        // 0xFFFF8040, giving r=0xFF, g=0xFF, b=0x80, a=0x40.
        int fgColor = (int)(ForegroundColor ^ 0xff000000);
        r = (byte) (fgColor >> 0x18);
        g = (byte) (fgColor >> 0x10);
        b = (byte) (fgColor >> 8);
        a = (byte) fgColor;
      }
      return ControlUtils.MgColor2Color(new MgColor(r, a, b, g, msc, false, IsSystemForegroundColor), false, false);
    }

    /// <summary>
    ///  Bridge function to get BackColor in Studio enviorment items(Colors Dain exist in dll)
    /// </summary>
    /// <param name="supportsTransparency"></param>
    /// <param name="useAlpha"></param>
    /// <returns>Returns A Color</returns>
    internal Color GetBackColor(bool supportsTransparency, bool useAlpha)
    {
      int r = 0xff; int g = 0; int b = 0; int a = 0;
      MagicSystemColor msc = MagicSystemColor.WINDOW_BACK_GROUND;

      // The system flag is tested before transparency, so when both flags are set the value is
      // read as a system index.
      if (Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundSystem))
      {
        msc = (MagicSystemColor) Math.Abs(BackgroundColor);
      }
      else if (IsBackGroundColorTransparent)
      {
        // The transparent path skips the XOR: the low three bytes go to g, b and a, and r keeps
        // 0xff, e.g. 0x00112233 gives g=0x11, b=0x22, a=0x33.
        g = (byte) (BackgroundColor >> 16);
        b = (byte) (BackgroundColor >> 0x08);
        a = (byte) (BackgroundColor);
      }
      else
      {
        int bgColor = (int)(BackgroundColor ^ 0xff000000);
        r = (byte) (bgColor >> 0x18);
        g = (byte) (bgColor >> 0x10);
        b = (byte) (bgColor >> 8);
        a = (byte) bgColor;
      }
      // The caller's supportsTransparency and useAlpha are passed through here, whereas
      // GetForeColor always passes false for both.
      return ControlUtils.MgColor2Color(new MgColor(r, a, b, g, msc, IsBackGroundColorTransparent, IsSystemBackgroundColor),
                              supportsTransparency, useAlpha);
    }

    /// <summary>
    /// Public wrapper so code outside the class hierarchy can run the protected conversion.
    /// </summary>
    public void CallConvertFromDllElement(StudioDllWrapper.ColorItem dllElement)
    {
      ConvertFromDllElement(dllElement);
    }

    protected override void ConvertFromDllElement(StudioDllWrapper.ColorItem dllElement)
    {
      Isn = dllElement.isn;
      Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
      Attribute = (ColorUtils.ColorAttributes)dllElement.attribute;
      ForegroundColor = dllElement.foregroundColor;
      BackgroundColor = dllElement.backgroundColor;
    }

    public void CallConvertToDllElement(StudioDllWrapper.ColorItem dllElement)
    {
      ConvertToDllElement(dllElement);
    }

    protected override void ConvertToDllElement(StudioDllWrapper.ColorItem dllElement)
    {
      dllElement.isn = Isn;
      // StringToCoTaskMemAnsi allocates unmanaged memory that is not freed here; the pointer is
      // stored in dllElement.name.
      dllElement.name = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(Name);
      dllElement.attribute = (int)Attribute;
      dllElement.foregroundColor = ForegroundColor;
      dllElement.backgroundColor = BackgroundColor;
    }


    public override ValidationRulesSet CreateValidationRulesSet()
    {
      return new ColorValidationRulesSet(this);
    }

    /// <summary>
    ///   User Defined Color string - ARGB color code value (i.e.
    ///   FFFF0000) Magic Color Name - The name of the color Delimited
    ///   color value - RGB delimited with forward slash (i.e. 255/0/0)
    /// </summary>
    /// <returns></returns>
    private string GetForegroundColorText()
    {
      if (Attribute.HasFlag(ColorUtils.ColorAttributes.ForegroundSystem))
      {
        return ColorUtils.GetSystemColorString(ForegroundColor);
      }
      // Drops the first character of the color's string form; this path serves every non-system
      // foreground.
      return ColorUtils.GetUserDefinedColorARGB(ForegroundColor).ToString().Substring(1);

    }

    private string GetBackgroundColorText()
    {
      // Transparency is tested first, so the transparent label wins over a system color on the
      // same entry.
      if (Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundTransparent))
      {
        return Resources.Transparent_s;
      }

      if (Attribute.HasFlag(ColorUtils.ColorAttributes.BackgroundSystem))
      {
        return ColorUtils.GetSystemColorString(BackgroundColor);
      }
      return ColorUtils.GetUserDefinedColorARGB(BackgroundColor).ToString().Substring(1);
    }



    #region IItemName Members
    #endregion
  }
}
