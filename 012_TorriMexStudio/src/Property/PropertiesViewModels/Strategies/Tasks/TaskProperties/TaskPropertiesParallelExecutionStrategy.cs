/*
 * Locks the property for the main program, for tasks whose header has IsProgram false, and for
 * browser tasks.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesParallelExecutionStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesParallelExecutionStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (Task.IsMainProgram)
            {
                return true;
            }

            // Example: a browser task whose header is a program still gets true from the second
            // half of this test.
            if (!Task.TaskHeader.IsProgram ||
                Task.IsTaskBrowser)
            {
                return true;
            }

            return false;
        }

        #endregion
	}
}
