/*
 * Guards changes to a field's storage attribute and supplies the converter that displays it.
 * Confirm first resolves the underlying Fld from whatever container the grid holds. It then asks
 * the user only when the change would reset the field's part-of-datetime connection.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using System.ComponentModel;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldAttributeStrategy : FieldStrategyBase, IConfirmSetPropertyData , IPropertyDisplay
    {
        /// <summary>
        /// Kept to resolve the Fld in Confirm and to build the converter.
        /// </summary>
        private IPropertyListContainer container;
        
        private bool isModel;
        public FieldAttributeStrategy(IPropertyListContainer propertyListContainer, bool isModel)
            : base(propertyListContainer)
        {
            this.container = propertyListContainer;
            this.isModel = isModel;

        }

        private void FldRealSetComProps()
        {
           
            if ((list.IsModelField() && list.FieldStyle == FldStyle.ActiveXComponent) || (list.IsModelField() && list.FieldStyle == FldStyle.ActiveXCall))
            {
                list.ObjSubPath = null;
                list.ObjStoredAs = (FieldComType)ComStorageType.None;
            }
        }

        #region IConfirmSetPropertyData Members

        public bool Confirm(object oldValue, object newValue)
        {
            Fld fld = null;
            var result = true;
            // The container may be a logic or data view variable operation, which wraps the Fld,
            // or the Fld itself. For any other type the as-cast yields null.
            if (container is LogicVariableOperation)
            {
                fld = ((LogicVariableOperation)container).Variable.Fld;
            }
            else
            {
                if (container is DataViewVariableOperation)
                {
                    fld = ((DataViewVariableOperation)container).Variable.Fld;
                }
                else
                {
                    fld = container as Fld;
                }
            }
            // Only changes that would reset the part-of-datetime link need confirmation. Yes keeps
            // the change and any other answer rejects it; all other changes pass.
            if (fld.ShouldResetPartOfDateTime(oldValue, newValue))
            {
                if (MgMessageBox.ConfirmationBox(TorriMex.Studio.Properties.Resources.ChangeDateTimeConnection_s) == System.Windows.MessageBoxResult.Yes)
                {

                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        public TypeConverter GetConverter()
        {
            return new FieldAttributeConverter(container);
        }

        #endregion
    }
}
