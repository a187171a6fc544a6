using System;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Holds an MgComboBox so that the control can be given any height: the combo box fills the
   /// width and takes what height it can.
   /// </summary>
   public class MgFlexiHeightComboBox : Panel, IChoiceControl
   {
      public MgFlexiHeightComboBox()
      {
         MgComboBox = new MgComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
         MgComboBox.SelectedIndexChanged += (s, e) => OnSelectedIndexChanged(e);
         Controls.Add(MgComboBox);
      }

      public MgComboBox MgComboBox { get; private set; }

      public event EventHandler SelectedIndexChanged;

      public int SelectedIndex
      {
         get { return MgComboBox.SelectedIndex; }
         set { MgComboBox.SelectedIndex = value; }
      }

      protected virtual void OnSelectedIndexChanged(EventArgs e)
      {
         if (SelectedIndexChanged != null)
            SelectedIndexChanged(this, e);
      }

      protected override void OnLayout(LayoutEventArgs levent)
      {
         base.OnLayout(levent);
         MgComboBox.Bounds = new System.Drawing.Rectangle(0, 0, ClientSize.Width, MgComboBox.Height);
         if (MgComboBox.Is3DResizableComboBox || MgComboBox.DrawMode != DrawMode.Normal)
            MgComboBox.SetItemHeight(ClientSize.Height);
      }
   }
}
