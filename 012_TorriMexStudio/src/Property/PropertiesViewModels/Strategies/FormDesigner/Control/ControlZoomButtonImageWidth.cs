/*
 * Zoom-button image width, read-only unless the zoom button is shown and its style is
 * BUTTON_GRAPHIC. A hidden button, or any other style, returns true whatever default is passed in.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlZoomButtonImageWidth : ControlStrategyBase, IPropertyReadOnly
    {

        DataElement.IPropertyListContainer container = null;

        public ControlZoomButtonImageWidth(DataElement.IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm,list)
        {
            this.container = container;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !list.ShowZoomButton || !(list.ZoomButtonStyle == com.torrimex.util.CtrlButtonTypeGui.BUTTON_GRAPHIC);
        }
    }
}
