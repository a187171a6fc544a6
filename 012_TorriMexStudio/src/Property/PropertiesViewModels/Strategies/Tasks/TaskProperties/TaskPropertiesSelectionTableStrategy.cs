/*
 * Whether the property is read-only follows Task.IsMainProgram only: the main program gets a
 * locked property, any other task an editable one, and defaultReadOnly has no effect.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesSelectionTableStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesSelectionTableStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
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
