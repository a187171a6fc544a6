/*
 * Controls the description property of a task rule line so that it is shown and editable only on
 * event header rows whose trigger is a .NET event. For such rows it supplies a zoom editor opened
 * with the integration dialog window that the task returns for the .NET event name zoom type.
 * Every other row hides the property and reports it read-only. The display converter is the
 * read-only one in every case.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesDescriptionStrategy : TaskLineStrategyBase, IPropertyVisible, IPropertyUIEditor, IPropertyDisplay, IPropertyReadOnly
    {
        public TaskRulesDescriptionStrategy(TaskLine taskLine) : base(taskLine) { }
        
        private bool IsLogicEventHeaderTypeDotNet()
        {
            // The checks run left to right and stop early, so Break.Level is read only for row
            // headers, and the trigger type only when the level is E.
            return taskLine.IsRowHeader && taskLine.Break.Level == BrkLevel.E && taskLine.Break.Trigger.TriggerType == TriggerType.DOT_NET_EVENT;
        }
        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
        {
            bool result = false;

            if (IsLogicEventHeaderTypeDotNet()) 
            {
                result = true;
               
            }
            return result;
        }
        #endregion IPropertyVisible Members

        #region IPropertyUIEditor Members

        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            // Besides the .NET event test, the line must actually be a LogicEventHeader; a
            // matching header row of any other type gets a null editor.
            if (taskLine is LogicEventHeader  && IsLogicEventHeaderTypeDotNet())
            {
                int dialWindowId = taskLine.Task.GetIntegtaionDialogWindowIdByZoomType(ZoomType.DotNetEventName, taskLine);
                return new ZoomOldParameterUIEditor(taskLine.PropList, taskLine, PropType.Description, dialWindowId, taskLine.Task.LogicHandle);
            }
            return null;
        }
        #endregion IPropertyUIEditor Members

        #region IPropertyDisplay Members

        public TypeConverter GetConverter()
        {
            return new ReadOnlyDisplayConverter();
        }

        #endregion

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The inverse of the visibility test, so the property is editable exactly when it is
            // shown.
            return !IsLogicEventHeaderTypeDotNet();
        }

        #endregion IPropertyReadOnly Members
    }
}
