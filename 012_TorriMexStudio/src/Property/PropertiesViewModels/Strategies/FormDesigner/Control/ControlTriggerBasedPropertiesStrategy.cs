/*
 * Keeps the trigger, trigger value and trigger type properties of a control inherited or broken as
 * one unit. Before a value is set, or when the grid breaks inheritance, BreakAll detaches all
 * three together. After a set, an owned trigger is pushed back with UpdateValue, and a reset
 * reinherits all three.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlTriggerBasedPropertiesStrategy : ControlStrategyBase, IBeforeSetPropertyData, ISetPropertyData, IResetProperty, IBreakProperty
    {
       
        public ControlTriggerBasedPropertiesStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            
        }
       
        public void BeforeSetData(object oldValue, object newValue)
        {
           BreakAll();
        }


        public virtual  void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // An inherited trigger is skipped. The cast requires the list to be a MagicPropList.
            if (!list.IsPropertyInherited(PropType.Trigger))
            {
                ((MagicPropList)list).UpdateValue(PropType.Trigger);
            }         
        }

        public void ResetValue()
        {
            list.ReInherit(PropType.Trigger);
            list.ReInherit(PropType.TriggerValue);
            list.ReInherit(PropType.TriggerType);
        }

        public void BreakProperty()
        {
            BreakAll();
        }

        private void BreakAll()
        {
            // Does nothing once Trigger is no longer inherited, so repeated calls change nothing.
            if (list.IsPropertyInherited(PropType.Trigger))
            {
                TriggerClass tTmp;
                // The inherited trigger is read before BreakProperty so its contents can be copied
                // into the property the control now owns.
                TriggerClass oTrigger = (TriggerClass)list.Trigger;
                list.BreakProperty(PropType.Trigger);
                if (oTrigger != null)
                {
                    // The clone is retargeted to this view model's task. With no inherited
                    // trigger, a new TriggerClass for the task is created instead.
                    tTmp = oTrigger.Clone();
                    tTmp.Task = viewModel.Task;
                }
                else
                {
                    tTmp = new TriggerClass(viewModel.Task);
                }
                list.SetPropertyValue(PropType.Trigger, tTmp);
                // The value and type properties are broken after the trigger, so all three end up
                // owned together.
                list.BreakProperty(PropType.TriggerValue);
                list.BreakProperty(PropType.TriggerType);
            }
        }
    }
}
