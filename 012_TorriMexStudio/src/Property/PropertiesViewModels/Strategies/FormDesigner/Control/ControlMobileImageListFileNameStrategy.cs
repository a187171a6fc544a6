/*
 * Handles the mobile image list file name property. It is edited through a FileUIEditor for
 * PropType.MobileImageListFileName, configured with the rich-client file filter and the file-open
 * resource string.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlMobileImageListFileNameStrategy : ControlStrategyBase, IPropertyUIEditor
    {
        private IPropertyListContainer container;

        public ControlMobileImageListFileNameStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
            this.container = container;
        }


        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            // A new FileDialogData and editor are built on every call. The editor receives the
            // container that the constructor stored.
            FileDialogData extraData = new FileDialogData(FileDialogFilter.ForRichClient(), Resources.FileOpen_s
                );
            return new PropertiesViewModels.UIEditors.FileUIEditor(container, PropType.MobileImageListFileName) { extraData = extraData };
        }
    }

}
