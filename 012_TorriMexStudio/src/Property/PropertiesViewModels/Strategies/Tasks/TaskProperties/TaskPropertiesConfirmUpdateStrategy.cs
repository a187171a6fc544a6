/*
 * Locks the property for the main program only, read through the base class Task property; every
 * other task kind may edit it, and defaultReadOnly is not consulted.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
    public class TaskPropertiesConfirmUpdateStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        public TaskPropertiesConfirmUpdateStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer) { }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return Task.IsMainProgram;
        }

        #endregion
	}
}
