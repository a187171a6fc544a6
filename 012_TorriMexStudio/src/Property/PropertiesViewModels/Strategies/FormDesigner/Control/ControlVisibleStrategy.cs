/*
 * Supplies the Visible property's label through PropertyUtils. Read-only state follows
 * IsRouterOutlet when the model has that property, so a router outlet locks Visible; controls
 * without the property keep the default.
 */
using TorriMex.Studio.Forms;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {

    class ControlVisibleStrategy : ControlStrategyBase, IPropertyName, IPropertyReadOnly
    {
        public ControlVisibleStrategy(MagicPropListBase list, ControlPropertiesViewModel pvm)
            : base(pvm, list)
        {

        }

        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Visible);
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (!list.IsPropertyExistsInModel(PropType.IsRouterOutlet))
                return defaultReadOnly;
            else
                return list.IsRouterOutlet;
        }
    }
}
