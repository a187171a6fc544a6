/*
 * IsReadOnly answers from a single flag on the header held by the base class: true for the main
 * program, false for every other task, whatever defaultReadOnly says.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesAllowDeleteModeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesAllowDeleteModeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return taskHeader.IsMainProgram;
        }

        #endregion
	}
}
