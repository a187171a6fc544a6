using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Combo box whose height can be set: a resizable (3D) or owner drawn combo takes its height
   /// from its item height.
   /// </summary>
   public class MgComboBox : ComboBox, IChoiceControl
   {
      bool is3DResizableComboBox;

      /// <summary>true for a rich client combo box whose height follows the control's height</summary>
      public bool Is3DResizableComboBox
      {
         get { return is3DResizableComboBox; }
         set
         {
            is3DResizableComboBox = value;
            if (value && DrawMode == DrawMode.Normal)
               DrawMode = DrawMode.OwnerDrawFixed;
         }
      }

      /// <summary>
      /// makes the combo box height pixels high (the edit part is the item height plus the frame)
      /// </summary>
      public void SetItemHeight(int height)
      {
         int frame = Height - ItemHeight;
         if (frame < 0)
            frame = 6;
         if (height - frame > 0)
            ItemHeight = height - frame;
      }

      protected override void OnDrawItem(DrawItemEventArgs e)
      {
         e.DrawBackground();
         if (e.Index >= 0 && e.Index < Items.Count)
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds,
                                  (e.State & DrawItemState.Selected) != 0 ? System.Drawing.SystemColors.HighlightText : ForeColor,
                                  TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
         e.DrawFocusRectangle();
         base.OnDrawItem(e);
      }
   }
}
