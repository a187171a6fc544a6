/*
 * Locks the property for rich client tasks, interactive or not, and for the main program; every
 * other task kind stays editable, and defaultReadOnly plays no part.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesCycleOnRecordStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesCycleOnRecordStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return Task.IsTaskRichClient || Task.IsMainProgram;
        }

        #endregion
	}
}
