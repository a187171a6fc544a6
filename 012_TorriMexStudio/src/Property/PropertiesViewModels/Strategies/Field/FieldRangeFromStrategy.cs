/*
 * Shows the range-from property only where a task range makes sense, depending on the blob kind,
 * the container kind and whether the task is a main program.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldRangeFromStrategy : FieldStrategyBase, IPropertyVisible
    {

        public FieldRangeFromStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {

        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // The order matters: a .NET blob is hidden before the container kind is even looked
            // at.
            if (list.IsDotNetBlob())
                returnVal = false;

            else if (FieldViewModelType == FieldViewModelType.NON_TASK)
                returnVal = false;

            else if (FieldViewModelType == FieldViewModelType.TASK || FieldViewModelType == FieldViewModelType.SUB_FORM)
                returnVal = !(propertyListContainer as TaskLine).Task.IsMainProgram;

            return returnVal;
        }
    }
}
