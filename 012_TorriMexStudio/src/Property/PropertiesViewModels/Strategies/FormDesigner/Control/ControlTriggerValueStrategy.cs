/*
 * Handles the Trigger Value property: a trigger editor bound to the view model's container, a
 * read-only display converter, and a shown value that depends on the trigger type. For control
 * events the value is the referenced user event's description; for other types it is the stored
 * TriggerValue. SetData runs the base update, then in web client tasks adjusts the first parameter
 * of a route event.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Program;
using System.Linq;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {
    class ControlTriggerValueStrategy : ControlTriggerBasedPropertiesStrategy, IPropertyUIEditor, IPropertyReadOnly, IPropertyDisplay, IGetPropertyValue
    {

        /// <summary>
        /// Evaluated on each access, so it always follows the view model's current container.
        /// </summary>
        IPropertyListContainer container => viewModel.Container;

        public ControlTriggerValueStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        public UITypeEditor GetEditor()
        {
            return new TriggerClassUIEditor(container, PropType.Trigger);
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Locks when there is no trigger or its type is NO_TRIGGER or RUNTIME_PROPERTY. The
            // direct casts require a non-null trigger to be a TriggerClass.
            return list.Trigger == null || ((TriggerClass)list.Trigger).TriggerType == TriggerType.NO_TRIGGER ||
                    ((TriggerClass)list.Trigger).TriggerType == TriggerType.RUNTIME_PROPERTY;
        }

        public TypeConverter GetConverter()
        {
            return new ReadOnlyDisplayConverter();
        }

        public object GetPropertyValue(bool specialDisplay)
        {
            TriggerClass trigger = list.Trigger as TriggerClass;
            if (trigger != null && trigger.TriggerType == TriggerType.CONTROL_EVENT)
            {
                // The cast assumes the referenced element is a UserEvent. If it is null but a
                // component is referenced, a component resource string is shown; with neither,
                // null is returned.
                UserEvent ue = (UserEvent)trigger.EventReference.ReferencedElement;
                if (ue != null)
                {
                    return ue.Description;
                }
                else if (!trigger.EventReference.ComponentReference.IsKeyEmpty)
                {
                    return Resources.Component_s;
                }
                else
                    return null;
            }
            else
                return list.GetPropertyValue(PropType.TriggerValue);
        }

        public override void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The base update runs first, so the trigger read below already holds the new value.
            base.SetData(oldValue, newValue, originatedFromPropertyGrid);
            if (viewModel.Task.IsTaskWebClient)
            {
                TriggerClass trigger = list.Trigger as TriggerClass;
                // For an internal WebclientRoute event with at least one parameter, the first
                // argument's Skip flag is cleared. The Parameters value is then pushed through
                // UpdateValue.
                if (trigger != null && trigger.TriggerType == TriggerType.INTERNAL_EVENT && trigger.InternalEventCode == Events.WebclientRoute)
                {
                    Program.Arguments.ArgumentList customEventArgList = list.Parameters as Program.Arguments.ArgumentList;
                    if (customEventArgList != null && customEventArgList.Count >= 1)
                    {
                        customEventArgList.GetArgumentList().First().Skip = false;
                        ((MagicPropList)list).UpdateValue(PropType.Parameters);//update FormDesignerViewModel to update the undo/redo
                    }
                }
            }
            
        }

    }
}
