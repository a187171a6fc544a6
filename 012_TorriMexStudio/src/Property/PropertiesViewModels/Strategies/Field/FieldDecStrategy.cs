/*
 * Hides a field's Dec property for the Alpha, Unicode, Date, Boolean, Time and Blob attributes.
 * Every other attribute keeps the grid's default visibility.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDecStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldDecStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }
      
        #region IPropertyVisible
      
            /// <summary>
            /// The attribute is the only input; no model, virtual or storage checks apply, so a
            /// change of attribute alone decides whether the property shows.
            /// </summary>
            public bool IsVisible(bool defaultVisibility)
            {
                bool visible = defaultVisibility;
                if ((list.Attribute == StorageAttributeType.Alpha) || (list.Attribute == StorageAttributeType.Unicode) ||
                    (list.Attribute == StorageAttributeType.Date) ||

                    (list.Attribute == StorageAttributeType.Boolean) || (list.Attribute == StorageAttributeType.Time) ||
                    (list.Attribute == StorageAttributeType.Blob))
                {
                    visible = false;

                }
                return visible;
            }
        #endregion

        
    }
}
