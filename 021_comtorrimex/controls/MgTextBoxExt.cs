using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// An edit with a zoom button: the button stands inside the edit (BTN_IMAGE) or beside it
   /// (BTN_SUFFIX), on the right, or on the left for a right to left edit.
   /// </summary>
   public class MgTextBoxExt : UserControl
   {
      TextBox textBox;
      protected Button zoomButton;
      bool showZoomButton = true;
      bool isRTL;
      CtrlButtonTypeGui zoomButtonStyle = CtrlButtonTypeGui.BTN_SUFFIX;
      Image buttonImage;

      public MgTextBoxExt()
      {
         zoomButton = new Button { Text = "...", TabStop = false, FlatStyle = FlatStyle.System, UseVisualStyleBackColor = true };
         InitTextBox();
         SuspendLayout();
         Controls.Add(TextBox);
         Controls.Add(zoomButton);
         // SetFontForZoomButton is not called here: a subclass's version may need what its own
         // constructor sets up
         zoomButton.Font = Font;
         ResumeLayout();
      }

      /// <summary>the edit part; InitTextBox creates it</summary>
      [Browsable(false)]
      public TextBox TextBox
      {
         get { return textBox; }
         protected set { textBox = value; }
      }

      [Browsable(false)]
      public Button ZoomButton
      {
         get { return zoomButton; }
      }

      /// <summary>
      /// creates the edit part; a subclass puts its own edit here
      /// </summary>
      protected virtual void InitTextBox()
      {
         TextBox = new MgTextBox();
      }

      /// <summary>
      /// gives the zoom button its font (the control's font)
      /// </summary>
      protected virtual void SetFontForZoomButton()
      {
         zoomButton.Font = Font;
      }

      public bool ShowZoomButton { get { return showZoomButton; } set { showZoomButton = value; PerformLayout(); } }

      public CtrlButtonTypeGui ZoomButtonStyle
      {
         get { return zoomButtonStyle; }
         set
         {
            zoomButtonStyle = value;
            SetFontForZoomButton();
            PerformLayout();
         }
      }

      /// <summary>true when the button is as wide as a push button with "..." and not square</summary>
      public bool ZoomButtonUseButtonWidth { get; set; }

      public bool IsRTL { get { return isRTL; } set { isRTL = value; PerformLayout(); } }

      public Color ButtonFgColor { get { return zoomButton.ForeColor; } set { zoomButton.ForeColor = value; } }

      public Color ButtonBgColor { get { return zoomButton.BackColor; } set { zoomButton.BackColor = value; zoomButton.UseVisualStyleBackColor = false; } }

      /// <summary>image of the button; a button with an image shows no text</summary>
      public Image ButtonImage
      {
         get { return buttonImage; }
         set
         {
            buttonImage = value;
            zoomButton.BackgroundImage = value;
            zoomButton.BackgroundImageLayout = ImageLayout.Stretch;
            zoomButton.Text = value == null ? "..." : string.Empty;
         }
      }

      public void ResetZoomButtonColor()
      {
         zoomButton.ResetForeColor();
         zoomButton.ResetBackColor();
         zoomButton.UseVisualStyleBackColor = true;
      }

      /// <summary>
      /// width of the zoom button: the push button width of "..." in its font, or the height of
      /// the control for a square button
      /// </summary>
      public int GetZoomButtonWidth()
      {
         if (ZoomButtonUseButtonWidth)
            return ControlUtils.CalculateZoomPushButtonWidth(this, "...", zoomButton.Font);
         return Height;
      }

      public override string Text
      {
         get { return TextBox.Text; }
         set { TextBox.Text = value; }
      }

      protected override void OnFontChanged(EventArgs e)
      {
         base.OnFontChanged(e);
         TextBox.Font = Font;
         SetFontForZoomButton();
      }

      protected override void OnLayout(LayoutEventArgs e)
      {
         base.OnLayout(e);
         if (TextBox == null)
            return;
         int buttonWidth = ShowZoomButton ? Math.Min(GetZoomButtonWidth(), Width) : 0;
         zoomButton.Visible = ShowZoomButton;
         Rectangle client = ClientRectangle;
         if (IsRTL)
         {
            zoomButton.Bounds = new Rectangle(client.Left, client.Top, buttonWidth, client.Height);
            TextBox.Bounds = new Rectangle(client.Left + buttonWidth, client.Top, client.Width - buttonWidth, client.Height);
         }
         else
         {
            zoomButton.Bounds = new Rectangle(client.Right - buttonWidth, client.Top, buttonWidth, client.Height);
            TextBox.Bounds = new Rectangle(client.Left, client.Top, client.Width - buttonWidth, client.Height);
         }
         if (ZoomButtonStyle == CtrlButtonTypeGui.BTN_IMAGE)
            zoomButton.BringToFront();
      }
   }
}
