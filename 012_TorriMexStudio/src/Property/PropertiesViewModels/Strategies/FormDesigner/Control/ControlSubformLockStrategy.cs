/*
 * Handles the subform lock property. It is editable only when the model has SubformType and the
 * subform is of Parameter type or has at least one parameter.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlSubformLockStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        private IPropertyListContainer propertyListContainer;

        public ControlSubformLockStrategy(IPropertyListContainer propertyListContainer, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
            this.propertyListContainer = propertyListContainer;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = true;
            if (list.IsPropertyExistsInModel(PropType.SubformType))
            {
                // A null Parameters counts as zero, and otherwise the value is cast to
                // ArgumentList to read Count. A non-Parameter subform with two parameters becomes
                // editable, and with none it stays read-only.
                int parmCount = (list.Parameters == null) ? 0 : ((TorriMex.Studio.Program.Arguments.ArgumentList)list.Parameters).Count;
                if (list.SubformType == SubformType.Parameter || parmCount > 0 )
                {
                    isReadOnly = false;
                }
            }
            return isReadOnly;
        }
    }
}
