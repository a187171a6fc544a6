/*
 * Raise-event task line whose data object is a RaiseEvent. Setting a new trigger type replaces the
 * whole trigger with a new TriggerClass, subscribes to it and clears the cached validation rule
 * set. Trigger_PropChange keeps the immediate flag consistent with the trigger: it is false for an
 * internal event with a non-zero code and true otherwise. The trigger-type displayer and the
 * property factory are both created on first use and then reused. The displayer's items come from
 * a static list of four trigger types that all instances share.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using System.Collections.Generic;
using System.ComponentModel;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;

namespace TorriMex.Studio.Program.Logic.Operation
{
    public class LogicRaiseEventOperation : LogicTaskOperation
    {
        #region Constructor
        public LogicRaiseEventOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
        }
        #endregion

        /// <summary>
        /// Converter for the ComboBox of TriggerType
        /// </summary>
        private EnumDisplayer triggerTypeComboBoxItems;
        public EnumDisplayer TriggerTypeComboBoxItems
        {
            get
            {
                // Built on first read and reused afterwards, since the static item list never
                // changes.
                if (triggerTypeComboBoxItems == null)
                {
                    triggerTypeComboBoxItems = TaskUtils.CreateEnumDisplayer(typeof(TriggerType), comboBoxItems);
                }
                return triggerTypeComboBoxItems;
            }
        }

        /// <summary>
        /// Return the RaiseEvent data object of this task operation
        /// </summary>
        public RaiseEvent RaiseEvent
        {
            get { return (RaiseEvent)(object)DataObject; }
        }

        /// <summary>
        /// TriggerType property for View
        /// </summary>
        public TriggerType TriggerType
        {
            get { return RaiseEvent.Trigger.TriggerType; }
            set
            {
                // A new trigger is created when none exists or the type differs. Replacing it
                // drops the settings of the previous trigger, such as its internal event code.
                if ((RaiseEvent.Trigger == null) || (RaiseEvent.Trigger.TriggerType != value))
                {
                    RaiseEvent.Trigger = new TriggerClass(Task);
                    // Subscribing before the type is assigned lets that assignment reach
                    // Trigger_PropChange if the trigger raises a change for it.
                    RaiseEvent.Trigger.PropertyChanged += Trigger_PropChange;
                    RaiseEvent.Trigger.TriggerType = value;
                    // Clears the cached rule set so it is not reused with the replaced trigger.
                    validationRulesSet = null;
                    OnPropertyChanged("TriggerType");
                }
            }
        }

        private void Trigger_PropChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "InternalEventCode" || e.PropertyName == "TriggerType")
            {
                // Example: INTERNAL_EVENT with code 5 and the flag set clears the flag.
                // SYSTEM_EVENT with the flag cleared sets it. INTERNAL_EVENT with code 0 counts as
                // the second case, so a cleared flag is set again.
                if (RaiseEvent.Trigger.TriggerType == TriggerType.INTERNAL_EVENT
                    && RaiseEvent.Trigger.InternalEventCode != 0
                    && RaiseEvent.ImmediateYNExpression.TrueFalse == true)
                {
                    RaiseEvent.ImmediateYNExpression.TrueFalse = false;
                }
                else if (RaiseEvent.ImmediateYNExpression.TrueFalse == false
                    && !(RaiseEvent.Trigger.TriggerType == TriggerType.INTERNAL_EVENT && RaiseEvent.Trigger.InternalEventCode != 0))
                {
                    RaiseEvent.ImmediateYNExpression.TrueFalse = true;
                }
            }
        }
               

        /// <summary>
        /// is the Arguments in this task operation is the default (empty)?
        /// </summary>
        public bool ArgumentsIsDefault
        {
            // True only when the event carries no arguments.
            get { return RaiseEvent.ArgumentList.Count == 0; }
        }

        #region NewTaskLine

        public override LogicOperationType GetLogicOperationType()
        {
            return LogicOperationType.RAISE;
        }

        #endregion

        #region TaskLineAbs Members

        public override INotifyPropertyChanged CreateDataObject()
        {
            return new RaiseEvent(Task);
        }

        #region IEditableTaskLine Members

        public override ModelType PropertyListModel
        {
            get { return ModelType.TaskruleRaiseEvent; }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get 
            {
                // Created once per line and reused afterwards.
                if (propertyFactory == null)
                {
                    propertyFactory = new LogicRaiseEventPropertyFactory(this);
                }
                return propertyFactory; 
            }
        }

        public override string ObjectType
        {
            get { return Studio.Properties.Resources.RaiseEvent_s; }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new LogicRaiseEventOperationPropertiesValidator(this);
        }
        #endregion
        #endregion
        
        /// <summary>
        /// Return ArgumentsDialogData from RaiseEvent
        /// </summary>
        public ArgumentsDialogData GetArgumentsDialogData()
        {
            // Arguments come from the event's list and the trigger's event reference. This
            // requires Trigger to be set.
            return new ArgumentsDialogData(RaiseEvent.ArgumentList, Task, RaiseEvent.Trigger.EventReference, null, Task, 0);
        }

        /// <summary>
        /// One list shared by every instance, which fixes the trigger types offered and their
        /// order.
        /// </summary>
        private static List<object> comboBoxItems = new List<object> 
            { 
                TriggerType.SYSTEM_EVENT,
                TriggerType.INTERNAL_EVENT,
                TriggerType.USER_EVENT,
                TriggerType.PUBLIC_EVENT
            };
    }
}
