/*
 * Row model for one variable in the variable pick lists. An item is built either from a native
 * DisplayedVariableItemData record or from a VariableOperationCommon. The ColumnProperties
 * attributes choose which properties become columns and in what order. The operation type and
 * display name are looked up from the task's variable collection by Isn each time they are read.
 * Marshaling is not supported in either direction.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Variables
{
    public class DisplayedVariableItem : IVariableItem, IItemName, IComment, IItemID
    {

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Raises PropertyChanged only when a handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, eventArgs);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #region Public Properties

        /// <summary>
        /// By DisplayIndex the columns run ID (Literal), Name, Model, Attribute, Picture,
        /// DataSource.
        /// </summary>
        [ColumnProperties(IsVisible = true, DisplayIndex = 1, HeaderResourceKey = "ID_s", MaxLength = 6, LayoutWeight = 0)]
        public string Literal { get; private set; }

        [ColumnProperties(IsVisible = true, DisplayIndex = 2, MaxLength = 30, LayoutWeight = 4)]
        public string Name { get; private set; }

        [ColumnProperties(IsVisible = true, DisplayIndex = 4)]
        public StorageAttributeType Attribute { get; private set; }

        [ColumnProperties(IsVisible = true, DisplayIndex = 6, MaxLength = 30, InitialLength = 22, LayoutWeight = 3)]
        public string DataSource { get; private set; }

        [ColumnProperties(IsVisible = true, DisplayIndex = 5, InitialLength = 15, LayoutWeight = 2)]
        public string Picture { get; private set; }

        [ColumnProperties(IsVisible = true, DisplayIndex = 3, HeaderResourceKey = "Model_s", MaxLength = 30, InitialLength = 22, LayoutWeight = 3)]
        public string ModelName { get; private set; }

        public SetDirtyDelegate SetDirtyDelegate { get; set; }
        public PropertyChangeCallback PropertyChangeDelegate { get; set; }
        public int Isn { get; set; }
        public int HeaderIsn { get; set; }
        public VeeMode Type { get; set; }
        public Task Task { get; set; }
        public TorriMex.Studio.DataSource.Fld Fld { get; set; }
        public bool IsFromLogic { get; set; }
        public string Comment { get; set; }
        public bool CanUseInForm { get; private set; }
        /// <summary>
        /// ID returns Literal, which VariableNameAndIDFilter compares with the search text.
        /// </summary>
        public string ID => Literal;

        #endregion

        public DisplayedVariableItem(StudioDllWrapper.DisplayedVariableItemData dllElement, Task task, bool isFromLogic)
        {
            // The record is converted first because it sets Isn, and Task must be assigned before
            // Fld is looked up through the Vee with that Isn.
            ConvertFromDllElement(dllElement);
            Task = task;
            IsFromLogic = isFromLogic;
            Fld = Task.GetFldByVee((Vee)Task.veeCollection.Items.GetItemByKey(Isn));
        }

        public DisplayedVariableItem(VariableOperationCommon variableOperation)
        {
            Isn = variableOperation.Vee.Isn;
            Name = variableOperation.VariableName;
            Literal = variableOperation.VariableLiteral;
            Attribute = variableOperation.AttributeSelectedValue;
            DataSource = variableOperation.DataSource;
            Type = variableOperation.Vee.Mode;
            Task = variableOperation.taskLine.Task;
            Picture = variableOperation.Picture;
            // ModelName is empty when the operation has no model; CanUseInForm is not assigned
            // here and keeps its default of false.
            ModelName = variableOperation.Model == null ? "" : variableOperation.Model.Name;
            Fld = variableOperation.Fld;
            // True only when the task line is a LogicVariableOperation.
            IsFromLogic = variableOperation.taskLine is LogicVariableOperation;
            Comment = variableOperation.taskLine.Comment;
        }

        public System.IntPtr MarshalData(object dataManager)
        {
            // Both marshaling calls throw NotSupportedException.
            throw new System.NotSupportedException();
        }

        public void UnmarshalData(IntPtr marshalledData, object DataManager)
        {
            throw new System.NotSupportedException();
        }

        public void ConvertFromDllElement(StudioDllWrapper.DisplayedVariableItemData dllElement)
        {
            // Comment and Picture go through the Unicode UnmarshalAndFree helper, and Name,
            // DataSource and ModelName through the ANSI one. Literal is a character array turned
            // into a string with surrounding whitespace trimmed.
            Comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Comment);
            Literal = new string(dllElement.Literal).Trim();
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Name);
            Attribute = (StorageAttributeType)dllElement.Attribute;
            DataSource = MarshalObject.UnmarshalAndFreeAnsi(dllElement.DataSource);
            Picture = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Picture);
            ModelName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.ModelName);
            Isn = dllElement.VeeIsn;
            CanUseInForm = dllElement.CanUseInForm;
        }

        public DataViewOperationType GetOperationType()
        {
            Vee variableElement = (Vee)Task.veeCollection.Items.GetItemByKey(Isn);
            // A variable that is both a column and a parameter gives SetCor, since the column test
            // comes first; a variable that is neither gives SetVar.
            if (variableElement.IsColumn)
            {
                return DataViewOperationType.SetCor;
            }
            if (variableElement.IsParameter)
            {
                return DataViewOperationType.SetPar;
            }
            return DataViewOperationType.SetVar;
        }

        public string VariableDisplayName
        {
            get
            {
                // Prefers the Vee's own display name, falls back to the Fld's display name, and
                // returns an empty string when neither exists.
                string displayName = string.Empty;
                var element = (Vee)Task.veeCollection.Items.GetItemByKey(Isn);

                //Get Element display name
                if (!string.IsNullOrEmpty(element.VariableDisplayName))
                {
                    displayName = element.VariableDisplayName;
                }
                else if (Fld != null)
                {
                    displayName = Fld.PropList.DisplayName;
                }

                return displayName;
            }
        }

        public StorageAttributeType ToolboxAttribute
        {
            get
            {
                // A BLOB field with the OLE field style is reported as DOTNET; any other field
                // returns its own attribute. Fld must be set.
                if (Fld.Attr == StorageAttributeType.BLOB && Fld.PropList.FieldStyle == FldStyle.OleType)
                {
                    return StorageAttributeType.DOTNET;
                }

                return Fld.Attr;
            }
        }
    }
}
