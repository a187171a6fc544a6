/*
 * Decides when a field's database default value can be edited and when it is shown.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDbDefaultValueStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public FieldDbDefaultValueStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        #region IPropertyReadOnly
        /// <summary>
        /// ForceReadOnly locks, and so does a real (non-model) virtual field outside an SQL task.
        /// Every other case, model or real, is editable, and the grid's default is ignored.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
            {
                return true;
            }
            if ( (IsModel == false) && (IsVirtual) && !(IsSQLTask) )
            {
                return true;
            }
                if (IsModel == false)
                {
                    if (IsSQLTable == true)
                    {
                        return false;
                    }
                }
                return false;
            

        }
        #endregion

        #region IPropertyVisible

        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = defaultVisibility;
            
            // Hidden for Time fields with a PartOfDatetime and for blobs; otherwise the default
            // stands.
            if (((list.Attribute == StorageAttributeType.Time) && (list.PartOfDatetime != 0)) || (list.Attribute == StorageAttributeType.Blob))
            {
                visible = false;  
            }
            return visible;
        }

        #endregion

          
    }
}
