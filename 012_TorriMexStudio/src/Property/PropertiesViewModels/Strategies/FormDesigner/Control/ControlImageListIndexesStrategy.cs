/*
 * Locks the image list indexes property on tab controls that are not SysTabControl32, or when more
 * than one component is selected on the form. Non-tab controls stay editable.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlImageListIndexesStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        private IPropertyListContainer container;

        public ControlImageListIndexesStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (EnumsExtention.IsTab(list.ModelType))
            {
                if (!list.IsTabSysTabControl32())
                {
                    isReadOnly = true;
                }
                // The parent form's selection is read only when the container is a ControlData. A
                // count above one returns true at once, whatever the tab kind.
                if (container is Program.Forms.ControlData && (((Program.Forms.ControlData)container).ParentForm.GetSelectedComponentsData.Invoke()).Count > 1)
                {
                    return true;
                }
            }

            return isReadOnly;
        }
    }
}
