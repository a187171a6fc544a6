/*
 * Locks the property for the main program and leaves it editable for every other task; the result
 * depends only on taskHeader.IsMainProgram, and defaultReadOnly is not read.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
    public class TaskPropertiesAllowModifyModeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesAllowModifyModeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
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
