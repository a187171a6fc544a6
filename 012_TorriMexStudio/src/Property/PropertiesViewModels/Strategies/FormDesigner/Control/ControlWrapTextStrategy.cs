/*
 * Shows the wrap-text property only for group controls. The incoming default visibility is
 * overwritten rather than combined.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlWrapTextStrategy : ControlStrategyBase, IPropertyVisible
    {
        public ControlWrapTextStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsVisible(bool defaultVisibility)
        {
            if (list.IsGroupControl())
                defaultVisibility = true;
            else
                defaultVisibility = false;
            return defaultVisibility;
        }
    }
}
