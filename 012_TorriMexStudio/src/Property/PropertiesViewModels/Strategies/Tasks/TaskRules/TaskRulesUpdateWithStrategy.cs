/*
 * Reports the storage type character of an update rule's target variable. A BLOB vector is turned
 * into a GUI character from its BlobType; any other attribute is cast straight to char.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesUpdateWithStrategy : TaskLineStrategyBase, IPropertyStorageType
    {
        public TaskRulesUpdateWithStrategy(Program.TaskItem.TaskLine taskLine) : base(taskLine) { }

        public char GetStorageType(char defaultStorageType)
        {
            // Requires a LogicUpdateOperation line; another TaskLine type makes the cast throw.
            if (((Program.Logic.Operation.LogicUpdateOperation)taskLine).Update.Var.Attr == StorageAttributeType.BLOB_VECTOR)
                return VariableBase.AttrGuiCharFromBlobType(((Program.Logic.Operation.LogicUpdateOperation)taskLine).Update.Var.BlobType);
            
            return (char)((Program.Logic.Operation.LogicUpdateOperation)taskLine).Update.Var.Attr;
        }
    }
}
