/*
 * Shows the flow-mode property only for view models other than screen and MSC; for example, a task
 * field view model keeps the default.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldFlowModeStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldFlowModeStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (FieldViewModelType == FieldViewModelType.SCREEN_FIELD_VIEW_MODEL || FieldViewModelType == FieldViewModelType.MSC_FIELD_VIEW_MODEL )
                result = false;
            return result;
        }
    }
}
