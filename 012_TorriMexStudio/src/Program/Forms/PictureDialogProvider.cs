/*
 * Dialog content provider for editing a picture string in a PictureEditor. It remembers the
 * picture at open time to report whether it changed. Before accepting, it pushes the focused text
 * box's value into its binding. Accept is blocked with an error box when the picture is longer
 * than 30 characters.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Program.Forms
{
    internal class PictureDialogProvider : TorriMex.Studio.Forms.Dialog.DialogContentProviderBase
    {
        private PictureEditor pictureEditor;
        private string oldPicture;

        public PictureDialogProvider(Control ContentPresenter, string Title)
        : base(ContentPresenter, Title)
        {
            // The content presenter must be a PictureEditor, or the cast throws
            // InvalidCastException.
            pictureEditor = (PictureEditor)ContentPresenter;
            oldPicture = pictureEditor.PictData.Picture;
        }

        public override  bool DataIsDirty
        {
            get
            {
                // String.Equals(string) is ordinal and case-sensitive, so changing "X" to "x"
                // counts as dirty.
                if (!pictureEditor.PictData.Picture.Equals(oldPicture))
                    return true;
                return false;
            }
        }

        public override bool CommitCurrentEdit()
        {
            // Pushes the focused text box's text into its bound source, so the length check below
            // reads what was just typed.
            TextBox tb = Keyboard.FocusedElement as TextBox;
            if (tb != null)
                UIUtils.UpdateBoundSource(tb); 
            return true;
        }

        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == CommonCommands.AcceptCommand)
            {
                CommitCurrentEdit();
                // A 31-character picture shows the error and prevents accept; 30 characters pass.
                // Every other command goes straight to the base.
                if (pictureEditor.PictData.Picture.Length > 30)
                {
                    MgMessageBox.ErrorBox(string.Format(Studio.Properties.Resources.ErrorStringIsTooLong_s, pictureEditor.PictData.Picture.Length, 30));
                    return CommandResult.AcceptWasPrevented;  
                }                       
            }
            return base.ExecuteCommand(d, cmd);
        }
    }
}
