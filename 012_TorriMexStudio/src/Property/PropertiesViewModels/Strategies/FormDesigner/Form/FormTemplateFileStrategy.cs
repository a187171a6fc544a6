/*
 * Sets up a file-open dialog for picking a form's template file, registered under
 * PropType.Wallpaper. Browser forms get an HTML filter and every other model type gets an
 * all-files filter.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormTemplateFileStrategy : FileStrategy
    {
        private FormPropertiesViewModel viewModel;
        private MagicPropListBase list;
        
        public FormTemplateFileStrategy(IPropertyListContainer propertyListContainer, FormPropertiesViewModel viewModel, MagicPropListBase list) : base(propertyListContainer, PropType.Wallpaper)
        {
            this.viewModel = viewModel;
            this.list = list;
            string filter = "";

            ModelType modelType = list.ModelType;
            if (modelType == ModelType.FormBrowser)
            {
                filter = FileDialogFilter.ForHtmlType();
            }
            else
            {
                filter = FileDialogFilter.FilterAll();
            }            
            
            // extraData holds the dialog settings for the inherited FileStrategy: the chosen
            // filter, the FileOpen_s resource string and two flags set to true.
            extraData = new FileDialogData(filter, Resources.FileOpen_s, true, true);
        }
    }
}
