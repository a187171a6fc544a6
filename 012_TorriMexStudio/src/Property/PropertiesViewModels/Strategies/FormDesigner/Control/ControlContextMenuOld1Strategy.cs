/*
 * Keeps the ContextMenuOld1 property hidden whatever default visibility is passed in. Its display
 * name comes from PropertyUtils for the current view model.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlContextMenuOld1Strategy : ControlStrategyBase, IPropertyName, IPropertyVisible
    {
        public ControlContextMenuOld1Strategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.ContextMenuOld1);
        }


        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }
}
