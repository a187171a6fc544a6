/*
 * Makes auto drop-down read-only when the control does not allow parking or is not modifiable,
 * without using the default read-only state passed in.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlAutoDropDownStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlAutoDropDownStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return (!list.AllowParking || !list.Modifiable);
        }
    }
}
