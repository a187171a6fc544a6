/*
 * Models an I/O form of a task and the per-task manager that holds these forms. IOForm exposes
 * interface type, area and report number as bindable properties. It maps area onto the property
 * list's form mode and relays selected property-list changes as its own notifications. IOForms
 * loads, creates and commits forms, and keeps formStates, a snapshot list that InitData must
 * create and UpdateFormStates must fill before AreFormsChanged or RefreshIOForms compare live
 * forms against it. Forms sharing a report number across a task and its chain of logical parents
 * form one class, and the others are refreshed when a layout-wide property changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IOForms;
using System.Collections.Generic;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Bridge;
using com.torrimex.util;
using System.Windows;
using System.Diagnostics.CodeAnalysis;


namespace TorriMex.Studio.Program.IOForms
{
    public class IOForm : FormData
    {
        /// <summary>
        /// Choices offered in the interface type list when the environment has full toolkit
        /// support; the base set below omits FormFrameset.
        /// </summary>
        private ModelType[] fullToolkitInterfaceTypeOptions = new ModelType[] { ModelType.FormText, ModelType.FormGui1, ModelType.FormFrameset, ModelType.FormMerge };
        private ModelType[] baseToolkitInterfaceTypeOptions = new ModelType[] { ModelType.FormText, ModelType.FormGui1, ModelType.FormMerge };
        private Area area;

        [PropertyUsedInHashCode]
        public override int Isn
        {
            get;
            set;
        }

        /// <summary>
        /// Built anew on every read from the option array the environment selects, so FormFrameset
        /// is offered only with full toolkit support.
        /// </summary>
        public ObservableCollection<ChoiceOption> InterfaceTypeOptions
        {
            get
            {
                ModelType[] interfaceOptions;
                if (StudioEnvironment.EnvironmentItem.IsFullToolkitSupport)
                    interfaceOptions = fullToolkitInterfaceTypeOptions;
                else
                    interfaceOptions = baseToolkitInterfaceTypeOptions;

                return ChoiceFactory.GetChoiceOptions(typeof(ModelType), interfaceOptions);
            }
        }
      
        public override ModelType InterfaceType
        {
            get { return base.InterfaceType; }
            set
            {
                // Notifies only on a real change; Area, IsAreaVisible and IsReportNumberVisible
                // are raised too because their values depend on the interface type.
                if (InterfaceType != value)
                {
                    base.InterfaceType = value;
                    OnPropertyChanged("Area");
                    OnPropertyChanged("IsAreaVisible");
                    OnPropertyChanged("IsReportNumberVisible");
                    OnPropertyChanged("InterfaceType");
                }
            }
        }

        /// <summary>
        /// Shown as a combo box whose cell is visible only while IsAreaVisible is true.
        /// </summary>
        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.ComboBox, IsVisible = true, CellVisibilityProperty = "Data.IsAreaVisible")]
        [PropertyUsedInHashCode]
        public Area Area
        {
            get
            {
                // Text and GUI1 forms read the area from the property list's form mode, and every
                // other interface type reports AREA_GUI. The read also overwrites the cached area
                // field that the setter compares against.
                if (InterfaceType == ModelType.FormGui1 || InterfaceType == ModelType.FormText)
                    area = PropList.FormMode;
                else
                    area = Area.AREA_GUI;
                return area;
            }
            set
            {
                // The assignment is ignored when the value equals the area cached by the last read
                // or write.
                if (area != value)
                {
                    // Only text and GUI1 forms store the area, writing it through to FormMode so
                    // later reads return it.
                    if (InterfaceType == ModelType.FormGui1 || InterfaceType == ModelType.FormText)
                    {
                        area = value;
                        PropList.FormMode = value;
                        OnPropertyChanged("Area");
                    }
                    // For any interface type, report total and subform total areas force the
                    // expand mode to fixed size, but only when the model has a FormExpand property
                    // that is not already fixed.
                    if (value == Area.AREA_REPORT_TOTAL || value == Area.AREA_SUBFORM_TOTAL)
                    {
                        if (PropList.IsPropertyExistsInModel(PropType.FormExpand))
                            if (PropList.FormExpand != FormExpandType.FORM_EXPAND_FIXED_SIZE)
                            {
                                area = value;
                                PropList.FormExpand = FormExpandType.FORM_EXPAND_FIXED_SIZE;
                                OnPropertyChanged("Area");
                            }
                    }
                }
            }
        }

        public bool IsAreaVisible
        {
            get
            {
                return (InterfaceType == ModelType.FormGui1 || InterfaceType == ModelType.FormText);
            }
        }

        /// <summary>
        /// -1 marks a report number that has never been assigned.
        /// </summary>
        private short reportNumber = -1;

        /// <summary>
        /// Edited as a non-negative number of at most three digits, with a minimum of 1.
        /// </summary>
        [ColumnProperties(DisplayIndex = 4, IsVisible = true, ControlType = ControlTypes.NumericTextBox, MaxLength = 3, MinValue = 1, AllowNegetiveValue = false)]
        [PropertyUsedInHashCode]
        public override short ReportNumber
        {
            get { return reportNumber; }
            set
            {
                short oldValue = reportNumber;
                if (reportNumber != value)
                {
                    reportNumber = value;
                    // The first assignment after construction, from -1, is stored silently, and
                    // later changes are reported. For example, -1 to 2 raises nothing, then 2 to 3
                    // calls PropertyChangeDelegate and raises ReportNumber with 3.
                    if (oldValue != -1)
                    {
                        PropertyChangeDelegate(this, "ReportNumber", value);
                        OnPropertyChanged("ReportNumber", reportNumber);
                    }
                }
            }
        }

        public IOForm(Task task)
            : base(task)
        {
        }
        public override string ToString()
        {
            return string.Format("(IOForm: {0})", this.Isn);
        }

        /// <summary>
        /// Subscribes to the new property list so that form mode, name, model and layout-wide
        /// property changes surface as this form's notifications.
        /// </summary>
        public override PropListBase CreatePropList()
        {
            TaskElementPropList propList = (TaskElementPropList)base.CreatePropList();
            propList.PropertyChanged += new PropertyChangedEventHandler(propList_PropertyChanged);
            return propList;
        }
        public override MagicPropList PropListFactory()
        {
            return new TaskElementPropList(this.Task);
        }
        public override string PropertyListTitle
        {
            get { return Name; }
        }
        public override int? PropertiesParentHandle
        {
            get { return Task.IOForms.Handle; }
        }
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new IOFormsValidationRuleSet(this);
        }

        /// <summary>
        /// Controls can be converted only between FormText and FormGui1, in either direction; any
        /// other switch cannot keep them.
        /// </summary>
        protected override bool CanConvertControls(ModelType oldInterfaceType, ModelType newInterfaceType)
        {
            return (oldInterfaceType == ModelType.FormText && newInterfaceType == ModelType.FormGui1) ||
                     (oldInterfaceType == ModelType.FormGui1 && newInterfaceType == ModelType.FormText);
        }

        /// <summary>
        /// Returns false as soon as the user answers No to any prompt; any other answer proceeds.
        /// It first warns when forms with this report number, in this task or its logical parents,
        /// have another interface type. Then, only if the form has controls, it asks either to
        /// delete them all when they cannot be converted or to overwrite the current display when
        /// they can.
        /// </summary>
        protected override bool ConfirmConvertInterfaceType(ModelType newInterfaceType, ModelType oldInterfaceType)
        {
            if (!Task.IOForms.AllIoFormsAreSameInterfaceType(this, Task, newInterfaceType))
            {
                MessageBoxResult result = MgMessageBox.ConfirmationBox(Resources.ConfirmDifferentFormTypesInReport_s);
                if (result == MessageBoxResult.No)
                    return false;
            }

            int numOfControls = ControlsDataMEM.Items.Count;
            if (numOfControls > 0)
            {
                if (!CanConvertControls(oldInterfaceType, newInterfaceType))
                {
                    MessageBoxResult result = MgMessageBox.ConfirmationBox(Resources.ConfirmDeleteAllControls_s);
                    if (result == MessageBoxResult.No)
                        return false;
                }
                else
                {
                    MessageBoxResult result = MgMessageBox.ConfirmationBox(Resources.ConfirmOverwriteCurrentDisplay_s);
                    if (result == MessageBoxResult.No)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Property types whose change on one form concerns every form sharing its report number;
        /// both IOForm and IOForms check against this list.
        /// </summary>
        public static List<PropType> PropertiesAffectingAllForms = new List<PropType>()
        {
            PropType.GridX, 
            PropType.GridY, 
            PropType.HorizontalFactor, 
            PropType.VerticalFactor, 
            PropType.Font, 
            PropType.Uom,
            PropType.Model
        };

        private void propList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyValueChangedEventArgs eventArgs = e as PropertyValueChangedEventArgs;
            if (eventArgs != null)
            {
                switch (eventArgs.PropType)
                {
                    // Area reads FormMode, so a form mode change is reported as an Area change.
                    case PropType.FormMode:
                        OnPropertyChanged("Area");
                        break;
                    case PropType.FormName:
                        OnPropertyChanged("Name");
                        break;
                    case PropType.Model:
                        // An empty property name tells WPF bindings that all properties may have
                        // changed, since a model change can alter every dependent value.
                        OnPropertyChanged(string.Empty);
                        break;                       
                }

                // Layout-wide changes are re-raised with the original event args so that listeners
                // still receive the PropType and values.
                if (PropertiesAffectingAllForms.Contains(eventArgs.PropType))
                {                 
                    this.OnPropertyChanged(e);
                }
            }
        }

        public override TaskMultipleElementManager FormsCollection
        {
            get { return this.Task.IOForms; }
        }
    }

    public class IOForms : FormsDataMultipleElementManager
    {
        /// <summary>
        /// Snapshot of each form's Isn, report number, area, grid flag, name, size and print
        /// attribute taken by UpdateFormStates; it is null until InitData runs.
        /// </summary>
        private List<IOFormState> formStates;
        public IOForms(Task taskRelated, log4net.ILog log)
            : base(taskRelated, DllObjectType.IOForm, log)
        {
        }

        /// <summary>
        /// Returns true when no form in the task with the edited form's report number has an
        /// interface type other than newInterfaceType, then repeats the check up the LogicalParent
        /// chain. A null task ends the recursion with true, and one mismatch at any level gives
        /// false.
        /// </summary>
        public bool AllIoFormsAreSameInterfaceType(FormData currentEditedForm, Task task, ModelType newInterfaceType)
        {
            if (task == null)
                return true;
            bool allFormAreSameInterfaceType = (task.IOForms.DataElementCollection.Items.Cast<ITableElement>().FirstOrDefault(c => FormData.IsSameReportNumber(currentEditedForm, (FormData)c) && FormData.IsDifferentInterfaceType((FormData)c, newInterfaceType)) == null);
            return (allFormAreSameInterfaceType && (task.LogicalParent == null || AllIoFormsAreSameInterfaceType(currentEditedForm, task.LogicalParent, newInterfaceType)));
        }

        protected override string FormType
        {
            get { return Resources.IOForms_s; }
        }

        protected override ITableElement GetTableElement()
        {
            return new IOForm(Task);
        }

        public override void Open()
        {
            DataElementCollection.Open(Task.Handle, Task.Isn, DllObjectType.IOForm);
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement itemBefore)
        {
            // A TaskHeader row is not a form, so inserting after it is passed on as inserting with
            // no preceding item.
            IOForm newItem = (IOForm)CreateLine((itemBefore is TaskHeader) ? null : itemBefore, 0);
            newItem.InitControlsInfo(true);
            return newItem;
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return CurrentItem != null;
        }

        internal override Type ElementType
        {
            get { return typeof(IOForm); }
        }

        public override void CommitChanges(object currentEdit)
        {
            IOForm ioForm = currentEdit as IOForm;
            UpdateElement(Task.IOForms.Handle, ioForm);
        }

        protected override void CreateHierarchyTraversingEnumerator()
        {
            hierarchyTraversingEnumerator = new TaskItemHierarchyEnumerator(this);
        }

        private void AddFormState(FormData formData)
        {
            formStates.Add(GetFormState(formData));
        }

        private void UpdateFormState(FormData formData, int index)
        {
            formStates[index] = GetFormState(formData);
        }

        private IOFormState GetFormState(FormData formData)
        {
            // Properties absent from the form's model are recorded as false for the grid and 0 for
            // the print attribute, so a state can be taken for every model.
            bool showGrid = (formData.PropList.IsPropertyExistsInModel(PropType.ShowGrid)) ? formData.PropList.ShowGrid : false;
            long printAttribute = (formData.PropList.IsPropertyExistsInModel(PropType.Color)) ? formData.PropList.Color : 0;
            return new IOFormState(formData.Isn, formData.ReportNumber, ((IOForm)formData).Area, showGrid, formData.Name, formData.PropList.Width, formData.PropList.Height, printAttribute);
        }

        #region Screen

        public override void InitData()
        {
            // Creates the snapshot list before the base initialisation runs; it stays empty until
            // UpdateFormStates is called.
            formStates = new List<IOFormState>();
            base.InitData();
        }

        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);

            PropertyValueEventArgs eventArgs = e as PropertyValueEventArgs;
            if (eventArgs != null)
            {
                switch (eventArgs.PropertyName)
                {
                    case "InterfaceType":
                    case "ReportNumber":
                        OnPropertyChanged(e.PropertyName);
                        // A form's interface type or report number change also invalidates the
                        // collection as a whole, so DataElementCollection is raised alongside the
                        // property.
                        OnPropertyChanged("DataElementCollection");                        
                        break;
                }
            }

            var propListEventArgs = e as PropertyValueChangedEventArgs;
            if (propListEventArgs != null)
            {
                PropertyBase propNewValue = propListEventArgs.NewValue;
                // For a property-list change to a layout-wide property, the change is applied to
                // the sending form, which must be an IOForm, and then the other forms of its class
                // are refreshed.
                if (IOForm.PropertiesAffectingAllForms.Contains(propNewValue.propType))
                {
                    ChangeItemProperty((ITableElement)sender, propListEventArgs.PropertyName,
                        (object)propListEventArgs.NewValue, propListEventArgs.OldValue);
                    var props = ((IOForm)sender).Properties;
                    RefreshSameClassFormsData((IOForm)sender);
                }
            }
        }

        private void RefreshSameClassFormsData(IOForm ioForm)
        {
            // only task editor should refresh forms data 
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                // Walks from the form's task up its logical parents, refreshing every form with
                // the same report number except the form itself.
                for (Task directLevelTask = ioForm.Task; directLevelTask != null; directLevelTask = directLevelTask.LogicalParent)
                {
                    List<ITableElement> filterdForms = directLevelTask.IOForms.Items.Where(x => ((IOForm)x).ReportNumber ==
                        ioForm.ReportNumber && (IOForm)x != ioForm).ToList();
                    for (int i = 0; i < filterdForms.Count(); i++)
                    {
                        directLevelTask.IOForms.RefreshData(filterdForms[i], null, false, true);
                        object properties = ((FormData)filterdForms[i]).Properties;
                    }
                }
            }
        }

        /// <summary>
        /// Collects forms with the same report number from the form's task and each logical parent,
        /// including the form itself.
        /// </summary>
        public List<FormData> GetSameClassFormList(IOForm ioForm)
        {
            List<FormData> list = new List<FormData>();

            for (Task directLevelTask = ioForm.Task; directLevelTask != null; directLevelTask = directLevelTask.LogicalParent)
            {
                list.AddRange(directLevelTask.IOForms.Items.Where(x =>
                    ((IOForm)x).ReportNumber == ioForm.ReportNumber).Cast<FormData>().ToList());
            }
            return list;
        }

        internal bool UpdateFormsProperties(IOForm ioForm)
        {
            // only task editor should refresh forms data 
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                // True when any same-class form differs from this one in unit of measure, font or
                // either factor; the form itself never differs, so a form alone in its class gives
                // false.
                bool displayManager = GetSameClassFormList(ioForm)
                    .Any(x => (x.PropList.Uom != ioForm.PropList.Uom ||
                        x.PropList.Font != ioForm.PropList.Font ||
                        x.PropList.HorizontalFactor != ioForm.PropList.HorizontalFactor ||
                        x.PropList.VerticalFactor != ioForm.PropList.VerticalFactor));

                if (displayManager)
                {
                    // The native UpdateSameClassForm call receives this manager's handle and the
                    // form's Isn, then the other same-class forms are refreshed; returning true
                    // reports that this happened.
                    StudioDllWrapper.Instance.UpdateSameClassForm(Handle, ioForm.Isn);
                    RefreshSameClassFormsData(ioForm);
                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Gives the type used to marshal a screen property value; names not listed return null.
        /// </summary>
        internal override Type GetMarshalPropertyType(string property)
        {
            switch (property)
            {
                case "InterfaceType":
                case "ReportNumber":
                    return typeof(int);
                case "ZOrder":
                    return typeof(bool);
                case "PropertyValue":
                    return typeof(Property.Property);
                default:
                    return null;
            }
        }

        #endregion

        protected override bool CanOverwriteCurrent(ITableElement currentItem)
        {
            return (currentItem is IOForm);
        }

        public override ElementReferenceBase GetElementReference(ITableElement item)
        {
            TaskElementReference taskElementReference = Task.CreateIOFormReference();
            // A display index is computed only for a given item; a null item yields a reference
            // without one.
            if (item != null)
                taskElementReference.DisplayIndex = GetDisplayIndexOfItem(item, taskElementReference.GetCollectionDelegate);
            return taskElementReference;
        }

        internal override bool CanDoLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem)
        {
            // No line operation may target the TaskHeader row.
            if (destinationItem is TaskHeader)
                return false;
            return base.CanDoLineManipulation(lineManipulationType, destinationItem);
        }

        /// <summary>
        /// Reports a change when the live forms with this report number differ in count from the
        /// snapshot, or when any pair at the same position has a different area. Pairs are matched
        /// by position, in the order UpdateFormStates recorded them from Items. For example, two
        /// live forms against one stored entry gives true at once.
        /// </summary>
        public bool AreFormsChanged(ushort formReportNumber)
        {
            List<ITableElement> retrievedForms = Items.Where(x => ((IOForm)x).ReportNumber == formReportNumber).ToList();
            List<IOFormState> storedForms = formStates.Where(x => x.ReportNumber == formReportNumber).ToList();
            if (retrievedForms.Count != storedForms.Count)
                return true;
            else
            {
                for (int i = 0; i < retrievedForms.Count; i++)
                {
                    if (((IOForm)retrievedForms[i]).Area != storedForms[i].Area)
                        return true;
                }
            }

            return false;
        }

        public void RefreshIOForms(ushort formReportNumber)
        {
            foreach (FormData formData in Items.Where(x => ((IOForm)x).ReportNumber == formReportNumber))
            {
                // ShouldRefreshForm is true only when a snapshot entry with this Isn exists, so
                // FindIndex finds it and the index is never -1 here. The entry is then replaced,
                // so the next comparison starts from the refreshed values.
                if (ShouldRefreshForm(formData, formReportNumber))
                {
                    formData.OnRefresh();
                    int index = formStates.FindIndex(x => x.FormIsn == formData.Isn);
                    UpdateFormState(formData, index);
                }
            }
        }

        /// <summary>
        /// Looks up the snapshot entry by report number and Isn, and a form with no entry is never
        /// refreshed. A refresh is needed when the name, grid flag, height, width or color differs
        /// from the stored values.
        /// </summary>
        private bool ShouldRefreshForm(FormData formData, ushort formReportNumber)
        {
            IOFormState IOFormToBeRefreshed = formStates.Where(x => x.ReportNumber == formReportNumber).ToList()
                                           .Where(x => x.FormIsn == formData.Isn).FirstOrDefault();
            if (IOFormToBeRefreshed != null)
            {
                if (!formData.Name.Equals(IOFormToBeRefreshed.FormName) ||
                    formData.PropList.ShowGrid != IOFormToBeRefreshed.ShowGrid ||
                    formData.PropList.Height != IOFormToBeRefreshed.Height ||
                    formData.PropList.Width != IOFormToBeRefreshed.Width ||
                    formData.PropList.Color != IOFormToBeRefreshed.PrintAttribute)
                {
                    return true;
                }             
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the snapshot from every form in Items order; call it after InitData and before
        /// AreFormsChanged, RefreshIOForms or ShouldRefreshForm rely on it.
        /// </summary>
        public void UpdateFormStates()
        {
            formStates.Clear();
            foreach (FormData formData in Items)
            {
                AddFormState(formData);
            }
        }
    }
}
