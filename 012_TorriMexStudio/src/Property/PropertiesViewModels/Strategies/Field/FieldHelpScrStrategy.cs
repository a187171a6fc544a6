/*
 * Adapts the shared help-screen property strategy to fields. The constructor works out which kind
 * of view model it was created for and keeps that kind together with the field container, and
 * IsReadOnly and IsVisible then use that state.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldHelpScrStrategy : HelpStrategy, IPropertyReadOnly
    {
        /// <summary>
        /// Taken from the constructor argument's PropList, so for an operation it is the
        /// operation's list, not the resolved field's.
        /// </summary>
        private MagicPropListBase list;
        private IPropertyListContainer propertyListContainer;
        FieldViewModelType fieldViewModelType;

        /// <summary>
        /// A data-view variable operation maps to the screen view model and a logic variable
        /// operation to the task view model; in both cases the stored container is the operation's
        /// Variable.Fld, and anything else is kept as is under the MSC view model.
        /// </summary>
        public FieldHelpScrStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer, PropType.HelpScr)
        {
            if (propertyListContainer is DataViewVariableOperation)
            {
                DataViewVariableOperation operation = (DataViewVariableOperation)propertyListContainer;
                fieldViewModelType = FieldViewModelType.SCREEN_FIELD_VIEW_MODEL;
                this.propertyListContainer = operation.Variable.Fld;
            }
            else if (propertyListContainer is LogicVariableOperation)
            {
                LogicVariableOperation operation = (LogicVariableOperation)propertyListContainer;
                fieldViewModelType = FieldViewModelType.TASK_FIELD_VIEW_MODEL;
                this.propertyListContainer = operation.Variable.Fld;
            }
            else
            {
                fieldViewModelType = FieldViewModelType.MSC_FIELD_VIEW_MODEL;
                this.propertyListContainer = propertyListContainer;
            }
            this.list = propertyListContainer.PropList;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The help screen is locked only for a non-virtual field seen through a data-view
            // operation while not editing a model; in every other case defaultReadOnly is
            // returned.
            if (!propertyListContainer.PropertiesViewModel.IsModel && !((Fld)propertyListContainer).IsVirtual && fieldViewModelType == FieldViewModelType.SCREEN_FIELD_VIEW_MODEL)
                return true;
            return defaultReadOnly;
        }
        public override bool IsVisible(bool defaultVisibility)
        {
            // ActiveX, OLE, vector and .NET fields never show it; other fields defer to
            // HelpStrategy's visibility rule.
            if (list.IsFieldActiveX() || list.IsFieldOle() || list.IsFieldVector() || list.IsFieldDotNet())
                return false;
            return base.IsVisible(defaultVisibility);
        }
    }
}
