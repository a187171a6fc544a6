/*
 * Locks the property for any rich client task, whatever its Interactive setting, and for the main
 * program; all other task kinds can edit it.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesForceRecordDeleteStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesForceRecordDeleteStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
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
