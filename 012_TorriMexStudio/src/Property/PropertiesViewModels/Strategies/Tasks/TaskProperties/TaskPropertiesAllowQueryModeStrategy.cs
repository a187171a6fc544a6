/*
 * Whether the property is read-only follows taskHeader.IsMainProgram alone: the main program
 * cannot edit the property, any other task can, and the defaultReadOnly argument does not change
 * that.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesAllowQueryModeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesAllowQueryModeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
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
