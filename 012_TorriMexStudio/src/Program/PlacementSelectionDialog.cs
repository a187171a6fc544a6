using TorriMex.Studio.Forms;
using TorriMex.Common.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program
{
    public class PlacementSelectionDialog : ISelectionDialog
    {
        private readonly DialogWindow dialogWindow;
        private readonly IDialogContentProvider contentProvider;

        public PlacementSelectionDialog(PlacementEditor presenter)
        {
            // The OK/Cancel provider holds the editor and the title, and the placement provider
            // wraps it.
            contentProvider = new OKCancelContentProvider(null)
                                  {
                                      ContentPresenter = presenter, Title = Resources.ControlPlacement_s
                                  };

            dialogWindow = new DialogWindow(
                    new PlacementEditorContentProvider(contentProvider),
                    (System.IntPtr)ProjectManager.VsMainWindow,
                    false,
                    System.Windows.WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        /// <summary>
        /// If the value was not changed, the original value is returned instead of PlacementData,
        /// whatever the dialog result was.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                var content = (PlacementEditor)contentProvider.ContentPresenter;

                if (content.ValueWasChanged == false)
                    return content.OriginalValue;

                return content.PlacementData;
            }
        }
    }
}
