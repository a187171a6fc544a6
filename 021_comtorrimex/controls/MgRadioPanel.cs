using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// A panel of radio buttons laid out in NumColumns columns; one button is selected
   /// (SelectedIndex) and choosing another raises SelectedIndexChanged.
   /// </summary>
   public class MgRadioPanel : Panel, IChoiceControl, IStyleProperties
   {
      int numColumns = 1;
      int selectedIndex = -1;
      Appearance appearance = Appearance.Normal;
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;

      public event EventHandler SelectedIndexChanged;

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      public int NumColumns
      {
         get { return numColumns; }
         set
         {
            numColumns = Math.Max(1, value);
            PerformLayout();
         }
      }

      /// <summary>the appearance of every button of the panel</summary>
      public Appearance Appearance
      {
         get { return appearance; }
         set
         {
            appearance = value;
            foreach (RadioButton button in Controls.OfType<RadioButton>())
               button.Appearance = value;
            PerformLayout();
         }
      }

      public int SelectedIndex
      {
         get { return selectedIndex; }
         set
         {
            if (value >= Controls.Count)
               value = Controls.Count - 1;
            for (int i = 0; i < Controls.Count; i++)
            {
               RadioButton button = Controls[i] as RadioButton;
               if (button != null)
                  button.Checked = i == value;
            }
            SetSelectedIndex(value);
         }
      }

      void SetSelectedIndex(int index)
      {
         if (index == selectedIndex)
            return;
         selectedIndex = index;
         if (SelectedIndexChanged != null)
            SelectedIndexChanged(this, EventArgs.Empty);
      }

      protected override void OnControlAdded(ControlEventArgs e)
      {
         base.OnControlAdded(e);
         RadioButton button = e.Control as RadioButton;
         if (button != null)
         {
            button.Appearance = Appearance;
            button.CheckedChanged += Button_CheckedChanged;
         }
      }

      protected override void OnControlRemoved(ControlEventArgs e)
      {
         base.OnControlRemoved(e);
         RadioButton button = e.Control as RadioButton;
         if (button != null)
            button.CheckedChanged -= Button_CheckedChanged;
         if (selectedIndex >= Controls.Count)
            SetSelectedIndex(Controls.Count - 1);
      }

      void Button_CheckedChanged(object sender, EventArgs e)
      {
         RadioButton button = (RadioButton)sender;
         if (button.Checked)
            SetSelectedIndex(Controls.IndexOf(button));
      }

      /// <summary>
      /// places the buttons column by column in equal cells, in order
      /// </summary>
      protected override void OnLayout(LayoutEventArgs levent)
      {
         base.OnLayout(levent);
         int count = Controls.Count;
         if (count == 0)
            return;
         int columns = Math.Min(NumColumns, count);
         int rows = (count + columns - 1) / columns;
         Rectangle area = DisplayRectangle;
         int cellWidth = area.Width / columns, cellHeight = area.Height / rows;
         for (int i = 0; i < count; i++)
         {
            int column = i / rows, row = i % rows;
            int x = RightToLeft == RightToLeft.Yes ? area.Right - (column + 1) * cellWidth : area.X + column * cellWidth;
            Controls[i].Bounds = new Rectangle(x, area.Y + row * cellHeight, cellWidth, cellHeight);
         }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         if (BorderRenderer.GetBorderWidth(BorderType) > 0)
            BorderRenderer.PaintBorder(e.Graphics, ClientRectangle, ForeColor, Style, false, BorderType);
      }
   }
}
