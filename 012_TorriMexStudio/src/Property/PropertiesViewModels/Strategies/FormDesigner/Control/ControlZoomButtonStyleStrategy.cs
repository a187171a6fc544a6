/*
 * Zoom-button style is read-only whenever the zoom button is hidden, and editable otherwise,
 * whatever default read-only state is passed in.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlZoomButtonStyleStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlZoomButtonStyleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
           return !list.ShowZoomButton;
        }
    }
}
