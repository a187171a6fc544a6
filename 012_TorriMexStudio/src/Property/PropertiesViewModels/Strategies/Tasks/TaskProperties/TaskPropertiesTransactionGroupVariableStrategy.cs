/*
 * Extends MgVarStrategy rather than TaskPropertiesStrategyBase, so it stores its own list, header
 * and view model, and unlocks the property only when TskrData.TransBegin is TransBegin.Group.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesTransactionGroupVariableStrategy : MgVarStrategy, IPropertyReadOnly
	{
        protected MagicPropListBase list;
        protected TaskHeader taskHeader;
        protected TaskPropertiesViewModel viewModel;

        /// <summary>
        /// Passes the container and PropType.TaskPropertiesTransactionGroupVariable to
        /// MgVarStrategy; the fields below are then filled the same way the shared base fills them.
        /// </summary>
        public TaskPropertiesTransactionGroupVariableStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(propertyListContainer, PropType.TaskPropertiesTransactionGroupVariable)
        {
            this.list = propertyListContainer.PropList;
            // Throws InvalidCastException if the container is not a TaskDetails.
            this.taskHeader = ((TaskDetails)propertyListContainer).TaskHeader;
            this.viewModel = viewModel;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readonlyStatus = true;
            if (taskHeader.Task.IsMainProgram)
            {
                readonlyStatus = true;
            }
            else
            {
                // Example: a non-main task with TransBegin set to Group is editable; any other
                // TransBegin value locks it.
                readonlyStatus = taskHeader.Task.TskrData.TransBegin != TransBegin.Group;            
            }
            return readonlyStatus;
        }
	}
}
