/*
 * Zoom-button image file property. It is editable only while the zoom button is shown with the
 * graphic button style. Its editor opens a file dialog filtered to the supported image types and
 * writes the chosen file to ZoomButtonImageFile on the container.
 */
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Properties;
using System.Drawing.Design;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlZoomButtonImageFileStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor
    {
        DataElement.IPropertyListContainer container = null;
        public ControlZoomButtonImageFileStrategy(DataElement.IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { this.container = container; }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !list.ShowZoomButton ||  !(list.ZoomButtonStyle == com.torrimex.util.CtrlButtonTypeGui.BUTTON_GRAPHIC);
        }

        public UITypeEditor GetEditor()
        {
            Program.Forms.FileDialogData extraData = new Program.Forms.FileDialogData(FileDialogFilter.AllImageSuppoted(), Resources.FileOpen_s);
            // The container passed to the constructor must be set, because the editor writes the
            // property through it.
            return new FileUIEditor(container, PropType.ZoomButtonImageFile) { extraData = extraData };
        }
    }
}
