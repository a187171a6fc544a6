/*
 * Shows the range-to property under the same rules as range-from: hidden for .NET blobs and
 * non-task fields, and hidden in main programs.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldRangeToStrategy : FieldStrategyBase, IPropertyVisible
    {

        public FieldRangeToStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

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
