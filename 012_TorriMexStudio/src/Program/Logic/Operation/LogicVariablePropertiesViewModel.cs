/*
 * Adjusts a variable operation's property view model so that the initial value and both range
 * bounds use the storage type currently selected for the variable's attribute. Every other
 * property is left to the base view model.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Program.Logic.Operation
{
    internal class LogicVariablePropertiesViewModel : VariablePropertiesViewModel
    {
        private LogicVariableOperation logicVariableOperation;

        public LogicVariablePropertiesViewModel(LogicVariableOperation logicVariableOperation) : base(logicVariableOperation)
        {
            this.logicVariableOperation = logicVariableOperation;
        }

        public override char GetStorageType(PropType propType)
        {
            switch (propType)
            {
                case PropType.Init:
                case PropType.RangeFrom:
                case PropType.RangeTo:
                    // Init, RangeFrom and RangeTo all fall through to this single return, so the
                    // three always report the same storage type.
                    return (char)logicVariableOperation.Variable.AttributeSelectedValue;
            }

            return base.GetStorageType(propType);
        }
    }
}
