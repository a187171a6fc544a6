using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
        /// <summary>
        /// Zoom button color, editable only while the zoom button is shown. Its selected index is
        /// read from list.ZoomButtonColor.
        /// </summary>
        class ControlZoomButtonColorStrategy : ControlColorStrategyBase, IPropertyReadOnly
    {

        public override long SelectedColorIndex
        {
            get
            {
                return list.ZoomButtonColor;
            }
        }


        public ControlZoomButtonColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(container, pvm, list, PropType.ZoomButtonColor) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !list.ShowZoomButton;
        }
    }
}
