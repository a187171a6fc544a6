/*
 * Models a data-view line that selects a variable, delegating the variable's data to a
 * VariableOperationCommon built in the constructor and relaying its change notices, and those of
 * the variable's range bounds, as property changes of this line. The line's operation type, range
 * and locate visibility and default flags are all derived on each read from the variable's Vee and
 * the flow line. CreatePropList builds the property list from the shared variable object, passing
 * it the propertiesToBreak set, and wires its change events back here. BeginEdit and EndEdit set
 * ComLock from whether the property list's class id is empty, refreshing the presenter only when
 * it changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using com.torrimex.util;
using com.torrimex.unipaas;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.TskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView;
using TorriMex.Studio.Program.Variables;


namespace TorriMex.Studio.Program.DataView.Operation
{
    public class DataViewVariableOperation : DataViewTaskOperation, IEditableObject, IClearPropListProperties
    {
        #region members
        /// <summary>
        /// Holds the variable data this line edits; the Variable setter does nothing when the new
        /// value compares equal to the current one.
        /// </summary>
        VariableOperationCommon variableOperationCommon;
        /// <summary>
        /// Backing field for ComLock; writing it directly skips the presenter refresh done by the
        /// property setter.
        /// </summary>
        public bool comLock;

        #endregion

        #region life cycle
        public DataViewVariableOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
            variableOperationCommon = new VariableOperationCommon(this);

            // Range bound handlers are attached only when a Vee exists, since Vee can be null.
            variableOperationCommon.PropertyChanged += new PropertyChangedEventHandler(CommonObject_PropertyChanged);
            if (variableOperationCommon.Vee != null)
            {
                variableOperationCommon.Vee.RangeMin.ValueChangedEvent +=  new System.EventHandler<ValueChangedEventArgs>(RangeMinValueChanged);
                variableOperationCommon.Vee.RangeMax.ValueChangedEvent +=  new System.EventHandler<ValueChangedEventArgs>(RangeMaxValueChanged);
            }
        }

      
        #endregion

        #region Properties

        [PropertyUsedInHashCode]
        public VariableOperationCommon Variable
        {
            get { return variableOperationCommon; }
            set { if (Variable != value)
                variableOperationCommon = value;
            }
        }

        /// <summary>
        /// The partial collection is the static propertiesToBreak set, shared by all instances.
        /// </summary>
        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get { return propertiesToBreak; }
        }

        /// <summary>
        /// Starts as Variable, so lines that are neither select-field nor remark report Variable.
        /// For select-field lines the Vee decides: column gives Field, then parameter gives
        /// Parameter, then virtual gives Variable; a missing Vee or a remark gives None. A Vee that
        /// is both column and parameter reports Field because column is tested first.
        /// </summary>
        public override DataViewOperationType GetDataViewOperationType()
        {
            DataViewOperationType operationType = DataViewOperationType.DataViewOperationTypeVariable;

            if (Flw.IsOprSelectFld || Flw.IsOprRemark)
            {
                if (Flw.IsOprSelectFld)
                {
                    if (Variable.Vee != null)
                    {
                        if (Variable.Vee.IsColumn)
                            operationType = DataViewOperationType.DataViewOperationTypeField;
                        else if (Variable.Vee.IsParameter)
                            operationType = DataViewOperationType.DataViewOperationTypeParameter;
                        else if (Variable.Vee.IsVirtual)
                            operationType = DataViewOperationType.DataViewOperationTypeVariable;
                    }
                    else
                    {
                        operationType = DataViewOperationType.DataViewOperationTypeNone;
                    }
                }
                else
                {
                    operationType = DataViewOperationType.DataViewOperationTypeNone; // remark
                }
            }
            return operationType;
        }

        public bool IsVariableOperationColumn
        {
            get { return Variable.Vee.IsColumn; }
        }

        /// <summary>
        /// A parent that is a data-view header is used directly; otherwise the task's main source
        /// line is taken, and the as-cast yields null if it is not a data-view header.
        /// </summary>
        public Header.DataViewHeader DataViewHeader
        {
            get
            {
                if (ParentTaskLine is Header.DataViewHeader)
                {
                    //ParentTaskLine is in(main or lines)
                    return ParentTaskLine as Header.DataViewHeader;
                }
                //ParentTaskLine is MainSrc
                return Task.DataView.MainSrcTaskLine as Header.DataViewHeader;
            }
        }

        [PropertyUsedInHashCode]
        public override INotifyPropertyChanged DataObject
        {
            get
            {
                // Looked up in the task's variable collection by the flow line's object Isn on
                // each read, rather than created by CreateDataObject.
                return (Vee)Task.veeCollection.ByIsn(Flw.ObjectIsn);
            }
        }

        public override INotifyPropertyChanged CreateDataObject()
        {
            return null;
        }

        public bool IsVirtual
        {
            // A variable that is both virtual and a parameter does not count as virtual here.
            get { return Variable.Vee.IsVirtual && !Variable.Vee.IsParameter; }
        }

        public bool IsColumn
        {
            // Needs both a field object and a column Vee.
            get { return Variable.Fld != null && Variable.Vee.IsColumn; }
        }

        public bool IsAttributeFocusable
        {
            get { return !Variable.Vee.IsColumn; }
        }
        /// <summary>
        /// True only for a selected column inside a link; that case shows Locate and hides Range,
        /// and Range is also hidden in the main program.
        /// </summary>
        public bool isColumnInLink
        {
            get { return DataViewOperIsInLink() && (Flw.IsOprSelectFld && Variable.Vee.IsColumn); }
        }

        public bool RangeIsVisible
        {
            get { return ((!Task.IsMainProgram) && (!isColumnInLink)); }
        }

        public bool LocateIsVisible
        {
            get { return ((isColumnInLink)); }
        }

        /// <summary>
        /// Default means neither bound refers to an element; dataObject_PropertyChanged raises the
        /// change notices for these flags.
        /// </summary>
        public bool RangeDataIsDefault
        {
            get { return (!Variable.Vee.RangeMin.HasReferencedElement && !Variable.Vee.RangeMax.HasReferencedElement); }
        }


        public bool LocateDataIsDefault
        {
            get
            {
                return (!Variable.Vee.LocateMin.HasReferencedElement && !Variable.Vee.LocateMax.HasReferencedElement);
            }
        }
        #endregion

        #region method


        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new DataViewFieldValidationRuleSet(this);
        }

        public override PropListBase CreatePropList()
        {
            // PropertyListModel is TypeNone when Fld is null, so Variable.Fld is set whenever this
            // branch runs. The field's and the list's change events are hooked so edits come back
            // as this line's notifications.
            if (PropertyListModel != ModelType.TypeNone)
            {
                propList = Variable.CreateProplist(propertiesToBreak);
                Variable.Fld.PropertyChanged += CommonObject_PropertyChanged;
                propList.PropertyChanged += propListPropertyChanged;
                return propList;
            }
            return base.CreatePropList();
        }
        #endregion

        #region propertie is change
        /// <summary>
        /// Renames relayed events to the names the presentation binds to: an empty name refreshes
        /// everything, Attr becomes AttributeSelectedValue, VariableIndex becomes
        /// IsAttributeFocusable, and model is sent as a referenced change with an empty name; other
        /// names are dropped.
        /// </summary>
        private void CommonObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "":
                    //update data in presentation
                    OnPropertyChanged("");
                    break;

                case "Picture":
                    OnPropertyChanged("Picture");
                    break;

                case "Attr":
                    OnPropertyChanged("AttributeSelectedValue");
                    break;

                case "VariableIndex": 
                    OnPropertyChanged("IsAttributeFocusable");
                    break;
                case "VariableName":
                    OnPropertyChanged("VariableName");
                    break;
                case "model":
                    OnPropertyChanged(new ReferencedPropertyChangedEventArgs(string.Empty));
                    break;
                default:
                    break;
            }
        }

        public override void propListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only value-change events carrying a PropType are handled: model, attribute and
            // picture changes are re-raised as they are, a COM class change goes to the variable
            // object, and others are ignored.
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
                        Variable.OnPropListChange(propType);
                        break;
                }
            }
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            if (propList != null)
            {
                propList.PropertyChanged -= CommonObject_PropertyChanged;
            }
        }

        public override ModelType PropertyListModel
        {
            get
            {
                // TypeNone when there is no field object.
                return Variable.Fld != null ? Variable.Fld.PropList.ModelType : ModelType.TypeNone;
            }
        }
        public override PropertyWithBindingFactory PropertyFactory
        {
            get {
                // Built lazily on first read and cached in the inherited field.
                if (propertyFactory == null)
                {
                    propertyFactory = new DataViewVariablePropertyFactory(this);
                }
                return propertyFactory;
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            // No view model when the line has no property list.
            return PropList == null ? null : new DataViewVariablePropertiesViewModel(this);
        }
        #endregion


        protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Maps data-object changes to the derived flags: locate bounds to LocateDataIsDefault,
            // range bounds to RangeDataIsDefault, Assg to InitDataIsDefault; the base handler runs
            // after each case.
            if (e.PropertyName == "LocateMin" || e.PropertyName == "LocateMax")
            {
                OnPropertyChanged("LocateDataIsDefault");
            }
            else if (e.PropertyName == "RangeMin" || e.PropertyName == "RangeMax")
            {
                OnPropertyChanged("RangeDataIsDefault");
            }
            else if (e.PropertyName == "Assg")
            {
                OnPropertyChanged("InitDataIsDefault");
            }
            base.dataObject_PropertyChanged(sender, e);
        }
        public override string ObjectType
        {
            get
            {
                // Shows the localized description of the computed operation type, for example
                // Field for a column variable.
                return GetDataViewOperationType().GetLocalizedDescription();
            }
        }


        public override string PropertyListTitle
        {
            get { return this.Variable.VariableName; }
        }
      
        #region extenal events
        /// <summary>
        /// Bound as EventHandler&lt;ValueChangedEventArgs&gt;, so the first parameter receives the
        /// sender and the second the event args; their new and old values are re-raised as a
        /// RangeMin change, and RangeMaxValueChanged does the same for RangeMax.
        /// </summary>
        private void RangeMinValueChanged(object newValue, object oldValue)
        {
            ValueChangedEventArgs args = (ValueChangedEventArgs)oldValue;
            OnPropertyChanged("RangeMin", args.NewValue, args.OldValue);
        }
        private void RangeMaxValueChanged(object newValue, object oldValue)
        {
            ValueChangedEventArgs args = (ValueChangedEventArgs)oldValue;
            OnPropertyChanged("RangeMax", args.NewValue,  args.OldValue);
        }
        #endregion

        #region IEditableObject implementation
        public bool ComLock
        {
            get
            {
                return comLock;
            }
            set
            {
                if (comLock != value)
                {
                    // Only a real change triggers RefreshPropertiesPresenter.
                    comLock = value;
                    // refresh only if this value was changed
                    RefreshPropertiesPresenter();
                }
            }
        }

        void IEditableObject.BeginEdit()
        {
            // Locks when the list has a non-empty class id or when there is no property list;
            // EndEdit recomputes the same way and CancelEdit leaves the lock as it is.
            ComLock = PropList != null ? !PropList.ClsIdExIsEmpty() : true;
        }

        void IEditableObject.EndEdit()
        {
            ComLock = PropList != null ? !PropList.ClsIdExIsEmpty() : true;
        }

        void IEditableObject.CancelEdit()
        {

        }

        /// <summary>
        /// Handed to the variable object's CreateProplist and reported as
        /// VirtualPropertiesPartialCollection; static, so every line shares one set.
        /// </summary>
        private static HashSet<PropType> propertiesToBreak = new HashSet<PropType>(
        new PropType[]
        {
            PropType.FldNum,
            PropType.FldDesc,
            PropType.LocateFrom,
            PropType.LocateTo,
            PropType.RangeFrom,
            PropType.RangeTo,
            PropType.Init,
            PropType.UpdateStyle,
            PropType.FlowMode,
            PropType.TaskVarDisplayName
        });

        #endregion

        /// <summary>
        /// Clears the field's properties with false and this line's with true; the field step is
        /// skipped when there is no field.
        /// </summary>
        void IClearPropListProperties.ClearPropListProperties()
        {
            if (Variable.Fld != null)
                Variable.Fld.ClearProperties(false);
            ClearProperties(true);
        }
    }
}
