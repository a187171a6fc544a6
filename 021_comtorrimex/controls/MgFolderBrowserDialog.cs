using System;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Folder selection dialog of the runtime: the folder browser with a description, starting at
   /// SelectedPath, that may create new folders.
   /// </summary>
   public class MgFolderBrowserDialog : CommonDialog
   {
      readonly FolderBrowserDialog dialog = new FolderBrowserDialog { ShowNewFolderButton = true };

      public string Description
      {
         get { return dialog.Description; }
         set { dialog.Description = value ?? string.Empty; }
      }

      public string SelectedPath
      {
         get { return dialog.SelectedPath; }
         set { dialog.SelectedPath = value ?? string.Empty; }
      }

      public bool ShowNewFolderButton
      {
         get { return dialog.ShowNewFolderButton; }
         set { dialog.ShowNewFolderButton = value; }
      }

      public override void Reset()
      {
         dialog.Reset();
         dialog.ShowNewFolderButton = true;
      }

      protected override bool RunDialog(IntPtr hwndOwner)
      {
         return dialog.ShowDialog(new OwnerWindow(hwndOwner)) == DialogResult.OK;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
            dialog.Dispose();
         base.Dispose(disposing);
      }

      class OwnerWindow : IWin32Window
      {
         public OwnerWindow(IntPtr handle)
         {
            Handle = handle;
         }

         public IntPtr Handle { get; private set; }
      }
   }
}
