
/*
 * Keeps a field's XsdName property hidden in every case.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	
    class FieldXsdNameStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldXsdNameStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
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
