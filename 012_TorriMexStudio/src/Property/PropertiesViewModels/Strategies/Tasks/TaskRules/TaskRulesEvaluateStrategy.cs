/*
 * Reports the storage type character of an evaluate rule's result variable. A BLOB vector is
 * converted to a GUI character from its BlobType; any other attribute is cast straight to char.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesEvaluateStrategy : TaskLineStrategyBase, IPropertyStorageType
    {
        public TaskRulesEvaluateStrategy(Program.TaskItem.TaskLine taskLine) : base(taskLine) { }

        public char GetStorageType(char defaultStorageType)
        {
            // The line must be a LogicEvaluateOperation; any other TaskLine makes the cast throw
            // InvalidCastException.
            if (((Program.Logic.Operation.LogicEvaluateOperation) taskLine).Evaluate.ResultVee.Attr == StorageAttributeType.BLOB_VECTOR)
                return VariableBase.AttrGuiCharFromBlobType(((Program.Logic.Operation.LogicEvaluateOperation)taskLine).Evaluate.ResultVee.BlobType);
            
            return (char)((Program.Logic.Operation.LogicEvaluateOperation)taskLine).Evaluate.ResultVee.Attr;
        }
    }
}
