/*
 * Handles the display list property. It is read-only for a .NET control with no data source
 * property, or when several components are selected on the form.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDisplayListStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        private IPropertyListContainer container;
        public ControlDisplayListStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The data-source check runs first. Next, editing is blocked when the container is a
            // ControlData whose parent form has more than one selected component. Failing both
            // checks falls back to defaultReadOnly.
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                return true;
            }
            if (container is ControlData && ((ControlData)container).ParentForm.GetSelectedComponentsData().Count > 1)
            {
                return true;
            }

            return defaultReadOnly;
        }
    }
}
