using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesTaskTypeStrategy : TaskPropertiesStrategyBase, IPropertyEnumSubset, IConfirmSetPropertyData, IPropertyReadOnly
	{
        public TaskPropertiesTaskTypeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer) { }

        /// <summary>
        /// Gets the options of the TaskFlow
        /// </summary>
        public ObservableCollection<ChoiceOption> AccessOptions
        {
            get
            {
                // Offers only the task types that this task returns as allowed, rather than every
                // TaskFlow value.
                System.Array items = Task.GetTaskPropertiesTaskTypeOptions();
                return ChoiceFactory.GetChoiceOptions(typeof(TaskFlow), items, false);
            }
        }

        #region IPropertyEnumSubset Members

        public IList GetEnumSubset()
        {
            return AccessOptions.Select(n => n.Val).Cast<object>().ToList();
        }

        #endregion

        #region IConfirmSetPropertyData Members

        public bool Confirm(object oldValue, object newValue)
        {
            bool result = true;

            // No prompt when the task is still empty, since changing the type cannot lose any
            // content.
            if (IsItaNewTask())
            {
                // then we do not need to confirm, because nothing in the task has been changed
                result = true; // keep the user choise
            }
            else
            { // otherwise, confir changings
                // Declining either prompt returns false, which stops the type change.
                result = Utils.MgMessageBox.ConfirmationBox(Properties.Resources.ChangeTaskType_s) == System.Windows.MessageBoxResult.Yes;
                // Asks a second time when switching to rich client while the task has I/O devices.
                if (result && ((TaskFlow)newValue == TaskFlow.RichClient))
                {
                    if (Task.IODevices.Items.Count > 0)
                    {
                        result = Utils.MgMessageBox.ConfirmationBox(Properties.Resources.ChangeTaskTypeIo_s) == System.Windows.MessageBoxResult.Yes;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Some of the fields of the task were changed. Check it
        /// to avoid confiramtion message about changing the task type
        /// </summary>
        /// <returns></returns>
        private bool IsItaNewTask()
        {
            // Assume the task is new, then clear the flag on the first sign of content.
            bool newTask = true;
            //Are there any expretions
            if (Task.ExpressionsCollection.Items.Count > 0)
            {
                newTask = false;
            }
            //Is there a sql tables selected
            else if (Task.dbtabCollection.Items.Count > 0) 
            {
                newTask = false;
            }
            //Is there VIO,IO,Browser in task
            else if (Task.IODevices.Items.Count > 0) 
            {
                newTask = false;
            }
            //Is main, dataview or logic changes
            else if ((Task.IsMainProgram && Task.DataView.Items.Count > 0) ||
                     (!Task.IsMainProgram && Task.DataView.Items.Count > 1) || 
                      Task.Logic.Items.Count > 0)
            {
                newTask = false;
            }
            //Something was added to Form
            if (newTask && Task.DisplayForms.Items.Count > 0 && 
                Task.DisplayForms.Items[0] != null && 
                ((FormData)Task.DisplayForms.Items[0]).Children.Count > 0)
            {
                newTask = false;
            }
            return newTask;
        }
        #endregion

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readonlyStatus = false;
            // The main program's task type is fixed.
            if (Task.IsMainProgram)
            {
                readonlyStatus = true;
            }
            return readonlyStatus;
        }

        #endregion
	}
}
