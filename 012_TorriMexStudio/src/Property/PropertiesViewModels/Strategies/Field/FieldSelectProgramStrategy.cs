/*
 * Handles a field's select program on top of ProgramStrategy. The constructor unwraps the
 * container the same way as the prompt strategy. For task fields that are neither model nor
 * virtual the property is locked, and BLOBs are also locked.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldSelectProgramStrategy : ProgramStrategy, IPropertyReadOnly
    {
        private MagicPropListBase list;
        private DataElement.IPropertyListContainer propertyListContainer;
        private FieldViewModelType fieldViewModelType;

        public FieldSelectProgramStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer, PropType.SelectProgram)
        {
            // The container kind decides fieldViewModelType, and for variable operations the
            // underlying Fld is stored.
            if (propertyListContainer is DataViewVariableOperation)
            {
                DataViewVariableOperation variableOperation = propertyListContainer as DataViewVariableOperation;
                fieldViewModelType = FieldViewModelType.TASK;
                this.propertyListContainer = variableOperation.Variable.Fld;
            }
            else if (propertyListContainer is LogicVariableOperation)
            {
                LogicVariableOperation variableOperation = propertyListContainer as LogicVariableOperation;
                fieldViewModelType = FieldViewModelType.SUB_FORM;
                this.propertyListContainer = variableOperation.Variable.Fld;
            }
            else
            {
                fieldViewModelType = FieldViewModelType.NON_TASK;
                this.propertyListContainer = propertyListContainer;
            }
            // As in the prompt strategy, list comes from the container that was passed in, because
            // the parameter hides the field.
            list = propertyListContainer.PropList;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool returnVal = defaultReadOnly;

            // This returns early, so the BLOB rule below is not evaluated for these task fields.
            if (!propertyListContainer.PropertiesViewModel.IsModel && !((Fld)propertyListContainer).IsVirtual &&
                fieldViewModelType == FieldViewModelType.TASK)
                return true;

            // For BLOB fields the setting is locked.
            if (list.Attribute == StorageAttributeType.BLOB)
                returnVal = true;

            return returnVal; ;
        }
        /// <summary>
        /// This override replaces ProgramStrategy's visibility without calling it. Complex blobs
        /// are hidden, and every other field gets the caller's default.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            if (list.IsComplexBlob())
                returnVal = false;

            return returnVal;
        }
    }
}
