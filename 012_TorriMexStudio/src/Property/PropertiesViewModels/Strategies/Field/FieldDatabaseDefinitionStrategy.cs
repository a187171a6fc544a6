using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDatabaseDefinitionStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public FieldDatabaseDefinitionStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        #region IPropertyReadOnly
        /// <summary>
        /// The local variable means "editable" and is negated on return. Only a real, non-model
        /// field whose storage can be a key may choose between key and regular, and DefaultStorage
        /// locks it again, as it locks storage and DB type.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (ForceReadOnly)
            {
                return true;
            }
            if ((IsModel == false) && (IsVirtual == false))
            {
                if (IsKeyable)
                {
                    isReadOnly = true;
                }
            }
            if (list.DefaultStorage)
            {
                    isReadOnly = false;
                }

            return !isReadOnly;
        }

        #endregion

        #region IPropertyVisible

        /// <summary>
        /// For a non-model field, this follows ShowStorage. It is always hidden for vector and .NET
        /// blobs.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = defaultVisibility;
            if (IsModel == false)
            {
                visible = ShowStorage;
            }
            if (list.IsVectorBlob() || list.IsDotNetBlob())
            {
                
                visible = false;
            }
            return visible;
        }

        #endregion


    }
}
