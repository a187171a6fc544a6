/*
 * Shows a picture editor in a modal dialog so a property editor can pick a picture. The
 * constructor builds the editor from the attribute and task in the extra data, ShowDialog displays
 * it, and SelectedItem reads the editor's current picture back.
 */
using System.Reflection;
using log4net;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Common.Forms;

namespace TorriMex.Studio.Program.Forms
{
    class ModifyPictureDialog : ISelectionDialog
    {
        private DialogWindow dialogWindow;
        private PictureEditor pictureEditor;

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ModifyPictureDialog(object initSelectedPicturePath, object extraData)
        {
            // A null initial selection becomes an empty path; any other value must be a string, or
            // the cast throws.
            var initialPicturePath = string.Empty;
            if (initSelectedPicturePath != null)
            {
                initialPicturePath = (string)initSelectedPicturePath;
            }

            log.Debug("Creating modify picture dialog window of type " + ((PictureExtraData)extraData).attribute);
            // extraData must be a PictureExtraData, or these casts throw.
            pictureEditor = PictureEditorFactory.GetPictureEditor(((PictureExtraData)extraData).attribute, ((PictureExtraData)extraData).task, initialPicturePath);

            var contentProvider = new PictureDialogRevertibleContentProvider(new PictureDialogProvider(pictureEditor, pictureEditor.Title));
            dialogWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow);
        }

        public bool? ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        /// <summary>
        /// Read from the editor on each access, whatever ShowDialog returned.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                log.Debug(@"picture dialog returns new picture """ + pictureEditor.PictData.Picture + @"""");
                return pictureEditor.PictData.Picture;
            }
        }
    }
}
