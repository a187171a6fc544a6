/*
 * Supplies display and editing for a task rule line's parameter property: an arguments converter
 * for the text shown in the grid, and an arguments editor built around dialog data for the line.
 * Both members are explicit interface implementations, so callers reach them only through
 * IPropertyDisplay or IPropertyUIEditor.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesParameterStrategy : IPropertyDisplay, IPropertyUIEditor
    {
        private TaskLine taskLine;

        public TaskRulesParameterStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        #region IPropertyDisplay Members

        TypeConverter IPropertyDisplay.GetConverter()
        {
            return new ArgumentsDisplayConverter();
        }

        #endregion IPropertyDisplay Members

        #region IPropertyUIEditor Members
        /// <summary>
        /// A raise-event line builds its own dialog data. Any other line is edited through the
        /// argument list its Parameters property holds.
        /// </summary>
        UITypeEditor IPropertyUIEditor.GetEditor()
        {
            ArgumentsDialogData parameters = null;
            if (taskLine is LogicRaiseEventOperation)
            {
                parameters = ((LogicRaiseEventOperation)taskLine).GetArgumentsDialogData();
            }
            else
            {
                // Parameters is cast to ArgumentList, so it must hold one. The line's task is
                // passed in both the second and fourth positions, with null between them.
                parameters = new ArgumentsDialogData(
                    (ArgumentList)taskLine.PropList.Parameters, taskLine.Task, null, taskLine.Task);
            }
            
            // A new editor is created on each call, from the dialog data of either branch and the
            // line itself.
            return new ArgumentsUIEditor(parameters, taskLine);

        }
        #endregion IPropertyUIEditor Members
    }
}
