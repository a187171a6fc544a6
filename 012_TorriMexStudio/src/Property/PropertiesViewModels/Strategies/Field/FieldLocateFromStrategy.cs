/*
 * Decides whether the locate-from property is shown. .NET blobs, task view models and MSC view
 * models always hide it. A screen view model hides it only for a virtual field in the top-level
 * task line of the main program.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldLocateFromStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldLocateFromStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (list.IsDotNetBlob())
                result = false;
            else if (FieldViewModelType == FieldViewModelType.TASK_FIELD_VIEW_MODEL)
                result = false;
            else if (FieldViewModelType == FieldViewModelType.MSC_FIELD_VIEW_MODEL)
                result = false;
            else if(FieldViewModelType == FieldViewModelType.SCREEN_FIELD_VIEW_MODEL)
            {
                var taskLine = propertyListContainer as TaskLine;
                // Trace: a virtual field in the main program whose task line has no parent gives
                // false on all three terms, so the property is hidden; a non-virtual field stops
                // at the first term, so taskLine is not read.
                result = !IsVirtual || !taskLine.Task.IsMainProgram || taskLine.ParentTaskLine != null;
            }
            return result;
        }
    }
}
