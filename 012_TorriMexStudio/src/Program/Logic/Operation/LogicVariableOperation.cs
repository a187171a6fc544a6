/*
 * Task line for a variable definition. It creates no data object of its own. DataObject looks up
 * the task's variable collection by the isn stored on Flw. A VariableOperationCommon, made in the
 * constructor, holds the variable and its field. Change events from that object, from the field
 * and from the prop list are turned into this line's own notifications. VariableType reports PARAM
 * only for a local variable whose isparameter flag is set. When the field has a model, the prop
 * list is built by the common object from a static set of break properties; otherwise the base
 * list is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.TskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;

namespace TorriMex.Studio.Program.Logic.Operation
{
    class LogicVariableOperation : LogicTaskOperation
    {
        private VariableOperationCommon variableOperationCommon;     

        private VeeMode variableType;

        #region Constructor

        public LogicVariableOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
            // create the inner VariableOperationCommon class
            variableOperationCommon = new VariableOperationCommon(this);
            // Subscribed at construction so that Picture, Attr and VariableName changes on the
            // common object show up as this line's notifications.
            variableOperationCommon.PropertyChanged += propList_PropertyChanged;
        }

        #endregion

        #region Get/Set Methods

        [PropertyUsedInHashCode]
        public VariableOperationCommon Variable
        {
            get { return variableOperationCommon; }
            set
            {
                // Assigning the current instance again does nothing.
                if (Variable != value)
                {
                    variableOperationCommon = value;
                }
            }
        }

        /// <summary>
        /// ComboBox converter for the Variable Vee Mode
        /// </summary>
        public EnumDisplayer VeeModeComboBoxItems
        {
            get { return GetVeeModeComboBoxItems(); }
        }

        /// <summary>
        /// return the variable type: local or parameter
        /// </summary>
        [PropertyUsedInHashCode]
        public VeeMode VariableType
        {
            get 
            {
                // Example: mode LOCAL with isparameter true gives PARAM. Any other combination,
                // including a non-local mode, gives LOCAL.
                if (this.Variable.Vee.Mode == VeeMode.VEE_MODE_LOCAL && this.Variable.Vee.isparameter )
                    {
                        variableType = VeeMode.VEE_MODE_PARAM;
                    }
                    else
                    {
                        variableType = VeeMode.VEE_MODE_LOCAL;
                    }
                    // Every read also stores the result in variableType, which the setter compares
                    // against.
                    return variableType; 
            }
            set
            {
                // The setter only toggles isparameter and leaves Vee.Mode as it is. It notifies
                // only when the value differs from the cached one.
                if (value != variableType)
                {
                    if (value == VeeMode.VEE_MODE_PARAM)
                    {
                        Variable.Vee.isparameter = true;
                    }
                    else
                    {
                        Variable.Vee.isparameter = false;
                    }
                    variableType = value;
                    OnPropertyChanged("VariableType", value);
                }
            }
        }
        #endregion Get/Set Methods

        #region TaskLineAbs Members

        /// <summary>
        /// Return the type of this task operation
        /// </summary>
        public override LogicOperationType GetLogicOperationType()
        {
            return LogicOperationType.VARIABLE;
        }

        [PropertyUsedInHashCode]
        public override INotifyPropertyChanged DataObject
        {
            // Looked up on every read, so the line always reflects the task's current variable
            // with that isn.
            get { return Task.veeCollection.ByIsn(Flw.ObjectIsn); }
        }

        public override INotifyPropertyChanged CreateDataObject()
        {
            // Returns null because the variable's data already lives in the task's variable
            // collection, which DataObject reads.
            return null;
        }

        /// <summary>
        /// Return control model of this task operation type
        /// </summary>
        public override ModelType PropertyListModel
        {
            get
            {
                // Takes the model from the field's prop list, or TypeNone when no field exists,
                // which CreatePropList then treats as having no variable-specific list.
                if (Variable.Fld != null)
                    return Variable.Fld.PropList.ModelType;
                else
                    return ModelType.TypeNone;
            }
        }

        /// <summary>
        /// show all the propertly in the properties view
        /// </summary>
        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                // Returns the static break set, the same one CreatePropList passes to the common
                // object.
                return propertiesToBreak;
            }
        }

        /// <summary>
        /// Get the prop list of this control operation
        /// </summary>
        public override PropListBase CreatePropList()
        {
            if (PropertyListModel != ModelType.TypeNone)
            {
                // The field's changes are routed through propList_PropertyChanged, and the new
                // list's changes through propListPropertyChanged.
                propList = Variable.CreateProplist(propertiesToBreak);
                Variable.Fld.PropertyChanged += propList_PropertyChanged;
                propList.PropertyChanged += propListPropertyChanged;
                return propList;
            }
            else
            {
                return base.CreatePropList();
            }
        }

        /// <summary>
        /// Return the PropertyFactory of a task operation
        /// </summary>
        public override PropertyWithBindingFactory PropertyFactory
        {
            get 
            {
                // Created once per line and reused afterwards.
                if (propertyFactory == null)
	            {
                    propertyFactory = new VariablePropertyFactory(this);
	            }
                return propertyFactory; 
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new LogicVariablePropertiesViewModel(this);
        }

        /// <summary>
        /// unregister event handler
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();

            // Only runs when CreatePropList built a variable-specific list.
            if (propList != null)
            {
                propList.PropertyChanged -= propList_PropertyChanged;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Create and fill the items of VeeMode dropdown
        /// </summary>
        private EnumDisplayer GetVeeModeComboBoxItems()
        {
            List<object> comboBoxItems = new List<object>();
            
            comboBoxItems.Add(VeeMode.VEE_MODE_LOCAL);
            comboBoxItems.Add(VeeMode.VEE_MODE_PARAM);
            
            return TaskUtils.CreateEnumDisplayer(typeof(VeeMode), comboBoxItems);
        }

        private void propList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Renames incoming changes for the view. Picture raises Picture and PropList, Attr
            // raises AttributeSelectedValue, VariableName raises VariableName, and all other names
            // are ignored.
            switch (e.PropertyName)
            {
                case "Picture":
                    OnPropertyChanged("Picture");
                    OnPropertyChanged("PropList");
                    break;

                case "Attr":
                    OnPropertyChanged("AttributeSelectedValue");
                    break;

                case "VariableName":
                    OnPropertyChanged("VariableName");
                    break;
            }
        }

        /// <summary>
        /// native prop list changed -> call propListPropertyChanged of the inner field class
        /// </summary>
        public override void propListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only value-change arguments are handled. Model, Attribute and Picture are re-raised
            // with the original arguments, ComClass goes to the common object, and other property
            // types are dropped.
            if (e is PropertyValueChangedEventArgs)
            {
                PropType propType = ((PropertyValueChangedEventArgs)e).PropType;
                switch (propType)
                {
                    case PropType.Model:
                    case PropType.Attribute:
                    case PropType.Picture:
                        OnPropertyChanged(e);
                        break;
                    case PropType.ComClass:
                        //VariableName PropChange should occur in case ComClass.
                        Variable.OnPropListChange(propType);
                        break;
                }
            }
        }

        /// <summary>
        /// Return the title for the PropertyList
        /// </summary>
        public override string PropertyListTitle
        {
            get
            {
                // The title shown in the properties view is the variable's name, read from the
                // common object on each access.
                return Variable.VariableName;
            }
        }

        #endregion Private Methods

        /// <summary>
        /// create a ValidationRuleSet for this task operation
        /// </summary>
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            // The variable line is validated with the field rule set.
            return new LogicFieldValidationRuleSet(this);
        }

        /// <summary>
        /// the properties to put in the break property:
        /// </summary>
        private static HashSet<PropType> propertiesToBreak = new HashSet<PropType>
            {
                PropType.FldNum,
                PropType.FldDesc,
                PropType.RangeFrom, 
                PropType.RangeTo,
                PropType.Init,
                PropType.UpdateStyle,
                PropType.FlowMode,
                PropType.TaskVarDisplayName
        };
        #region Properties for testing purposes only
        public int FieldIsn { get { return Variable.Fld.Isn; } }
        public BrkLevel BreakLevel { get { return Break.Level; } }
        #endregion Properties for testing purposes only
    }
}
