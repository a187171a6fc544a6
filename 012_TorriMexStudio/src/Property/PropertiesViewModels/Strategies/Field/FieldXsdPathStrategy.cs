/*
 * Keeps a field's XsdPath property hidden in every case.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldXsdPathStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldXsdPathStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
			
		}

        public bool IsVisible(bool defaultVisibility)
        {
            // The result is false whatever HasXSD returns, and defaultVisibility is not consulted.
            bool isVisibility = false;
            if (HasXSD)
                isVisibility = false;

            return isVisibility;
        }
    }
}
