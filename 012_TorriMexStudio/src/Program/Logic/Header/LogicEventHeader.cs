/*
 * Defines the logic header for event handlers, where a Trigger on the Break decides which event
 * fires the unit. Changing TriggerType replaces the Trigger, drops the cached validation rules and
 * notifies the bound UI. Data-object change notifications are rerouted through
 * dataObject_PropertyChanged. The combo-box item properties compute the choices allowed for
 * trigger type, scope and engine directive. ConvertFromDllElement runs the base conversion first,
 * then subscribes to the Break's own changes, which UnregisterEventHandlers undoes. Filter limits
 * what the property grid offers for ControlName and Literal, and hides task headers.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Programs;
using System.ComponentModel;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Logic.Header
{
    public class LogicEventHeader : LogicTaskHeader
    {
        /// <summary>
        /// Static list shared by every instance: these are the only engine directives offered when
        /// the trigger type is ERROR.
        /// </summary>
        static private List<object> engineDirectErrorOptions = new List<object>()
            { EngineDirect.ePrint,
                                                                                            EngineDirect.eSleep,
                                                                                            EngineDirect.eStop,
                                                                                            EngineDirect.eGotoField,
                                                                                            EngineDirect.eGotoForm,
                                                                                            EngineDirect.eOpenFile};
        /// <summary>
        /// Property types exposed through VirtualPropertiesPartialCollection. Each one has a
        /// binding path in LogicEventHeaderPropertyFactory.
        /// </summary>
        static private HashSet<PropType> props = new HashSet<PropType>()
        {PropType.Condition,
                                                                                             PropType.ControlName,
                                                                                             PropType.Text,
                                                                                             PropType.ErrorMessage,
                                                                                             PropType.ErrorDirective,
                                                                                             PropType.Propagate,
                                                                                             PropType.Scope,
                                                                                             PropType.Trigger,
                                                                                             PropType.Description,
                                                                                             PropType.ExecuteOn,
                                                                                             PropType.LogicUnit
                                                                                             };

        public LogicEventHeader(Task task) : base(task) { }

        public TriggerClass Trigger
        {
            get
            {
                return Break.Trigger;
            }
            set
            {
                Break.Trigger = value;
            }
        }

        public TaskElementReference EventReference{
            get 
            {
                // Reads through the Trigger property, so it reflects whatever TriggerClass the
                // Break currently holds.
                return Trigger.EventReference;
            }
        }

        [PropertyUsedInHashCode]
        public TriggerType TriggerType
        {
            get
            {
                return Break.Trigger.TriggerType;
            }
            set
            {
                // A new TriggerClass is built only when there is no trigger or its type differs.
                // Setting the same type leaves the existing trigger and its event data untouched.
                if (Break.Trigger == null || Break.Trigger.TriggerType != value)
                {
                    Break.Trigger = new TriggerClass(Task) { TriggerType = value };
                    validationRulesSet = null; // reset as it depends on trigger type
                    OnPropertyChanged("TriggerType");
                    OnPropertyChanged("Trigger");
                    // EngineDirItems depends on whether the type is ERROR, so its choices must be
                    // recomputed.
                    OnPropertyChanged("EngineDirItems");
                }
            }
        }


        [PropertyUsedInHashCode]
        public string EventDesc
        {
            get
            {
                // Derived entirely from the trigger; the empty setter means writes through this
                // property are ignored.
                return Break.Trigger.GetTriggerValue();
            }
            set
            {               
            }

        }

        [PropertyUsedInHashCode]
        public string ControlName
        {
            get
            {
                return Break.Text;
            }
            set
            {
                // Naming a control while the scope is SelfAndDescendants narrows the scope to
                // SelfOnly. Clearing the name leaves the scope as it is.
                if (!string.IsNullOrWhiteSpace(value) && 
                    Break.Scope == BrkScope.eBrkScopeSelfAndDescendants)
                {
                    Break.Scope = BrkScope.eBrkScopeSelfOnly;
                }
                // Blank or whitespace input is stored as null. For example, "  " becomes null, so
                // OnControlIsDefault then reports true.
                Break.Text = string.IsNullOrWhiteSpace(value) ? null : value;
                OnPropertyChanged("ControlName");
            }
        }

        public bool OnControlIsDefault
        {
            get
            {
                // True when no control is named, whether Text is null or empty.
                return string.IsNullOrEmpty(Break.Text);
            }
        }

        void RegisterEventHandlers()
        {
            // Subscribed from ConvertFromDllElement. UnregisterEventHandlers must remove it, or
            // the Break keeps a reference to this header.
            Break.PropertyChanged += brk_PropertyChanged;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // Runs after the base unregistration and detaches the handler attached in
            // RegisterEventHandlers.
            Break.PropertyChanged -= brk_PropertyChanged;
        }

        /// <summary>
        /// Only Text changes on the Break are relayed, and they are raised under the name
        /// "OnControlIsDefault".
        /// </summary>
        void brk_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(PropType.Text.ToString()))
            {
                OnPropertyChanged("OnControlIsDefault");
            }
        }

        public override LogicHeaderType Logic_GetLogicHeaderType
        {
            get
            {
                return LogicHeaderType.Event;
            }
        }

       public EnumDisplayer TriggerTypeComboBoxItems
        {
			get {
                    // Built fresh on every read. It lists seven trigger types in a fixed order for
                    // the combo box.
                    List<Object> objs = new List<Object>();
                    objs.AddRange(new Object[] { TriggerType.ON, 
                                                 TriggerType.IF, 
                                                 TriggerType.WITH,
                                                 TriggerType.ONENGINE,
                                                 TriggerType.ONFILE,
                                                 TriggerType.ERROR,
                                                 TriggerType.AFTERERROR});		
					return TaskUtils.CreateEnumDisplayer(typeof(TriggerType),objs);
			}
        }

        public EnumDisplayer ScopeComboBoxItems
        {
            get
            {
                return CalculateScopeComboBoxItems();
            }
        }

        protected EnumDisplayer CalculateScopeComboBoxItems()
        {
            List<Object> objs = new List<Object>();

            objs.Add(BrkScope.eBrkScopeSelfOnly);
            objs.Add(BrkScope.eBrkScopeSelfAndDescendants);

            // HomeTask scope is offered only when the task is the main program; other tasks see
            // just the two Self options.
            if (Task.IsMainProgram)
            {
                objs.Add(BrkScope.eBrkScopeHomeTask);
            }

            return TaskUtils.CreateEnumDisplayer(typeof(BrkScope), objs);

        }

        public EnumDisplayer EngineDirItems
        {
            get
            {
                // Stays null unless the trigger is ERROR. For other triggers, CreateEnumDisplayer
                // receives null instead of the restricted list.
                List<Object> objs = null;

                if (TriggerType == TriggerType.ERROR)
                {
                    objs = engineDirectErrorOptions;
                }

				return TaskUtils.CreateEnumDisplayer(typeof(EngineDirect), objs);
            }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                return props;
            }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                if (propertyFactory == null)
                {
                    propertyFactory = new LogicEventHeaderPropertyFactory(this);
                }
                return propertyFactory;
            }
        }


        protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {

                // A new trigger can change which control and properties apply, so the control name
                // is re-announced and the cached properties are cleared before PropList is
                // refreshed.
                case "TriggerType":                    
                case "Trigger":
                    OnPropertyChanged("ControlName");
                    ClearProperties(true);
                    OnPropertyChanged("PropList");
                    break;

                case "EventReference":
                    // Forwards the current event reference of the Break's trigger to the
                    // registered change delegate.
                    PropertyChangeDelegate(this, "EventReference", Break.Trigger.EventReference);
                    break;


                case "EventName":
                    // An empty event name is not forwarded.
                    if (!string.IsNullOrEmpty(Break.Trigger.EventName))
                        PropertyChangeDelegate(this, "EventName", Break.Trigger);
                    break;

                default:
                    // All other property names go to the base handling.
                    base.dataObject_PropertyChanged(sender, e);
                    break;

            }
        }

        public override string ObjectType
        {
            get
            {
                return Resources.Event_s;
            }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new LogicEventHeaderValidationRulesSet(this);
        }
        
        public override bool Filter(object obj, string propertyName)
        {
            if (propertyName == PropType.ControlName.ToString())
            {
                if (obj is DisplayForm)
                {
                    DisplayForm displayForm = (DisplayForm)obj;
                    // A form is offered only when its interface type matches the task's client
                    // kind: rich client, online, or browser.
                    if (displayForm.InterfaceType == ModelType.FormRichClient && Task.IsTaskRichClient
                        || displayForm.InterfaceType == ModelType.FormGui0 && Task.IsTaskOnLine
                        || displayForm.InterfaceType == ModelType.FormBrowser && Task.IsTaskBrowser)
                    {
                        return true;
                    }

                    return false;
                }
                else if (obj is ControlData)
                {
                    // Any control that is not a subform is accepted. This is looser than the
                    // control header's filter.
                    return !((ControlData)obj).IsSubForm;
                }
            }
            else if (propertyName.Equals("Literal") && obj is DisplayedVariableItem)
            {
                DisplayedVariableItem dvi = (DisplayedVariableItem)obj;
                // For Literal, a variable is kept only if it has a field, does not come from
                // logic, and that field's attribute is BLOB_VECTOR.
                if (dvi.Fld == null || dvi.IsFromLogic ||
                    dvi.Fld.Attr != StorageAttributeType.BLOB_VECTOR)
                {
                    return false;
                }
            }
            else if (obj is TaskHeader) //variable task header - don't show
            {
                // For other property names, variable task headers are hidden.
                return false;

            }

            return true;
        }

        protected override void ConvertFromDllElement(TASK_LINE_INFO dllElement)
        {
            // The base conversion runs first. The Break handler and the EventReference
            // value-setter callback are then registered on the converted line.
            base.ConvertFromDllElement(dllElement);
            RegisterEventHandlers();
            RegisterValueSetterCallback(x => ((LogicEventHeader)x).EventReference);
        }

        public bool OnControlIsVisible
        {
            get
            {
                // The control field is shown only for ON, IF and ONFILE triggers.
                if ((TriggerType == TriggerType.ON) ||
                    (TriggerType == TriggerType.IF) ||
                    (TriggerType == TriggerType.ONFILE))
                {
                    return true;
                }
                return false;
            }
        }

    }
}
