/*
 * Controls the field-number property: it is always read-only, it is hidden for the MSC field view
 * model, and it is shown through a converter that displays a reference to a field component.
 * GetConverter is virtual, so subclasses can replace the display.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldFldNumStrategy : FieldStrategyBase, IPropertyVisible, IPropertyReadOnly, IPropertyDisplay
    {
        public FieldFldNumStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The property is locked for every field and container, whatever defaultReadOnly says.
            return true;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (FieldViewModelType == FieldViewModelType.MSC_FIELD_VIEW_MODEL)
                result = false;
            return result;
        }

        public virtual TypeConverter GetConverter()
        {
            // The converter receives the container itself, so it resolves the reference for this
            // field.
            return new ComponentElementReferenceDisplayConverter(MagicObjects.Field, propertyListContainer);
        }
    }
}
