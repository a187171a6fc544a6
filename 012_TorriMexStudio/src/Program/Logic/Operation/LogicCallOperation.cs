/*
 * Represents a call task line. Its data object is a CallOperation, and most properties read
 * through to that object's CallModeObject, which holds the settings for the chosen mode. Property
 * changes on the data object go to the call-mode object first and then to the base handler.
 * Validation uses the remote rule set or the general one, depending on the mode at the time the
 * set is created, and the checker also checks arguments when any exist. GetTaskHeader finds the
 * header of the called task: either a subtask of the current task or the root task of a program in
 * a component. The route-path and load-on-demand helpers both use it.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules.CallOperation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Logic.Operation
{
    public class LogicCallOperation : LogicTaskOperation
    {
        public LogicCallOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
        :base(task, parentTaskLine, flw, headerIsn)
        { }

        public override string ObjectType
        {
            get { return Studio.Properties.Resources.Call_s; }
        }

        public CallOperation CallOperation
        {
            // The cast relies on dataObject being the CallOperation that CreateDataObject builds.
            get { return (CallOperation)dataObject; }
        }

        /// <summary>
        /// The call mode object of the call operation
        /// </summary>
        [PropertyUsedInHashCode]
        public CallOperationModeObject CallModeObject
        {
            get { return CallOperation.CallModeObject; }
        }

        /// <summary>
        /// ComboBox converter for the CallOperationMode
        /// </summary>
        public virtual EnumDisplayer CallOperationModeComboBoxItems
        {
            get
            {
                // A fresh list and displayer are built on every read, so the offered modes always
                // follow the current toolkit-support flag.
                List<object> comboBoxItems = new List<object>();

                comboBoxItems.Add(CallOperationMode.PROGRAM);
                comboBoxItems.Add(CallOperationMode.SUBTASK);
                comboBoxItems.Add(CallOperationMode.EXTERNALUNIT);
                comboBoxItems.Add(CallOperationMode.BUILTIN);

                // Without full toolkit support the dropdown holds four modes, and REMOTE becomes
                // the fifth only when the flag is set.
                if (TorriMex.Studio.Environment.StudioEnvironment.EnvironmentItem.IsFullToolkitSupport)
                {
                    comboBoxItems.Add(CallOperationMode.REMOTE);
                }

                return TaskUtils.CreateEnumDisplayer(typeof(CallOperationMode), comboBoxItems);
            }
        }

        /// <summary>
        /// The Operation Type of the LogicCallOperation
        /// </summary>
        public CallOperationMode CallOperationMode
        {
            get { return CallModeObject.CallOperationMode; }
            set
            {
                // The setter never assigns the mode itself. A different value is handed to
                // OnPropertyChanged along with the property name, and setting the current mode
                // does nothing.
                if (CallModeObject.CallOperationMode != value)
                {
                    OnPropertyChanged("CallOperationMode", value);
                }
            }
        }

        /// <summary>
        /// is the ReturnValue in this task operation the default (ResExp is empty)?
        /// </summary>
        public bool ResultIsDefault
        {
            // True when the result reference has an empty key, meaning no return value was chosen.
            get { return CallModeObject.Result.IsKeyEmpty; }
        }

        #region TaskLineAbs members

        public override ModelType PropertyListModel
        {
            get { return ModelType.TaskruleCallProg; }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            // Unlike the cached factory of the raise-event line, a new factory is built on every
            // read.
            get { return new LogicCallOperationFactory(this); }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            // Taken from the call-mode object, so the set of virtual properties differs from mode
            // to mode.
            get { return CallModeObject.VirtualPropertiesPartialCollection; }
        }

        public override INotifyPropertyChanged CreateDataObject()
        {
            // The new call operation is tied to this line's task and the level of its break.
            return new CallOperation(Task, Break.Level);
        }

        public override LogicOperationType GetLogicOperationType()
        {
            return LogicOperationType.CALL;
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new CallOperationPropertiesViewModel(this);
        }

        #endregion

        /// <summary>
        /// Filters the components that should be shown in the dropdown.
        /// Filter out main program.
        /// </summary>
        public override bool Filter(object element, string propertyName)
        {
            // Only the ProgramIsn dropdown is filtered. Within it, a TaskHeader marked as the main
            // program is hidden and every other element passes.
            if (propertyName == "ProgramIsn")
            {
                if (element is Repositories.Programs.TaskHeader && ((Repositories.Programs.TaskHeader)element).IsMainProgram)
                    return false;
                else
                    return true;
            }
            
            return true;
        }

        public override bool Filter(object element, PropType propertyType)
        {
            // Only the destination subform property is narrowed. Every other property type accepts
            // all elements.
            if (propertyType == PropType.DestSubformName)
            {
                return DestinationSubFormFilter(element);
            }

            return true;
        }

        #region ValidationRules

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            // The choice reflects the mode when this method runs. For example, a line in REMOTE
            // mode gets LogicCallRemoteValidationRuleSet and every other mode gets the general
            // set.
            if (this.CallOperationMode == CallOperationMode.REMOTE)
            {
                return new LogicCallRemoteValidationRuleSet(this);
            }
            
            return new LogicCallOperationValidationRulesSet(this);
        }

        public override void ExecuteChecker(ICheckerResultNode currentResultsNode, List<TorriMex.Studio.Navigation.NavigationHintBase> navigationHints)
        {
            // Base checks run first, and argument checks are added to the same result node
            // afterwards.
            base.ExecuteChecker(currentResultsNode, navigationHints);

            // An empty argument list skips building an ArgumentsManager.
            if (this.CallOperation.CallModeObject.ArgumentList.Count > 0)
            {
                new ArgumentsManager(this.CallOperation.CallModeObject.ArgumentList).ExecuteChecker(currentResultsNode, navigationHints);
            }
        }
        #endregion

        #region unregistration
        /// <summary>
        /// unregister event handler for the CallOperation
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            // The base handlers are released before the call operation's own handlers.
            base.UnregisterEventHandlers();
            ((CallOperation)dataObject).UnregisterEventHandlers();
        }
        #endregion

        #region dataObject_PropertyChanged

        protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The call-mode object receives the change before the base handler, so its state is
            // updated by the time the base class reacts.
            this.CallModeObject.dataObject_PropertyChanged(sender, e);
            base.dataObject_PropertyChanged(sender, e);
        }
        #endregion dataObject_PropertyChanged

        /// <summary>
        /// Return the task header of the called task
        /// </summary>
        private TorriMex.Studio.Repositories.Programs.TaskHeader GetTaskHeader()
        {
            TorriMex.Studio.Repositories.Programs.TaskHeader taskHeader = null;
            // In SUBTASK mode the stored subtask isn is looked up among the current task's
            // subtasks.
            if (this.CallOperationMode == CallOperationMode.SUBTASK)
            {
                int subtaskIsn = ((CallSubTaskOperation)CallModeObject).SubtaskIsn;

                taskHeader = Task.GetSubTask(subtaskIsn);
            }
            else
            {
                // Any other mode is read as a program call. The referenced element key supplies
                // both the program isn and the component global isn, and the result is the header
                // of that program's root task.
                int progIsn = ((CallProgramOperation)CallModeObject).ProgramIsn.ReferencedElementKey.Isn;

                taskHeader = Project.ProjectManager.Instance.GetComponent(((CallProgramOperation)CallModeObject).ProgramIsn.ReferencedElementKey.ComponentGlobalIsn).ProgramsFactory.GetProgram(progIsn).RootTask.TaskHeader;
            }

            return taskHeader;
        }

        /// <summary>
        /// get the routh path of the task - along with the parameters
        /// </summary>
        public string GetRoutePathWithParameters()
        {
            string routePath;
            TorriMex.Studio.Repositories.Programs.TaskHeader taskHeader = GetTaskHeader();

            // A non-empty route path on the call-mode object overrides the called header's path.
            // For example, an empty RoutePath with a header path "a/b" yields "a/b" followed by
            // the header's route parameters, which are appended in both cases.
            if (this.CallModeObject.RoutePath.Length > 0)
                routePath = this.CallModeObject.RoutePath;
            else
                routePath = taskHeader.RoutePath;

            return routePath + taskHeader.RouteParameters;

        }
        public string GetModuleNameForLoadOnDemandRelatedToCurrentTask()
        {
            // If the called task shares the current task's load-on-demand module, an empty string
            // is returned. Otherwise the called task's module name is returned.
            string moduleName = GetTaskHeader().GetModuleNameForLoadOnDemand();
            string currLoadOnDemandModuleName = Task.TaskHeader.GetModuleNameForLoadOnDemand();
            
            if (moduleName == currLoadOnDemandModuleName)
            {
                moduleName = "";
            }

            return moduleName;
        }

        /// <summary>
        /// Filters the forms and controls that can be chosen as the destination subform
        /// </summary>
        private bool DestinationSubFormFilter(object obj)
        {
            if (obj is DisplayForm)
            {
                DisplayForm form = (DisplayForm)obj;
                return (form.InterfaceType == ModelType.FormRichClient || //All windowed forms
                        form.InterfaceType == ModelType.FormGui0 || // All Forms 0
                        (form.InterfaceType == ModelType.FormRcFrameset && form.Task == Task)); //Framesets only if of the current task, otherwise an open operation will not be possible and throw an error on runtime
            }
            else if (obj is ControlData)
            {
                // Controls qualify only as subforms or frameset controls. Objects that are neither
                // forms nor controls are not filtered out.
                ControlData ctrl = (ControlData)obj;
                return (ctrl.IsSubForm || ctrl.IsFramesetCtrl);
            }

            return true;
        }
    }
}
