/*
 * Governs the tab width property. It is locked on tab controls that are not SysTabControl32, and
 * widths by tab text clear an expression on Multiline.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlTabControlTabsWidthStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public ControlTabControlTabsWidthStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (EnumsExtention.IsTab(list.ModelType) && !list.IsTabSysTabControl32())
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // This reads the list's current TabControlTabsWidth, not newValue. It resets
            // Multiline's expression only when GetPropertyExpression is above zero.
            if (list.TabControlTabsWidth == com.torrimex.util.TabControlTabsWidth.ByTabText && list.GetPropertyExpression(PropType.Multiline) > 0)
                list.ResetPropertyExpression(PropType.Multiline);
        }

    }
}
