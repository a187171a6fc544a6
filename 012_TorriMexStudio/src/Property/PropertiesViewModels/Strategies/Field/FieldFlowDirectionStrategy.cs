/*
 * Hides the flow-direction property for the MSC field view model and leaves every other view model
 * at the caller's default visibility.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldFlowDirectionStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldFlowDirectionStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }
        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (FieldViewModelType == FieldViewModelType.MSC_FIELD_VIEW_MODEL)
                result = false;
            return result;
        }
    }
}
