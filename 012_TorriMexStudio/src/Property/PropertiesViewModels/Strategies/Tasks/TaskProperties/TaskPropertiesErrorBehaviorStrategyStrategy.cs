/*
 * Whether the property is read-only comes only from Task.IsMainProgram: the main program cannot
 * edit it, every other task can, and the defaultReadOnly value passed in is ignored.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesErrorBehaviorStrategyStrategy : TaskPropertiesStrategyBase,IPropertyReadOnly
	{
		public TaskPropertiesErrorBehaviorStrategyStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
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
