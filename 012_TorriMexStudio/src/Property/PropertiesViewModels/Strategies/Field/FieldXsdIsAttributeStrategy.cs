/*
 * Keeps a field's XsdIsAttribute property hidden in every case.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldXsdIsAttributeStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldXsdIsAttributeStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
			
		}

        public bool IsVisible(bool defaultVisibility)
        {
            // The value starts false and stays false whether or not HasXSD holds, so
            // defaultVisibility is never used.
            bool isVisibility = false;
            if (HasXSD)
                isVisibility = false;

            return isVisibility;
        }
    }
}
