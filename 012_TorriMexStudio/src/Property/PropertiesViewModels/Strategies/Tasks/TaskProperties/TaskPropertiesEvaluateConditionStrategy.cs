/*
 * Locks the property for the main program and nothing else, reading the flag through the base
 * class Task property each time IsReadOnly runs, so the answer follows the current task header.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
    public class TaskPropertiesEvaluateConditionStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesEvaluateConditionStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return Task.IsMainProgram;
        }

        #endregion
	}
}
