/*
 * Zoom-button tooltip built on the control help strategy. It is read-only while the zoom button is
 * hidden, and otherwise follows the help strategy's own read-only rule.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlZoomButtonTooltipStrategy : ControlHelpStrategy
    {
        public ControlZoomButtonTooltipStrategy(DataElement.IPropertyListContainer container) : base(container, PropType.ZoomButtonTooltip) { }

        public override bool IsReadOnly(bool defaultReadOnly)
        {
            if (!container.PropList.ShowZoomButton)
            {
                return true;
            }
            return base.IsReadOnly(defaultReadOnly);
        }
    }
}
