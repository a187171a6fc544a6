using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlRefreshWhenHiddenStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlRefreshWhenHiddenStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm,list) { }

        /// <summary>
        /// Models without the router outlet property keep the default. Otherwise a router outlet
        /// locks this property.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // check if the control has the router outlet property
            if (!list.IsPropertyExistsInModel(PropType.IsRouterOutlet))
                return defaultReadOnly;

            // refresh when hidden is readonly if the control is 'Router'
            return list.IsRouterOutlet;
        }   
    }
}
