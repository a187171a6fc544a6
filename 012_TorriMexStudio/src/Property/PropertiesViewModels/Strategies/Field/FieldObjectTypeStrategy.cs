/*
 * Shows the object-type property only for .NET blobs. After an edit it tries to resolve the real
 * type, and if that fails it clears the stored type information.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldObjectTypeStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData
    {

        public FieldObjectTypeStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = false;

            if (list.IsDotNetBlob())
                returnVal = true;

            return returnVal;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // If UpdateRealType reports failure, the real type name becomes empty and AssemblyId
            // becomes 0, so no stale type information is left behind.
            if (!list.UpdateRealType())
            {
                list.RealObjectType = System.String.Empty;
                list.AssemblyId = 0;
            }
        }
    }
}
