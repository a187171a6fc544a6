/*
 * When Raise At changes to TaskInFocus, AllowParking is cleared. Outside the model this happens
 * only if the control has data and AllowParking has no expression (0); in the model it happens
 * whenever AllowParking is set. Other RaiseAt values leave AllowParking unchanged.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlRaiseAtStrategy: ControlStrategyBase, ISetPropertyData
    {
        private IPropertyListContainer container;
        public ControlRaiseAtStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
            this.container = container;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // newValue is unboxed straight to RaiseAt, so it must be that enum type.
            if ((RaiseAt)newValue == RaiseAt.TaskInFocus)
            {
                if (!(container.PropertiesViewModel.IsModel))
                {
                    if (container.PropList.Data != null && list.GetPropertyExpression(PropType.AllowParking) == 0)
                    {
                        container.PropList.AllowParking = false;
                    }

                }
                else if (list.AllowParking)//for fixing bug #705715 - for model only - using container when working on model location will be "/" and not the component
                    container.PropList.AllowParking = false;
            }
        }

    }
}
