/*
 * Handles a field's prompt text on top of HelpStrategy. The constructor works out what kind of
 * container it received and, for variable operations, keeps the underlying field. That field and
 * the container kind then decide the read-only rule.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldPromptStrategy : HelpStrategy, IPropertyReadOnly
    {
        private MagicPropListBase list;
        private DataElement.IPropertyListContainer propertyListContainer;
        private FieldViewModelType fieldViewModelType;

        public FieldPromptStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer, PropType.Prompt)
        {
            // A data-view variable operation counts as a TASK field, and a logic variable
            // operation counts as a SUB_FORM field. In both cases the stored container is the
            // variable's Fld, not the operation.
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
            // The constructor parameter hides the field here, so list is the PropList of the
            // container that was passed in, not the unwrapped Fld.
            list = propertyListContainer.PropList;
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Task fields that are neither model nor virtual cannot change their prompt.
            if (!propertyListContainer.PropertiesViewModel.IsModel && !((Fld)propertyListContainer).IsVirtual &&
                fieldViewModelType == FieldViewModelType.TASK)
                return true;
            return defaultReadOnly;
        }
        public override bool IsVisible(bool defaultVisibility)
        {
            // Vector fields never show a prompt. All other fields defer to HelpStrategy.
            if (list.IsFieldVector())
                return false;

            return base.IsVisible(defaultVisibility);
        }
    }
}
