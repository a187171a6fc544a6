/*
 * Hides the Sort property for every control. The view model and property list given to the base
 * are not read here.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlSortStrategy : ControlStrategyBase, IPropertyVisible
    {

        public ControlSortStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }
}
