namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlDefaultOutletStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlDefaultOutletStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm,list) { }

        /// <summary>
        /// Ignores defaultReadOnly. The property is editable exactly when the control is a router
        /// outlet.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            // the outlet is readonly if the "is Router Outlet" is false
            if (!list.IsRouterOutlet)
                readOnly = true;

            return readOnly;
        }
    }
}
