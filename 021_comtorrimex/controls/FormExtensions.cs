using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// Form helpers of the runtime's window properties.
   /// </summary>
   public static class FormExtensions
   {
      /// <summary>
      /// the WinForms border of a window of the border type: none, thin, 3D, dialog (fixed
      /// double or popup) or sizable; a dialog window never sizes
      /// </summary>
      public static FormBorderStyle BorderTypeToFormBorderStyle(this BorderType borderType, WindowType windowType, bool titleBar)
      {
         FormBorderStyle style;
         switch (borderType)
         {
            case BorderType.BT_NONE:
            case BorderType.BT_NO_BORDER:
            case BorderType.NoBorder:
            case BorderType.None:
               return FormBorderStyle.None;
            case BorderType.THIN:
            case BorderType.Single:
            case BorderType.BT_2D:
            case BorderType.PL_BORDER_FLAT:
            case BorderType.Dotted:
               style = FormBorderStyle.FixedSingle;
               break;
            case BorderType.BT_3D:
            case BorderType.FIXED_IN3D:
            case BorderType.Sunken:
               style = FormBorderStyle.Fixed3D;
               break;
            case BorderType.FIXED_DOUBLE:
            case BorderType.Popup:
               style = FormBorderStyle.FixedDialog;
               break;
            default:
               style = FormBorderStyle.Sizable;
               break;
         }
         if (style == FormBorderStyle.Sizable && (windowType == WindowType.DIALOG_WINDOW || windowType == WindowType.MODAL))
            style = FormBorderStyle.FixedDialog;
         return style;
      }

      /// <summary>
      /// sets the caption of the form (an empty caption with no title bar leaves no caption)
      /// </summary>
      public static void SetText(this Form form, string text)
      {
         form.Text = text ?? string.Empty;
      }
   }
}
