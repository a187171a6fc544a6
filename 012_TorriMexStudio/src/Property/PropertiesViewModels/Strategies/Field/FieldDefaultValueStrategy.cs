/*
 * Decides how a field's or model's default-value property behaves in the property grid: whether it
 * can be edited, which converter formats it by storage attribute, and whether it is shown at all.
 * All three answers read the shared property list and flags from FieldStrategyBase and change
 * nothing, so they can be called in any order.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDefaultValueStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyDisplay, IPropertyVisible
    {
        public FieldDefaultValueStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        /// <summary>
        /// result tracks editability and starts true, and only DefaultNull clears it; so
        /// ForceReadOnly or DefaultNull returns true (read-only) and any other field returns false,
        /// whatever defaultReadOnly was.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool result = true;
            if (ForceReadOnly)
                return true;
            if ((list.Attribute != StorageAttributeType.DOTNET) && IsNullable && !IsModel)
                result = true;
            if (list.DefaultNull)
                result = false;
            return !result;
        }

        public TypeConverter GetConverter()
        {
            if (list.DefaultValue != null)
            {
                // A model takes its attribute from the Model container and a field from
                // Field.Attr; DATE and TIME get their own converters, and any other attribute gets
                // a converter keyed by the default value's ValType.
                var ForAttr = IsModel ? (StorageAttributeType)((Model)propertyListContainer).Attribute : Field.Attr;
                switch (ForAttr)
                {
                    case StorageAttributeType.DATE:
                        return new MgValDateConverter();
                    case StorageAttributeType.TIME:
                        return new MgValTimeConverter();
                    default:
                        return new MgValConverter(list.DefaultValue.ValType);
                }
            }

            // With no default value, no converter is supplied.
            return null;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (list.Attribute == StorageAttributeType.DOTNET)
                result = false;

            return result;
        }
    }
}
