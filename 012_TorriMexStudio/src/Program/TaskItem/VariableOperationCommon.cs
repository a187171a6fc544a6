using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.TaskItem
{
    /// <summary>
    /// View-model shared by variable operation lines; it maps the line's Vee and task Fld to the
    /// grid columns.
    /// </summary>
    public class VariableOperationCommon : ObservableObject
    {
        ComponentElementReference modelReference;
        public TaskLine taskLine;
        string variableName;

        public VariableOperationCommon(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #region Binding Properties

        [PropertyUsedInHashCode]
        public Vee Vee { get { return (Vee)taskLine.DataObject; } }

        [PropertyUsedInHashCode]
        public Fld Fld
        {
            get { return this.taskLine.Task.GetFldByVee(this.Vee); }
        }

        #endregion //Binding Properties

        #region Screen helper functions

        /// <summary>
        /// the source displayed on the grid according to the vee type.
        /// In case of column task\header task scenario offer the header name as default.
        /// </summary>
        public string DataSource
        {
            get
            {
                string dataSource = "";
                // Neither column nor parameter means virtual; a parameter is checked before
                // column.
                if (!Vee.IsColumn && !Vee.IsParameter)
                    dataSource = Resources.Virtual_s;
                else if (Vee.IsParameter)
                    dataSource = Resources.Parameter_s;
                else if (Vee.IsColumn)
                {
                    if (taskLine.ParentTaskLine is DataViewHeader) //this is the right place to check it if we still use Move on the value and assing fields in on of the drag and drop operations we could make from the edit mode
                    {
                        dataSource = (taskLine.ParentTaskLine as DataViewHeader).Name;
                    }
                    else
                    {
                        // Falls back to the main source header when the column sits under no
                        // header; with no such header the source stays empty.
                        var mainSrcHeader = (DataViewHeader)taskLine.Task.DataView.MainSrcTaskLine;
                        if (mainSrcHeader != null)
                            dataSource = mainSrcHeader.Name;
                    }
                }

                return dataSource;
            }
        }

        /// <summary>return the variable literal for display\sl machine</summary>
        public string VariableLiteral
        {
            get
            {
                if (Vee == null)
                    return "";

                // The literal is computed from the display position, not the ISN, so reordering
                // lines changes it.
                int displayIdx = taskLine.Task.veeCollection.Isn2DisplayIdx(Vee.Isn);
                return taskLine.Task.CalculateLiteralFromVee(displayIdx, 0);
            }
           set{}
        }

        [PropertyUsedInHashCode]
        public int VariableIndex
        {
            get
            {
                Vee vee = null;
                int Result = 0;

                if (Vee != null)
                {
                    // A virtual's index counts earlier virtuals of the same parameter kind plus
                    // one. With two such virtuals above it, the result is 3.
                    if (Vee.IsVirtual == true)
                    {
                        // find the index of the current line 
                        // (excluding the columns located after the current line as they are not yet created):
                        int currentLineIndex = taskLine.Task.veeCollection.Items.IndexOf(taskLine.Task.veeCollection.ByIsn(taskLine.Flw.ObjectIsn));

                        // run on all the previous virtual fields and count the number of virtuals of the same type:
                        for (int i = 0; i < currentLineIndex; i++)
                        {
                            vee = (Vee)taskLine.Task.veeCollection[i];
                            if ((vee.IsVirtual == true) && (Vee.IsParameter == vee.IsParameter))
                                Result += 1;
                        }

                        // as we do not want to consider the field being edited (which is ourselves 
                        // and might not be created in all cases), we always consider the index to be the nexts
                        Result += 1; //pls read above!
                    }
                    else
                        Result = Vee.Fld;
                }

                return Result;
            }

            set
            {
                // Only columns accept a new index, and only when it differs.
                if ((Vee != null) && (Vee.IsColumn) && (Vee.Fld != value))
                {
                    if (Fld != null)//the Fld already exists ...
                    {
                        OnPropertyChanged("Fld");
                    }

                    Vee.Fld = value;

                    // An index with no matching task field is reset to 0, and 0 clears the line's
                    // properties.
                    if (Fld == null)  // .... but the vee does not point to any task fld
                        Vee.Fld = 0;

                    if (Vee.Fld == 0)
                        taskLine.ClearProperties(true);

                    // The old display name belonged to the previous field, so it is dropped.
                    Vee.RealVeeName = ""; // == realFldName; When the Fld changes no need to keep the RealVeeName 

                    // The empty name asks bindings to refresh every property.
                    OnPropertyChanged("");
                    OnPropertyChanged("IsPictureReadOnly");
                    OnPropertyChanged("VariableName"); //VariableName for MultiColoumn Grid when the Fld are equal
                }
            }
        }

        [PropertyUsedInHashCode]
        public string VariableName
        {
            get
            {
                // the field can be a virtual field or a task field
                if (Vee.IsVirtual)
                    GetVariableDesc(Vee, ref variableName);
                else if (!string.IsNullOrEmpty(Vee.RealVeeName))
                    variableName = Vee.RealVeeName;
                else if (Fld != null)
                    variableName = Fld.Name;
                else
                    variableName = MgVar.DEFAULT_STRING_DISPLAY;
                return variableName;
            }
            set
            {
                // remove the right spaces from set
                string val = value.TrimEnd();

                if ((variableName == null || !variableName.Equals(val)))
                {
                    // the field can be a virtual field or a task field
                    if (Vee.IsVirtual)
                        SetVariableDesc(Vee, val);
                    else if (Fld != null)
                        Vee.RealVeeName = val;

                    OnPropertyChanged("VariableName");
                }
            }
        }

        [PropertyUsedInHashCode]
        public string VariableDisplayName
        {
            get
            {
                string res = string.Empty;
                if (!string.IsNullOrEmpty(Vee.VariableDisplayName))
                    res = Vee.VariableDisplayName;
                else if (Fld != null)
                    res = Fld.PropList.DisplayName;
                return res;
            }
            set
            {
                // Writes go where the getter read from: the Vee's own display name when set, else
                // the field's.
                if (!string.IsNullOrEmpty(Vee.VariableDisplayName))
                    Vee.VariableDisplayName = value;
                else if (Fld != null)
                    Fld.PropList.DisplayName = value;
            }
        }


        #endregion //Screen helper functions

        #region Attribute Combo

        public EnumDisplayer AttributeComboBoxItems
        {
            get
            {
                return CalcAttributeComboBoxItems();
            }
        }

        public EnumDisplayer CalcAttributeComboBoxItems()
        {
            var storageTypesAndModes = new List<object>();
            // handle this options only...
            var enumValues = new object[] { StorageAttributeType.ALPHA, 	StorageAttributeType.ZSTRING, 		StorageAttributeType.ZSTRING_UNICODE, 
                StorageAttributeType.NUMERIC, 	StorageAttributeType.LOGICAL, 		StorageAttributeType.DOT_NET, 
                StorageAttributeType.BLOB, 		StorageAttributeType.DATE, 			StorageAttributeType.MEMO, 
                StorageAttributeType.TIME, 		StorageAttributeType.UNICODE};

            storageTypesAndModes.AddRange(enumValues);

            if (Vee.IsColumn)
                storageTypesAndModes.Add(StorageAttributeType.NULL_TYPE);

            return TaskUtils.CreateEnumDisplayer(typeof(StorageAttributeType), storageTypesAndModes);
        }

        [PropertyUsedInHashCode]
        public com.torrimex.util.StorageAttributeType AttributeSelectedValue
        {
            get
            {
                if (!HasValidPropList)
                    return com.torrimex.util.StorageAttributeType.NULL_TYPE;

                var attribute = taskLine.PropList.Attribute;

                // ZSTRING is shown as a finer type by its field style; other styles show ZSTRING
                // itself.
                if (attribute == StorageAttributeType.ZSTRING)
                {
                    switch (taskLine.PropList.FieldStyle)
                    {
                    case com.torrimex.util.FldStyle.UNI:
                        attribute = com.torrimex.util.StorageAttributeType.ZSTRING_UNICODE; break;
                    case com.torrimex.util.FldStyle.NUM:
                        attribute = com.torrimex.util.StorageAttributeType.NUMERIC; break;
                    case com.torrimex.util.FldStyle.LOG:
                        attribute = com.torrimex.util.StorageAttributeType.LOGICAL; break;
                    case com.torrimex.util.FldStyle.DOTNET:
                        attribute = com.torrimex.util.StorageAttributeType.DOT_NET; break;
                    }
                }

                return attribute;
            }

            set
            {
                if (value != AttributeSelectedValue)
                {
                    // Writing back stores the chosen value directly, so a mapped type such as
                    // NUMERIC is stored as itself. Plain ZSTRING chosen for a ZSTRING that its
                    // field style shows as a finer type gets the normal style back, so it sticks.
                    if (value == com.torrimex.util.StorageAttributeType.ZSTRING && taskLine.PropList.Attribute == com.torrimex.util.StorageAttributeType.ZSTRING)
                        taskLine.PropList.FieldStyle = com.torrimex.util.FldStyle.NORMAL;
                    taskLine.PropList.Attribute = value;
                    OnPropertyChanged("IsPictureReadOnly");
                }
            }
        }

        #endregion //Attribute Combo

        #region Model

        public bool ModelIsDefined
        {
            get
            {
                // A model ISN of 0 means no model is assigned.
                return HasValidPropList && taskLine.PropList.Model.Model.Isn != 0;
            }
        }

        internal Model Model
        {
            get
            {
                if (HasValidPropList)
                {
                    // the case bellow is problematic because we do not want to build the model on each get
                    if (modelReference == null)
                        UpdateModelReference();

                    // The reference is built once and cached; a model change through ModelIndex
                    // updates it in place.
                    return modelReference.ReferencedElement as Model;
                }
                return null;
            }
        }

        public int ModelIsn
        {
            get
            {
                if (HasValidPropList)
                    return taskLine.PropList.Model.Model.Isn;
                return 0;
            }
            set { }
        }

        [PropertyUsedInHashCode]
        public int ModelIndex
        {
            get
            {
                if (HasValidPropList)
                {
                    if (modelReference == null)
                        UpdateModelReference();
                    return modelReference.DisplayIndex;
                }
                return 0;
            }
            set
            {
                if (modelReference == null)
                    UpdateModelReference();

                // The model property is deep-copied and then replaced, so the prop list sees a new
                // value and raises its change.
                if (modelReference.DisplayIndex != value)
                {
                    modelReference.DisplayIndex = value;
                    MgModel modelprop = taskLine.PropList.Model.DeepCopy();
                    modelprop.Model = modelReference.ReferencedElementKey;
                    taskLine.PropList.Model = modelprop;
                }
            }
        }
        #endregion //Model

        #region Picture

        [PropertyUsedInHashCode]
        public string Picture
        {
            get
            {
                if (HasValidPropList)
                    return taskLine.PropList.Picture;
                return "";
            }
            set
            {
                if (taskLine.PropList.Picture != value)
                    taskLine.PropList.Picture = value;
            }
        }
        #endregion //Picture

        #region Update Style

        public com.torrimex.util.VeeDiffUpdate UpdateStyle
        {
            get
            {
                // Only MEMO fields keep the Vee's update style; every other case reports ClearRow.
                if (Fld != null && Fld.Attr == com.torrimex.util.StorageAttributeType.MEMO)
                    return this.Vee.DiffUpdate;
                else
                    return com.torrimex.util.VeeDiffUpdate.ClearRow;
            }
        }
        #endregion  // Update Style

        #region Methods on Vee

        public void GetVariableDesc(Vee Vee, ref string Desc)
        {
            Desc = "";
            if (Fld != null)
                Desc = Fld.Name;
        }

        public void SetVariableDesc(Vee Vee, string Desc)
        {
            if (Fld != null)
                Fld.Name = Desc;
        }
        #endregion // Methods on Vee

        #region UI Controling

        public bool InitDataIsDefault
        {
            get
            {
                return this.Vee.Assg.ReferencedElementKey == 0;
            }
        }

        /// <summary>
        /// Controls the visibility of the attribute combobox on the grid.
        /// diesplay the combobox only on virtual fields, for columns or using a model as there is nothing to select.
        /// in the task base we should display it only where a fld is not select cause form using new fld user cannot select the attribute.
        /// </summary>
        public Visibility IsAttributeComboBoxVisibility
        {
            get
            {
                // The attribute combo and text box are exact opposites, so exactly one is ever
                // visible.
                return (!Vee.IsColumn && !ModelIsDefined && (Fld == null || Fld.CanBeModified()))
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility IsAttributeTextBoxVisibility
        {
            get
            {
                return (!Vee.IsColumn && !ModelIsDefined && (Fld == null || Fld.CanBeModified()))
                    ? Visibility.Collapsed : Visibility.Visible;
            }
        }
       
        public bool IsPictureReadOnly
            { get { return ((Vee.IsColumn && Fld != null) || ModelIsDefined); } }

        /// <summary>
        /// create a new proplist according to the vee type (duplicate for a column/reference the actual one for virtuals/parameters).
        /// set the parent of the proplist and add virtual propertties.
        /// </summary>
        public MagicPropList CreateProplist(HashSet<PropType> propertiesToBreak)
        {
            // Fld must not be null here; its prop list is the source.
            var srcPropList = Fld.PropList;
            MagicPropList propList;
            // Columns get their own prop list owned by this object; virtuals and parameters share
            // the field's list, so edits reach the field.
            if (Vee.IsColumn)
            {
                propList = new TorriMex.Studio.Property.TaskElementPropList(taskLine.Task,
                                            srcPropList.ModelType);
                propList.SetParentPropertyListContainer(this);
            }
            else // If the fld is not yet defined.
                propList = srcPropList;

            // Old broken virtual properties are cleared before new ones are created, so repeated
            // calls do not pile them up.
            propList.ClearVirtualBrokenProperties();
            propList.CreateVirtualProperties(this, taskLine.PropertyFactory, propertiesToBreak);

            return propList;
        }

        public bool IsVariableOperationNotColumn
        { get { return !Vee.IsColumn; } }

        /// <summary>
        /// define if the vee operation picture should be focusable or not focusable.
        /// </summary>
        public bool IsPictureFocusable
        { get { return IsVariableOperationNotColumn && !this.HasModel; } }

        public bool HasModel
        { get { return ModelIsDefined; } }

        public bool IsModelFocusable
        { get { return (Vee.IsParameter || Vee.IsVirtual) && (Fld != null && Fld.CanBeModified()); } }

        public bool IsVariableIndexFocusable
        { get { return Vee.IsColumn; } }

        /// <summary>
        /// used when propList is null, than there is a need to collapse the grid cell. 
        /// </summary>
        public bool IsModelVisibility
        { get { return Vee.Fld != 0; } }

        bool HasValidPropList
        {
            get
            {
                // A disposed line may still be bound, so every prop-list access is guarded by this
                // check.
                return !taskLine.IsDisposed && taskLine.PropList != null;
            }
        }
        #endregion

        /// <summary>
        /// Event handler called when the property list raises "PropInterface.PROP_TYPE_COMPONENT_INTERFACE" property
        /// It's called by reflection from the property list.
        /// It is case sensitive!
        /// </summary>
        /// <param name="changedProperty">The changed property</param>
        public void OnPropListChange(PropType changedProperty)
        {
            // Only a ComObject change refreshes all bindings; other property types are ignored
            // here.
            if (changedProperty == PropType.ComObject)
                OnPropertyChanged("");
        }

        #region PRIVATE API

        private void UpdateModelReference()
        {
            if (HasValidPropList)
            {
                modelReference = taskLine.PropList.Model.GetModelReference();
                // Subscribes on each rebuild; callers rebuild only when the reference is null, so
                // this runs once per reference.
                modelReference.PropertyChanged += modelReference_PropertyChanged;
            }
        }

        private void modelReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion PRIVATE API
    }
}
