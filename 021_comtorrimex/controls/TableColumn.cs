using System;
using System.ComponentModel;
using System.Drawing;
using Controls.com.torrimex.support;

namespace com.torrimex.controls
{
   /// <summary>
   /// A column of a TableControl: its width, and the title shown for it in the table's header.
   /// </summary>
   [DesignTimeVisible(false)]
   public class TableColumn : Component
   {
      int width = 75;
      string text = string.Empty;
      string name;
      Font font;
      FontDescription fontDescription;
      int fontOrientation;
      Color fgColor = SystemColors.ControlText;
      Color bgColor = Color.Empty;
      ContentAlignment contentAlignment = ContentAlignment.MiddleLeft;

      /// <summary>raised when the width changes</summary>
      public event EventHandler WidthChanged;

      /// <summary>raised when the column's title is clicked</summary>
      public event EventHandler ClickHandler;

      /// <summary>the table that holds the column</summary>
      [Browsable(false)]
      public TableControl TableControl { get; internal set; }

      /// <summary>position of the column in the table, -1 when it is in none</summary>
      [Browsable(false)]
      public int Index
      {
         get { return TableControl != null ? TableControl.Columns.IndexOf(this) : -1; }
      }

      public string Name
      {
         get { return name ?? (Site != null ? Site.Name : string.Empty); }
         set { name = value; }
      }

      public int Width
      {
         get { return width; }
         set
         {
            value = Math.Max(0, value);
            if (width == value)
               return;
            width = value;
            if (TableControl != null)
               TableControl.OnColumnChanged(this, true);
            if (WidthChanged != null)
               WidthChanged(this, EventArgs.Empty);
         }
      }

      /// <summary>the title</summary>
      public string Text
      {
         get { return text; }
         set { text = value ?? string.Empty; Refresh(); }
      }

      public Font Font
      {
         get { return font ?? (TableControl != null ? TableControl.Font : SystemFonts.DefaultFont); }
         set { font = value; fontDescription = null; Refresh(); }
      }

      [Browsable(false)]
      public FontDescription FontDescription
      {
         get { return fontDescription ?? (fontDescription = new FontDescription(Font)); }
         set
         {
            fontDescription = value;
            font = value != null ? value.Font : null;
            Refresh();
         }
      }

      public int FontOrientation { get { return fontOrientation; } set { fontOrientation = value; Refresh(); } }

      /// <summary>colour of the title</summary>
      public Color FgColor { get { return fgColor; } set { fgColor = value; Refresh(); } }

      /// <summary>background of the title; empty takes the table's title colour</summary>
      public Color BgColor { get { return bgColor; } set { bgColor = value; Refresh(); } }

      /// <summary>alignment of the title</summary>
      public ContentAlignment ContentAlignment { get { return contentAlignment; } set { contentAlignment = value; Refresh(); } }

      void Refresh()
      {
         if (TableControl != null)
            TableControl.OnColumnChanged(this, false);
      }

      internal void OnClick()
      {
         if (ClickHandler != null)
            ClickHandler(this, EventArgs.Empty);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && TableControl != null)
            TableControl.Columns.Remove(this);
         base.Dispose(disposing);
      }

      public override string ToString()
      {
         return Name;
      }
   }
}
