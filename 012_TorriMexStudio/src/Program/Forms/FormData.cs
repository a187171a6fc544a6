using com.torrimex.util;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form;
using System;
using System.ComponentModel;
using RefreshEventHandler = TorriMex.Studio.DataElement.RefreshEventHandler;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace TorriMex.Studio.Program.Forms
{
    public abstract class FormData : TaskTableDataElementBase<StudioDllWrapper.FORM_ITEM>, IDesignerComponentData, IPropertyListContainer, ISelectableObject, IPropertiesFilter, IItemName, IComment
    {
        public delegate ControlInfo GetDesignerControlTypeDelegate(int isn);
        public delegate void CollectionRefreshedDelegate(object sender, CollectionRefreshedArgs args);
        public delegate List<IDesignerComponentData> GetSelectedComponentsDataDelegate();
        public GetSelectedComponentsDataDelegate GetSelectedComponentsData;

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private ModelType interfaceType;
        private Dictionary<int, ControlState> controlStates = null;
        private bool deferInitData = false;
        private bool initRequestDeferred = false;

        public class ControlInfo
        {       
            
            public CtrlButtonTypeGui ButtonStyle;
            public string DotNetControlTypeName;
            public bool IsShapeControl;
        }

        public event GetDesignerControlTypeDelegate GetDesignerControlType;
        protected abstract bool ConfirmConvertInterfaceType(ModelType newInterfaceType, ModelType oldInterfaceType);
        protected abstract bool CanConvertControls(ModelType oldInterfaceType, ModelType newInterfaceType);

        public abstract TaskMultipleElementManager FormsCollection { get; }

        /// <summary>
        /// returns the log element for the form class
        /// </summary>
        public virtual ILog Log
        {
            get
            {
                return log;
            }
        }

        #region IDataElement Members

        public override int Isn
        {
            get;
            set;
        }

        #endregion
        #region IFormData members

        public virtual short ReportNumber { get; set; }

        [ColumnProperties(DisplayIndex = 1, HeaderResourceKey = "Name_s",
             IsVisible = true, MaxLength = 100)]
        [PropertyUsedInHashCode()]
        public string Name
        {
            get { return PropList.FormName; }
            set
            {
                //Name is binded to PropList by (UpdateSourceTrigger=LostFocus) so after typing a new name, no need to set and trim the endings
                //regular set's trim the ending also after typing "123" on property name, the returned value is "1" becuase it is an integer property (but we don't need to wait for saving)
                string oldName = Name;
                // Only trailing blanks are removed. "Main  " against a current "Main" counts as
                // unchanged and raises no events. A null value throws.
                string newName = value.TrimEnd();
                if (!newName.Equals(oldName))
                {
                    PropList.FormName = newName;
                    OnPropertyChanged("Name");
                    OnPropertyChanged("PropList");
                    OnRefreshProperties();
                }

            }
        }
        [ColumnProperties(DisplayIndex = 2, IsVisible = true, ControlType = ControlTypes.ComboBox, ItemsSourceBindingPath = "Data.InterfaceTypeOptions")]
        [PropertyUsedInHashCode()]
        public virtual ModelType InterfaceType
        {
            get
            {
                return interfaceType;
            }
            set
            {
                if (interfaceType != value)
                {
                    ModelType oldInterfaceType = interfaceType;
                    // With no previous type the value is taken without confirmation or
                    // notification. Conversions from an existing type must be confirmed.
                    if (oldInterfaceType != ModelType.TypeNone)
                    {
                        if (ConfirmConvertInterfaceType(value, oldInterfaceType))
                        {
                            interfaceType = value;
                            this.PropertyChangeDelegate(this, "InterfaceType", value);
                        }
                        else
                        {
                            //the logic changed the property value so we need to refresh it in the property grid
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                                      new System.Action(() => OnPropertyChanged("InterfaceType")), System.Windows.Threading.DispatcherPriority.Send);
                        }
                    }
                    else
                    {
                        interfaceType = value;
                    }
                }
            }
        }

        public override object Properties
        {
            get
            {
                // Captured before base.Properties runs so the refresh below fires only when the
                // internal properties are created on this read, not on every later read.
                bool uninitializedInternalProperties = properties == null;
                object temProperties = base.Properties;
                if ((temProperties != null) && uninitializedInternalProperties)
                {
                    OnRefreshProperties();
                }
                return temProperties;
            }
        }

        public ControlsDataMultipleElementManager ControlsDataMEM { get; set; }


        #endregion

        public override int HeaderIsn
        {
            // A form always reports -1 as its header, and the header cannot be set.
            get { return -1; }
            set { throw new NotSupportedException(); }
        }

        public bool IsProgramReadOnly { get { return Task.Program.IsReadOnly; } }

        /// <summary>
        /// table control in form 
        /// </summary>
        public ControlData Table
        {
            // This is the first control whose model type is a table. CanDrop keeps a form to at
            // most one table.
            get { return ControlsDataMEM.Items.FirstOrDefault(c => ((ControlData)c).PropList.ModelType.IsTable()) as ControlData; }
        }

        public IEnumerable<ControlData> GetPreviousColumns(int layer)
        {
            // The bound is inclusive, so the column at the given layer is included.
            return ControlsDataMEM.Items.Where(c => ((ControlData)c).IsColumn && ((ControlData)c).PropList.Layer <= layer).Cast<ControlData>();
        }

        public bool IsMerge
        {
            get { return InterfaceType.IsMerge(); }
        }

        public bool IsFrameSet
        {
            get { return InterfaceType.IsFrameSet(); }
        }

        public bool IsText
        {
            get { return InterfaceType.IsFormTextBased(); }
        }

        public bool IsGui1
        {
            get { return InterfaceType.IsFormGui1(); }
        }

        public bool IsGui0
        {
            get { return InterfaceType.IsGui0(); }
        }

        public bool IsRichClient
        {
            get { return InterfaceType.IsRichClient(); }
        }

        public bool IsWebClient
        {
            get { return InterfaceType.IsWebClient(); }
        }

        public bool IsBrowser
        {
            get { return InterfaceType.IsBrowser(); }
        }

        public bool IsRCFormOrFrameSet
        {
            get { return InterfaceType.IsRCFormOrFrameSet(); }
        }

        public bool IsRCMdiFrame
        {
            get { return InterfaceType.IsRichClient() && PropList.WindowType == WindowType.MDI; }
        }

        public bool IsGUI0MdiFrame
        {
            get { return InterfaceType.IsGui0() && PropList.WindowType == WindowType.MDI; }
        }

        public bool HasMultiItemControl
        {
            get { return ControlsDataMEM.Items.Any(v => ((ControlData)v).IsTable || ((ControlData)v).IsTree); }
        }

        public bool HasTabControl
        {
            get { return ControlsDataMEM.Items.Any(v => ((ControlData)v).IsTab); }
        }

        /// <summary>
        /// in RC the order in which a form was created should be kept because the forms are sent to client sorted by their kind and this order
        /// in this index is this index kept
        /// </summary>
        public int AllFormsIndex
        {
            get;
            private set;
        }

        public string Comment
        {
            get { return PropList.Comment; }
            set
            {
                if (!PropList.Comment.Equals(value))
                {
                    PropList.Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        #region Events
        public event EventHandler Closed;
        // event to notify controls that the elements in the elements collection have changed
        public event CollectionRefreshedDelegate CollectionRefreshed;
        public event EventHandler Reloaded;
        #endregion

        public FormData(Task task)
            : base(task)
        {
            AddValidationID(x => ((FormData)x).Name, new PropertyValidationId { PropType = PropType.FormName });
        }

        /// <summary>
        /// called by the controls data collection to notify on changes in the collection data 
        /// </summary>
        public void OnCollectionRefreshed(Dictionary<int, int> addedControls, List<int> deletedControls, Dictionary<int, int> parentChangedControls, bool refreshProperties, bool selectAddedControls)
        {
            if (CollectionRefreshed != null)
            {
                CollectionRefreshed(this, new CollectionRefreshedArgs() { addedControls = addedControls, deletedControls = deletedControls, parentChangedControls = parentChangedControls, shouldRefreshProperties = refreshProperties, shouldSelectAddedControls = selectAddedControls });
            }
        }

        public void OnRefresh()
        {
            if (Reloaded != null)
            {
                Reloaded(this, new EventArgs());
            }
        }

        public void OnClosed()
        {
            // The snapshot is dropped so no later refresh diffs against controls of the closed
            // form.
            controlStates = null;
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }

        }

        private void ControlsDataCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }


        /// <summary>
        /// Notifies that the form is closed, closes its controls collection and clears its properties
        /// </summary>
        internal void Close()
        {
            // Listeners are told of the close before the controls collection is closed and
            // properties are cleared.
            OnClosed();
            ControlsDataMEM.Close();
            ClearProperties(false);
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.FORM_ITEM dllElement)
        {
            Isn = dllElement.isn;
            ReportNumber = dllElement.classNumber;
            // The field is written directly, so loading from the native element never asks for
            // conversion confirmation.
            interfaceType = (ModelType)dllElement.interfaceType;
            AllFormsIndex = dllElement.allFormsIndex;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.FORM_ITEM dllElement)
        {
            // AllFormsIndex is only read from the element and never written back.
            dllElement.isn = Isn;
            dllElement.classNumber = ReportNumber;
            dllElement.interfaceType = (int)InterfaceType;
        }

        public bool CanDrop(ModelType ModelType, ControlData parentControlData)
        {
            // Only a table is restricted, and it can be dropped only while the form has no table.
            return !ModelType.IsTable() || Table == null;
        }

        public bool CanMove(ControlData controlData, ControlData parentControlData)
        {
            // A table control can be moved only if it is the form's table.
            if (controlData.IsTable && !Table.Equals(controlData))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// the method updates the values in the states (isn is the hash key and its value includes the parent's isn and the button style
        /// </summary>
        public void UpdateFormState()
        {
            // The backup stores each control's container parent, tab layer and designer-reported
            // style, keyed by isn.
            controlStates = GetFormState(true);
        }

        public void InitControlsInfo(bool forceRefresh)
        {
            // The controls collection is created on first use. Its change events are forwarded as
            // this form's own, and a state kept by the forms collection for this isn is reused as
            // the backup.
            if (ControlsDataMEM == null)
            {
                ControlsDataMEM = new ControlsDataMultipleElementManager(this, PropertiesParentHandle.Value);
                ControlsDataMEM.PropertyChanged += new PropertyChangedEventHandler(ControlsDataCollection_PropertyChanged);
                FormsDataMultipleElementManager formsCollection = FormsCollection as FormsDataMultipleElementManager;
                if (formsCollection != null)
                {
                    controlStates = formsCollection.GetFormRefreshData(Isn);
                }
            }
            // in case controlStates is uninitialized, we need to be able to decide whether the change is in the container parent, button style or data or not
            // this is done when retrieving new states in the method RefreshCollection
            if (controlStates == null)
            {
                UpdateFormState();
            }
            // controls are initialized after they are added to the form through CreateControl,
            // however, when the form is not fully initialized
            // controls are initialized just before the form is shown
            if (!deferInitData || forceRefresh)
            {
                ControlsDataMEM.InitData();
                initRequestDeferred = false;
            }
            else
            {
                initRequestDeferred = true;
            }
        }

        public void RefreshCollection()
        {
            RefreshCollection(false, true);
        }
        /// <param name="refreshProperties">whether to refresh the properties of the new controls</param>
        /// <param name="shouldSelectAddedControls">every form should implement when controls are added in which order the newly created controls
        /// get selected.Since in Java there are separate classes for each form and each handles new controls in a different way, this parameter is sent in order to 
        /// prevent controls from being selected and the properties strategy from changing after every control addition</param>
        public void RefreshCollection(bool refreshProperties, bool shouldSelectAddedControls)
        {
            if (CollectionRefreshed != null)
            {
                Dictionary<int, ControlState> newControlStates = new Dictionary<int, ControlState>();
                List<int> deletedControls = new List<int>();
                Dictionary<int, int> parentChangedControls = new Dictionary<int, int>();
                Dictionary<int, int> addedControls = new Dictionary<int, int>();
                // Without a backup snapshot there is nothing to diff, so subscribers get empty
                // added, deleted and parent-changed sets.
                if (controlStates != null)
                {
                    newControlStates = GetFormState(false);
                    // Added means keys in the new state but not in the backup, each mapped to its
                    // container parent. For example, backup {5, 7} and current {5, 7, 9} give
                    // added {9: parent of 9}.
                    newControlStates.Keys.Except(controlStates.Keys).ToList().ForEach(k => addedControls.Add(k, newControlStates[k].ContainerParentIsn));
                    // Deleted means keys in the backup but not in the current state. With backup
                    // {5, 7} and current {5}, deleted is [7].
                    deletedControls = controlStates.Keys.Except(newControlStates.Keys).ToList();
                    // Any key present in both snapshots whose old and new ControlState are not
                    // Equal is reported here with its new container parent, so a change in layer
                    // or style is listed too, not only a new parent.
                    parentChangedControls = (from k in newControlStates let matchedOldValue = controlStates.Any(o => ((o.Key == k.Key) && (!o.Value.Equals(k.Value)))) where matchedOldValue 
                                                 select k).ToDictionary(p=>p.Key , s=> s.Value.ContainerParentIsn);
                    // refreshing the collection is needed only when controls states are changed
                    // in that case, we need to determine what changed, control added ? deleted ? parent changed ? etc..
                    // addition : (newItems - oldItems)
                    // deletion : (oldItems - newItems)
                    // parentChange :  For all controls, compare old parent to new parent
                    // however, a control StaticLine with the same parent and style can be replaced by Form Shape with the same parent and style
                    // so, we need to check if the items are replaced
                    // for those, we need to shell replace them
                    foreach (KeyValuePair<int, ControlState> element in
                        from k in newControlStates where ShellReplaceControl(k) select k)
                    {
                        // These keys exist in the backup, so they were not added by the new-key
                        // step above and Add cannot meet a duplicate. Listing the same isn as both
                        // deleted and added makes the designer drop the control and build it
                        // again.
                        addedControls.Add(element.Key, element.Value.ContainerParentIsn);
                        deletedControls.Add(element.Key);
                    }
                }
                OnCollectionRefreshed(addedControls, deletedControls, parentChangedControls, refreshProperties, shouldSelectAddedControls);
            }
            // The snapshot is dropped after every refresh, even with no subscriber, so the next
            // refresh diffs against a snapshot taken after this point.
            controlStates = null;
        }

        // in case controlStates contain the item key and the ButtonStyle or IsShapeControl values are different
        private bool ShellReplaceControl(KeyValuePair<int, ControlState> k)
        {
            ControlState controlState;
            if (controlStates.TryGetValue(k.Key, out controlState))
            {
                // The backup holds the values the designer reported, while the new state holds the
                // property-list values. Any difference in button style, .NET type or shape flag
                // means the designer control has to be replaced.
                if (controlState.ButtonStyle != k.Value.ButtonStyle || controlState.DotNetType != k.Value.DotNetType || controlState.IsShapeControl != k.Value.IsShapeControl)
                {
                    return true;
                }
            }
            return false;
        }

        // forBackup - whether to return altered (Gui java ButtonStyle) or fixed control states for backup
        internal Dictionary<int, ControlState> GetFormState(bool forBackup)
        {
            Dictionary<int, ControlState> controlStates = null;
            // check if the control data is available
            if (!ProjectManager.Instance.IsForExpressionEditorOnly)
            {
                controlStates = new Dictionary<int, ControlState>();
                foreach (ControlData data in ControlsDataMEM.Items)
                {
                    // Isns are dictionary keys, so a duplicate isn in the collection would throw
                    // here.
                    controlStates.Add(data.Isn, GetControlState(data, forBackup));
                }
            }
            return controlStates;
        }
        private ControlState GetControlState(ControlData data, bool forBackup)
        {
            CtrlButtonTypeGui buttonStyle = 0;
            string dotNetType = null;
            bool isShapeControl = false;

            // Backup values come from the designer. With no GetDesignerControlType subscriber they
            // stay 0, null and false.
            if (forBackup)
            {
                if (GetDesignerControlType != null)
                {
                    var info = GetDesignerControlType(data.Isn);
                    buttonStyle = info.ButtonStyle;
                    isShapeControl = info.IsShapeControl;
                    dotNetType = info.DotNetControlTypeName;
                }
            }
            else
            {
                // in case we need the real data and not an adjusted data for usage in the designer class
                buttonStyle = data.PropList.IsPropertyExistsInModel(PropType.ButtonStyle) ? data.PropList.ButtonStyle : default(CtrlButtonTypeGui);
                if (data.PropList.IsPropertyExistsInModel(PropType.StaticType))
                {
                    isShapeControl = data.PropList.IsStaticShape();
                }
                dotNetType = data.PropList.IsPropertyExistsInModel(PropType.RealObjectType) ? data.PropList.GetDotNetObjectType() : null;
            }
            // The layer counts only for children of a tab container, so moving a control between
            // tab pages changes its state. For every other control the layer stays 0.
            int layer = 0;
            //for tab sons use the layer property to determine the state
            if (data.ContainerParent != null && data.ContainerParent.IsTab && data.PropList.IsPropertyExistsInModel(PropType.Layer))
            {
                layer = data.PropList.Layer;
            }
            return new ControlState(data.ContainerParentIsn, layer, buttonStyle, dotNetType, isShapeControl);
        }

        protected void SetDirty()
        {
            Task.IsDirty = true;
        }

        public void ClearAllPropListForAllChildren()
        {
            for(int i=0;i < ControlsDataMEM.Items.Count; i++)
            {
                ((ControlData)ControlsDataMEM.Items[i]).ClearProperties(false);
            }
        }

        public bool ControlIsTableSon(ControlData controlData)
        {
            // A control is a table child only when a table exists and the control's container
            // parent is that table.
            if (Table != null && controlData != null && controlData.ContainerParentIsn == Table.Isn)
                return true;

            return false;
        }

        /// <summary>
        /// Return whether the new interface type is different from the form interface type.
        /// </summary>
        /// <param name="form">The form whose interface type will be compared.</param>
        /// <param name="newInterfaceType">The new interface type.</param>
        /// <returns>Return whether the new interface type is different from the form interface type.</returns>
        public static bool IsDifferentInterfaceType(FormData form, ModelType newInterfaceType)
        {
            // A null form never counts as different.
            return (form != null && form.InterfaceType != newInterfaceType);
        }

        /// <summary>
        /// Return whether the <code>FormData</code>s have the same report number.
        /// </summary>
        /// <param name="form1">FormData#1.</param>
        /// <param name="form2">FromData#2.</param>
        /// <returns><code>true</code> if the <code>FormData</code>s have the same report number, otherwise <code>false</code>.</returns>
        public static bool IsSameReportNumber(FormData form1, FormData form2)
        {
            if (form1 == null || form2 == null)
            {
                return false;
            }
            // A form compared with itself yields false, so only two distinct forms can clash on a
            // report number.
            return (!ReferenceEquals(form1, form2)) && form1.ReportNumber == form2.ReportNumber;
        }

        #region IDesignerComponentData Members

        public ICollection<IDesignerComponentData> Children
        {
            get
            {
                return GetChildren(null);
            }
        }


        public ICollection<IDesignerComponentData> GetChildren(ControlData parent)
        {
            // A null parent selects the controls with no container parent, that is, the form's
            // top-level controls. The result is an array copy, not a live view.
            return this.ControlsDataMEM.Items
                .Where(c => (((ControlData)c).ContainerParent == null && parent == null) ||
                                                                             ((((ControlData)c).ContainerParent != null) && ((ControlData)c).ContainerParent.Equals(parent)))
                .Select(c => ((IDesignerComponentData)c)).ToArray();
        }

        #endregion
        #region IPropertyListContainer Members

        /// <inheritdoc/>
        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new FormPropertiesViewModel(this);
        }
        #endregion

    
        public ControlData CreateControl(ModelType modelType, StudioDllWrapper.ControlSubType controlSubType, int afterIsn, int parentIsn,
                                                     Point location, Size size, byte layer, bool isTableHeaderChild, ComplexIsn model)
        {
            int controlDateIsn = ControlsDataMEM.CreateNewControl(modelType, controlSubType, afterIsn,  parentIsn,
                                                     location, size, layer, isTableHeaderChild, model);
            int[] controlDataIsns = new int[] { controlDateIsn };
            // CreateNewControl yields a single isn, and element 0 is its control.
            return GetControlData(controlDataIsns)[0];
        }

        public List<ControlData> CreateControlListForVariable(int x, int y, ReferencedKey referencedKey, int parentIsn,
                                                                 ModelType modelType, StudioDllWrapper.ControlSubType controlSubType, bool isShiftKeyPressed, byte layer, bool createAsTableHeaderChild)
        {
            int[] controlDataIsns = null;
            ControlsDataMEM.CreateNewControlVariable(x, y, referencedKey, parentIsn, modelType,
                                                                 controlSubType, isShiftKeyPressed, layer, out controlDataIsns, createAsTableHeaderChild);
            return GetControlData(controlDataIsns);
        }

        internal string GetExpandedFormat(int isn)
        {
           return ControlsDataMEM.GetExpandedFormat(isn);
        }

        public bool IsMobileDesignForm()
        {
            return ProjectManager.Instance.IsMobileDesignMode && IsRCFormOrFrameSet;
        }

        /// <summary>
        /// mobile design optimization, on new form with no controls.
        /// sets the default mobile RC size to the form
        /// </summary>
        public bool CanSetMobileDefaultSize()
        {
            // This is true only for a mobile RC form or frame set with no controls, no referenced
            // model element, and both width and height still inherited.
            if (IsMobileDesignForm() && ControlsDataMEM.Items.Count == 0 && (PropList.Model == null || !PropList.Model.GetModelReference().HasReferencedElement) && PropList.IsPropertyInherited(PropType.Width) && PropList.IsPropertyInherited(PropType.Height))
                return true;

            return false;
        }

        public void SetMobileDefaultSize()
        {
            ((TorriMex.Studio.Program.DisplayForms.DisplayForms)FormsCollection).SetDefaultMobileFormSize((DisplayForm)this);
            // The property view model is cleared after the size is set, so it is rebuilt with the
            // new size.
            ClearProperties(true);
        }

        private List<ControlData> GetControlData(int[] controlDataIsns)
        {
            List<ControlData> res = new List<ControlData>();
            // An empty isn array means creation failed in the native layer, so init is skipped and
            // an empty list is returned.
            if (controlDataIsns.Count() > 0)
            {
                // Forcing init here makes the new isns resolvable through the collection right
                // away, even during a deferral.
                InitControlsInfo(true);
                foreach (int controlDataIsn in controlDataIsns)
                {
                    res.Add((ControlData)ControlsDataMEM.DataElementCollection.ByIsn(controlDataIsn));
                    Log.DebugFormat("Created ControlData in c++ succeeded ISN = {0}", controlDataIsn);
                }
            }
            else
            {
                Log.DebugFormat("Created ControlData in c++ failed");
            }
            return res;
        }

        public void DeleteControl(ControlData control)
        {
            if (ControlsDataMEM.GetByIsn(control.Isn) != null)
            {
                // The snapshot is taken before the delete, so the next refresh can report the
                // removed control. Nothing happens if the control is no longer in the collection.
                controlStates = GetFormState(true);
                ControlsDataMEM.DeleteControl(control);
                InitControlsInfo(false);
            }
        }

        public void DeleteControls(List<int> controlIsns)
        {
            // Unlike DeleteControl, this always snapshots, even when some isns are not in the
            // collection.
            controlStates = GetFormState(true);
            ControlsDataMEM.DeleteControls(controlIsns);
            InitControlsInfo(false);
        }

        public StudioDllWrapper.MESSAGE_CODE PasteControls(IntPtr dataHandle, int xy, int containerIsn, int layer, out int[] pastedControls)
        {
            StudioDllWrapper.MESSAGE_CODE result = ControlsDataMEM.PasteControls(dataHandle, xy, containerIsn,
                                  layer, out pastedControls);
            // No snapshot is taken here, so pasted controls show up as added only against a backup
            // that already existed before the paste.
            InitControlsInfo(false);
            return result;
        }

        public void ChangeZOrder()
        {
            ControlsDataMEM.ChangeAutomaticZOrTabOrder();
        }

        public void ChangeTabbingOrder()
        {
            // The children's property lists are cleared after the automatic reorder so they are
            // rebuilt. ChangeZOrder does not do this.
            ControlsDataMEM.ChangeAutomaticZOrTabOrder();
            ClearAllPropListForAllChildren();
        }

        public override void propListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is PropertyValueChangedEventArgs)
            {
                PropType propType = ((PropertyValueChangedEventArgs)e).PropType;
                switch (propType)
                {
                    // A placement change clears the form's properties entirely.
                    case PropType.Placement:
                        ClearProperties(true);
                        break;
                    case PropType.Left:
                    case PropType.Top:
                    case PropType.Width:
                    case PropType.Height:
                    case PropType.FramesLayout:
                        //The layout of the form is not a property of the form, therfore his properties need to be refreshed
                        OnPropertyChanged("PropList");
                        OnPropertyChanged(e);
                        break;
                    default:
                        break;
                }
            }
  
        }

        public void MoveColumn(int oldLayer, int newLayer)
        {
            ControlsDataMEM.ColumnReorder(oldLayer, newLayer);
        }

        /// <summary>
        /// Moves selected control or several controls to a new parent.
        /// </summary>
        public void AttachControls(int parentIsn, List<int> childIsns, int layer, bool considerAsTableHeaderChild)
        {
            // Init is forced even inside a deferral, so the refresh that follows diffs against
            // up-to-date controls.
            ControlsDataMEM.AttachControls(parentIsn, childIsns, layer, considerAsTableHeaderChild);        
            InitControlsInfo(true);
            RefreshCollection();
        }

        /// <summary>
        /// Moves selected control or several controls out of their parent. 
        /// </summary>
        public void DetachControls(List<int> childIsns)
        {
            ControlsDataMEM.DetachControls(childIsns);
            InitControlsInfo(false);
        }

        public void AddControlsInContainer(int parentIsn, int layer, List<int> childIsns, List<Point> newLocations)
        {
            ControlsDataMEM.AddControlsInContainer(parentIsn, layer, childIsns, newLocations);
            // Init is forced so the controls moved into the container are loaded now, even during
            // a deferral.
            InitControlsInfo(true);
        }

        public ControlData GetColumnByLayer(int layer)
        {

            return ControlsDataMEM.GetColumnByLayer(layer);
        }

        #region ISelectableObject Members

        public event RefreshEventHandler RefreshProperties;

        public event GetClientAreaOffsetInPixels GetClientAreaOffset;
        public event EventHandler<ValueChangedEventArgs> RefreshFormDesigner;

        private void OnRefreshProperties()
        {
            if (RefreshProperties != null)
            {
                RefreshProperties();
            }
        }

        public void OnRefreshFormDesigner(object oldValue, object newValue)
        {
            if (RefreshFormDesigner != null)
            {
                RefreshFormDesigner(this, new ValueChangedEventArgs(oldValue, newValue));
            }
        }

        public delegate int GetFormOffsetDelegate(Axis axis);

        public event GetFormOffsetDelegate GetFormOffset;

        public int GetParentFormOffset(Axis axis)
        {
            // This requires a GetFormOffset subscriber. GetOffset below returns 0 when there is
            // none.
            return GetFormOffset(axis);
        }

        public int GetOffset(Axis axis)
        {
            return GetOffset(axis, -1);
        }

        public int GetOffset(Axis axis, int isn)
        {
            int offset = 0;
            if (GetClientAreaOffset != null)
            {
                offset = GetClientAreaOffset(axis, isn);
            }
            return offset;
        }

        public event EventHandler SelectDesignerComponent;

        private void OnSelectDesignerComponent()
        {
            if (SelectDesignerComponent != null)
            {
                SelectDesignerComponent(this, new EventArgs());
            }
        }

        public void SelectForm()
        {
            OnSelectDesignerComponent();
        }

        /// <summary>
        /// Change ControlData's Z order to newIndex
        /// </summary>
        /// <param name="newIndex">New index</param>
        public void ChangeControlZOrder(ControlData controlData, int newIndex)
        {
            ControlsDataMEM.ChangeControlZOrder(controlData.Isn, newIndex);
            InitControlsInfo(false);
        }

        public void OpenHelpWindow(int isnItem)
        {
            StudioDllWrapper.Instance.OpenHelpWindow(ControlsDataMEM.Handle, isnItem, 0, false, IntPtr.Zero);
        }

        public IDisposable GetDeferInitDataObject()
        {
            // This is a plain flag, not a count, so disposing any returned object ends the
            // deferral.
            deferInitData = true;
            return new DeferInitData(this);
        }

        private class DeferInitData : IDisposable
        {
            FormData formData;

            public DeferInitData(FormData formData)
            {
                this.formData = formData;
            }

            /// <summary>
            /// The flag is cleared before the deferred init runs, so the forced init below is not
            /// deferred again.
            /// </summary>
            public void Dispose()
            {
                formData.deferInitData = false;
                if (formData.initRequestDeferred)
                {
                    formData.InitControlsInfo(true);
                }
            }
        }
        #endregion

        public virtual bool AllowedLogicRelatedCommands(ControlData control)
        {
            return false;
        }
        public virtual bool AllowedGeneralRelatedCommands(ControlData control)
        {
            return false;
        }
        public virtual bool AllowedGotoReturnObjectCommands(ControlData control)
        {
            return false;
        }

        public List<ControlData> GetRadioControlListWithSameData(ControlData currentControl)
        {
            List<ControlData> controlList = new List<ControlData>();
            var currentControlDataExpression = currentControl.PropList.GetPropertyExpression(PropType.Data);
            // Only top-level controls are searched, and the current control is skipped.
            foreach (ControlData control in Children)
            {
                if (!currentControl.Equals(control) && control.PropList.ModelType.IsRadio())
                {
                    //same ctrl by variable / expression
                    if ((currentControl.PropList.Data != null && currentControl.PropList.Data.Equals(control.PropList.Data)) ||
                        (currentControlDataExpression != 0 && currentControlDataExpression == control.PropList.GetPropertyExpression(PropType.Data)))
                    {
                        controlList.Add(control);
                    }
                }
            }
            return controlList;
        }

        // in order to prevent Radio in same group to be under different container parent
        // used in validation
        public bool AreRadioWithSameData(ControlData control1, ControlData control2)
        {
            var isRadioWithSameData = false;
            var currentControlDataExpression = control1.PropList.GetPropertyExpression(PropType.Data);
            var existingControlDataExpression = control2.PropList.GetPropertyExpression(PropType.Data);

            if (control1.PropList.ModelType.IsRadio() && control2.PropList.ModelType.IsRadio())
            {
                //same ctrl by variable / expression
                if ((control1.PropList.Data != null && control1.PropList.Data.Equals(control2.PropList.Data)) ||
                    (currentControlDataExpression > 0 && currentControlDataExpression == existingControlDataExpression))
                {
                    isRadioWithSameData = true;
                }
            }
            return isRadioWithSameData;
        }
        #region IValidatable Members

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new FormPropertiesValidationRulesSet(this);
        }

        #endregion

        public bool ShouldOpenLayoutDialog()
        {
            // A read-only program never opens the dialog. Otherwise it opens only when the model
            // has frames layout and its value is 0.
            if (IsProgramReadOnly) 
                return false;

            return PropList.IsPropertyExistsInModel(PropType.FramesLayout) && PropList.FramesLayout == 0;
        }

        public virtual bool IsFitToFormAllowed(ControlData controlData)
        {
            return false;
        }
    }
}
