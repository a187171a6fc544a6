/*
 * Hides a field's display name for RTF and XML resource fields that are not models. Every other
 * field, and any model, keeps the grid's default visibility.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDisplayNameStrategy : FieldStrategyBase, IPropertyVisible
    {
        IPropertyListContainer container;
        public FieldDisplayNameStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
            this.container = propertyListContainer;
        }


        public bool IsVisible(bool defaultVisibility)
        {
            var isVisible = defaultVisibility;
            // Both conditions must hold, so a resource type alone does not hide a model.
            if ((this.FieldViewModelType ==FieldViewModelType.RtfResource )||(this.FieldViewModelType ==FieldViewModelType.XmlResource ))
            {
                if (!IsModel)
                {
                    isVisible = false;
                }
            }
           
           return isVisible;
        }

       
    }
}
