/*
 * Controls the field-length property: editability by field kind and storage, visibility by the
 * storage-display flag and blob kind, and a converter built on the field's property list for
 * display.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldLengthStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyDisplay
    {
        public FieldLengthStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        
        /// <summary>
        /// result tracks editability; each matching case below clears it and so locks the property.
        /// For example, a DATE field with a nonzero PartOfDatetime returns true.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var result = true;
            if (ForceReadOnly)
                return true;
            // A virtual, non-model field outside an SQL task is one of these locked cases.
            if (!IsModel && IsVirtual && !IsSQLTask)
                result = false;
            if (list.Attribute == StorageAttributeType.DOTNET)
                result = false;
            if ((list.Attribute == StorageAttributeType.DATE || list.Attribute == StorageAttributeType.TIME) && list.PartOfDatetime != 0)
                result = false;
            if (list.DefaultStorage)
                result = false;
            return !result;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool result = defaultVisibility;

            // Outside a model, ShowStorage replaces the caller's default visibility.
            if (!IsModel)
            {
                result = ShowStorage;
            }
            // Vector and .NET blobs hide the length in every case, even when ShowStorage is set.
            if (list.IsVectorBlob() || list.IsDotNetBlob())
                result = false;
            
            return result;
        }

        public TypeConverter GetConverter()
        {
            return new FieldLengthDisplayConverter(Field.PropList);
        }
    }
}
