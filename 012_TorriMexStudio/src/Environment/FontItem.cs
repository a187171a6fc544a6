/*
 * Represents one font-table entry and converts it to and from a native struct. The Bold, Italic,
 * Underline and Strike setters keep Attribute's matching flags in step, and MustBeBold or
 * MustBeItalic can force the first two on. Choosing a face through LogFont looks up the logical
 * font, records whether that face forces bold or italic, resets the styles, and applies a default
 * when the face has no regular form, before storing the new face name. FontWeight, FontStyle and
 * TextDecorations are read from Attribute through converters on every get.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using TorriMex.Studio.Forms.Dialog.Font;
using System.Drawing;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Utils.Converters;
using System.Globalization;
using System.Windows;
using System.Runtime.InteropServices;
using FontStyle = System.Windows.FontStyle;
using FontWeightConverter = TorriMex.Studio.Utils.Converters.FontWeightConverter;
using FontStyleConverter = TorriMex.Studio.Utils.Converters.FontStyleConverter;

namespace TorriMex.Studio.Environment
{
  public class FontItem : TableDataElementBase<StudioDllWrapper.FontItem>, IItemName
  {

    #region DunamicColumns

    [PropertyUsedInHashCode]
    public override int Isn { get; set; }
    [PropertyUsedInHashCode]
    public override int HeaderIsn { get; set; }

    [ColumnProperties(MaxLength = 30)]
    [PropertyUsedInHashCode]
    public string Name { get; set; }

    [PropertyUsedInHashCode]
    public char CharSet { get; set; }
    /// <summary>
    /// When MustBeBold is true, assigning false still leaves bold true and the flag set; otherwise
    /// the assigned value is stored and the flag is set or cleared to match.
    /// </summary>
    [PropertyUsedInHashCode]
    public bool Bold
    {
      get
      {
        return bold;
      }
      set
      {
        if (MustBeBold)
          //Assumes that if cannot remove flag it should set it
          bold = true;
        else
          bold = value;

        if (bold)
          Attribute |= com.torrimex.util.FontAttributes.FONT_BOLD;
        else
          Attribute &= ~com.torrimex.util.FontAttributes.FONT_BOLD;

        OnPropertyChanged("Bold");
      }
    }

    [PropertyUsedInHashCode]
    public bool Italic
    {
      get
      {
        return italic;
      }
      set
      {
        if (MustBeItalic)
          //Assumes that if cannot remove flag it should set it
          italic = true;
        else
          italic = value;

        if (italic)
          Attribute |= com.torrimex.util.FontAttributes.FONT_ITALIC;
        else
          Attribute &= ~com.torrimex.util.FontAttributes.FONT_ITALIC;

        OnPropertyChanged("Italic");
      }
    }

    [PropertyUsedInHashCode]
    public bool Underline
    {
      get
      {
        return underline;
      }
      set
      {
        // Underline has no forcing rule, so the assigned value is always stored and mirrored into
        // Attribute.
        underline = value;
        if (underline)
          Attribute |= com.torrimex.util.FontAttributes.FONT_UNDERLINE;
        else
          Attribute &= ~com.torrimex.util.FontAttributes.FONT_UNDERLINE;

        OnPropertyChanged("Underline");
      }
    }

    [PropertyUsedInHashCode]
    public bool Strike
    {
      get
      {
        return strike;
      }
      set
      {
        strike = value;
        if (strike)
          Attribute |= com.torrimex.util.FontAttributes.FONT_STRIKE;
        else
          Attribute &= ~com.torrimex.util.FontAttributes.FONT_STRIKE;

        OnPropertyChanged("Strike");
      }
    }

    /// <summary>
    /// SetAvailableStyles sets this to true only when the current face forces neither bold nor
    /// italic.
    /// </summary>
    public bool EnabledRegular
    {
      get;
      set;
    }
    public bool MustBeBold
    {
      get;
      set;
    }

    public bool MustBeItalic
    {
      get;
      set;
    }

    [ColumnProperties(ColumnFactoryType = typeof(FontFamilyColumnFactory))]
    [PropertyUsedInHashCode]
    public string Font
    {
      get { return faceName; }
      set
      {
        faceName = value;

        OnPropertyChanged("Font");
      }
    }

    public LogFontWrapper LogFont
    {
      get
      {
        // Searches the logical font list by face name on each read and returns null if the current
        // face is not in the list.
        return LogFontsManager.AllLogicalFonts.Find(f => f.LogFontFaceName == Font);
      }

      // SetAvailableStyles must run before ResetStyles so the new face's forcing flags apply while
      // the styles are cleared. Font is assigned last, and choosing the face already set changes
      // nothing. A null value throws when its face name is read.
      set
      {
        string newFontFaceName = value.LogFontFaceName;
        if (Font != newFontFaceName)
        {
          SetAvailableStyles(newFontFaceName);
          ResetStyles();
          if (!EnabledRegular) SetDefaultIfNoRegular();
          Font = newFontFaceName;
        }
      }
    }

    public FontWeight FontWeight
    {
      // A new converter is built on every read, and the empty setter throws away any value written
      // through a binding.
      get { return (FontWeight)new FontWeightConverter().Convert(Attribute, typeof(FontWeight), null, CultureInfo.CurrentCulture); }
      set { }
    }

    public FontStyle FontStyle
    {
      get { return (FontStyle)new FontStyleConverter().Convert(Attribute, typeof(FontStyle), null, CultureInfo.CurrentCulture); }
      set { }
    }

    public TextDecorationCollection TextDecorations
    {
      get { return (TextDecorationCollection)new TextDecorationConverter().Convert(Attribute, typeof(TextDecorationCollection), null, CultureInfo.CurrentCulture); }
      set { }
    }

    [PropertyUsedInHashCode]
    public int Size
    {
      get { return pointSize; }
      set
      {
        pointSize = value;

        OnPropertyChanged("Size");
      }
    }

    [PropertyUsedInHashCode]
    [ColumnProperties(ColumnFactoryType = typeof(FontStyleColumnFactory))]
    public string Style { get; set; }

    public com.torrimex.util.FontAttributes Attribute
    {
      get
      {
        return attribute;
      }
      set
      {
        attribute = value;
        OnPropertyChanged("Attribute");
      }

    }

    /// <summary>
    /// Builds a new list on each read: the eight angles from 0 to 315 in steps of 45.
    /// </summary>
    public ObservableCollection<ChoiceOption> OrientationsList
    {
      get { return CreateOrientationsList(); }
    }

    [ColumnProperties(ValueConverterType = typeof(FontOrientationConverter), ControlType = ControlTypes.ComboBox, ItemsSourceBindingPath = "Data.OrientationsList")]
    [PropertyUsedInHashCode]
    public int Orientation
    {
      get { return orientation; }
      set
      {
        orientation = value;
        OnPropertyChanged("Orientation");
      }
    }

    #region Private Members

    /// <summary>
    /// ConvertFromDllElement writes faceName and pointSize directly, which skips the Font and Size
    /// change notifications.
    /// </summary>
    private string faceName;
    private int pointSize;
    private int orientation;
    private bool bold;
    private bool italic;
    private bool underline;
    private bool strike;
    private com.torrimex.util.FontAttributes attribute;

    #endregion

    #region Bridge Methods

    internal Font ToFont()
    {
      // Resolves the font through the shared cache instance instead of building one here.
      return StudioFontsCache.GetInstance().Get(this);
    }

    /// <summary>
    /// Constructs from FontItem MgFont (Old Java Replica Object)
    /// </summary>
    /// <returns></returns>
    internal com.torrimex.util.MgFont ToMgFont()
    {
      //Entry id is 0 because style might not be defined yet also MgFont.EntryID is not needed
      return new com.torrimex.util.MgFont(0, Font, Size, Attribute,
                                                    Orientation, CharSet);
    }

    /// <summary>
    /// The reset goes through the setters, so a forced style survives it; for example, with
    /// MustBeItalic true, Italic stays true.
    /// </summary>
    private void ResetStyles()
    {
      Bold = false;
      Italic = false;
      Underline = false;
      Strike = false;
    }

    /// <summary>
    /// Looks the face up and falls back first to Microsoft Sans Serif from the list, then to a
    /// newly built LOGFONT. Any exception leaves the three flags as they were.
    /// </summary>
    private void SetAvailableStyles(string fontName)
    {
      var allLogFonts = LogFontsManager.AllLogicalFonts;
      LogFontWrapper logFontWrapper = allLogFonts.Find(fnt => fnt.LogFontFaceName == fontName);
      try
      {
        //In case font name from old fonts.xml doesn't exists (deleted) we inject default font
        if (logFontWrapper == null)
        {
          logFontWrapper = allLogFonts.Find(fnt => fnt.LogFontFaceName == "Microsoft Sans Serif");
          if (logFontWrapper == null)
          {
            // In case this is the first time the studio is installed, fonts are cached 
            // before the studio opens, which causes LogFontManager to recache the fonts
            logFontWrapper = new LogFontWrapper(new com.torrimex.win32.NativeWindowCommon.LOGFONT()
            {
              lfHeight = 8,
              lfFaceName = "Microsoft Sans Serif"
            });
          }
        }

        // Only a weight exactly equal to FW_BOLD sets the flag; any other weight, a heavier one
        // included, leaves it false.
        MustBeBold = logFontWrapper.LogFontWeight == (int)com.torrimex.win32.NativeWindowCommon.FW.FW_BOLD;
        // Only an italic byte of exactly 0xFF counts as forced italic.
        MustBeItalic = logFontWrapper.LogFontItalic == 0xFF;
        EnabledRegular = !MustBeBold && !MustBeItalic;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Applies the first forced style found; underline is used only when neither bold nor italic is
    /// forced.
    /// </summary>
    private void SetDefaultIfNoRegular()
    {
      if (MustBeBold)
        Bold = true;
      else if (MustBeItalic)
        Italic = true;
      else
        Underline = true;
    }

    private ObservableCollection<ChoiceOption> CreateOrientationsList()
    {
      ObservableCollection<ChoiceOption> gridOrientationList = new ObservableCollection<ChoiceOption>();
      var list = new List<int>();
      list.Add(0);
      list.Add(45);
      list.Add(90);
      list.Add(135);
      list.Add(180);
      list.Add(225);
      list.Add(270);
      list.Add(315);
      foreach (var orient in list)
      {
        // Each option uses the same number as its value and as its display text.
        gridOrientationList.Add(new ChoiceOption(orient, orient.ToString()));
      }

      return gridOrientationList;
    }
    #endregion //Bridge Methods

    /// <summary>
    /// Attribute is loaded before the four style setters read their flags from it. Because
    /// SetAvailableStyles runs last, those setters apply the previous forcing flags, which are
    /// false on a fresh instance.
    /// </summary>
    protected override void ConvertFromDllElement(StudioDllWrapper.FontItem dllElement)
    {
      Isn = dllElement.isn;
      Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
      faceName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.faceName);

      CharSet = dllElement.charSet;
      Attribute = (com.torrimex.util.FontAttributes)dllElement.attribute;
      pointSize = dllElement.pointSize;
      Orientation = dllElement.orientation;
      Bold = Attribute.HasFlag(com.torrimex.util.FontAttributes.FONT_BOLD);
      Italic = Attribute.HasFlag(com.torrimex.util.FontAttributes.FONT_ITALIC);
      Underline = Attribute.HasFlag(com.torrimex.util.FontAttributes.FONT_UNDERLINE);
      Strike = Attribute.HasFlag(com.torrimex.util.FontAttributes.FONT_STRIKE);
      SetAvailableStyles(faceName);
    }

    /// <summary>
    /// Attribute is cleared and rebuilt from the four style flags, so any other bits it held are
    /// dropped before it is written out.
    /// </summary>
    protected override void ConvertToDllElement(StudioDllWrapper.FontItem dllElement)
    {
      //Rebuilding the style flags stored in the Attribute, so that it can 
      //be saved in the StudioDllWrapper.FontItem object afterwards
      Attribute = (com.torrimex.util.FontAttributes)0;

      if (Bold)
        Attribute |= com.torrimex.util.FontAttributes.FONT_BOLD;
      if (Italic)
        Attribute |= com.torrimex.util.FontAttributes.FONT_ITALIC;
      if (Underline)
        Attribute |= com.torrimex.util.FontAttributes.FONT_UNDERLINE;
      if (Strike)
        Attribute |= com.torrimex.util.FontAttributes.FONT_STRIKE;

      dllElement.isn = Isn;
      // Both strings are copied into new CoTaskMem ANSI buffers, and the pointers go into the
      // native struct.
      dllElement.name = Marshal.StringToCoTaskMemAnsi(Name);
      dllElement.faceName = Marshal.StringToCoTaskMemAnsi(faceName);
      dllElement.charSet = CharSet;
      dllElement.attribute = (int)Attribute;
      dllElement.pointSize = Size;
      dllElement.orientation = Orientation;
    }

    #endregion

    public override ValidationRulesSet CreateValidationRulesSet()
    {
      return new FontValidationRulesSet(this);
    }

  }
}
