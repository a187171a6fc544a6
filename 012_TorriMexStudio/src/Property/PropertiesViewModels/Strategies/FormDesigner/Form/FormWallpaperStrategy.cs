/*
 * Configures the file-open dialog for a form's wallpaper, choosing the file filter from the form's
 * model type. The container is taken from the view model itself.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormWallpaperStrategy : FileStrategy
    {
        private FormPropertiesViewModel viewModel;
        private MagicPropListBase list;
        
        public FormWallpaperStrategy(FormPropertiesViewModel viewModel, MagicPropListBase list) : base(viewModel.Container, PropType.Wallpaper)
        {
            this.viewModel = viewModel;
            this.list = list;
            string filter = "";

            // HTML forms get the HTML filter, rich client and browser forms get the rich client
            // filter, and every other model type gets the supported-image filter.
            switch (list.ModelType)
            {
                case ModelType.FormHtml:
                    filter = FileDialogFilter.ForHtmlType();
                    break;

                case ModelType.FormRichClient:
                case ModelType.FormBrowser:
                    filter = FileDialogFilter.ForRichClient();
                    break;

                default:
                    filter = FileDialogFilter.AllImageSuppoted();
                    break;
            }

            extraData = new FileDialogData(filter, Resources.FileOpen_s, true, true);
        }
    }
}
