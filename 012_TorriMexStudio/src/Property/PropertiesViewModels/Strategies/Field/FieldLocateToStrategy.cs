/*
 * Decides whether the locate-to property is shown, using the same rules as locate-from. .NET blobs
 * and the task and MSC view models hide it, and on a screen only a virtual field in the main
 * program's top-level task line is hidden.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldLocateToStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldLocateToStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (list.IsDotNetBlob())
                result = false;
            else if (FieldViewModelType ==FieldViewModelType.TASK_FIELD_VIEW_MODEL)
                result = false;
            else if (FieldViewModelType == FieldViewModelType.MSC_FIELD_VIEW_MODEL)
                result = false;
            else if (FieldViewModelType == FieldViewModelType.SCREEN_FIELD_VIEW_MODEL)
            {
                var taskLine = propertyListContainer as TaskLine;
                // A non-virtual field short-circuits to true before taskLine is used; for a
                // virtual field, a task line that is not in the main program, or that has a
                // parent, keeps the property visible.
                result = !IsVirtual || !taskLine.Task.IsMainProgram || taskLine.ParentTaskLine != null;
            }
            return result;
        }
    }
}
