/*
 * Keeps a field's XsdOrgType property hidden for every field.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldXsdOrgTypeStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldXsdOrgTypeStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
			
		}

        #region IStyleBase Members

        public bool IsVisible(bool defaultVisibility)
        {
            // False both before and after the HasXSD test, so the caller's defaultVisibility plays
            // no part in the result.
            bool isVisibility = false;
            if (HasXSD)
                isVisibility = false;

            return isVisibility;
        }

        #endregion
    }
}
