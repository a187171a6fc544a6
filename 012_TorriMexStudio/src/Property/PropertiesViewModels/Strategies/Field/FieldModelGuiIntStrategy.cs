/*
 * Manages the interactive GUI style property. It is read-only under ForceReadOnly, hidden for
 * complex blobs, and limited to the ModelGuiInt styles listed by the base class. Value changes are
 * passed to the base class's field-style setter along with the property type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelGuiIntStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset, IPropertyReadOnly
    {
        public FieldModelGuiIntStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            // When ForceReadOnly does not apply, the caller's default read-only state is kept as
            // is.
            return defaultReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (list.IsComplexBlob())
                result = false;
            return result;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The flag for a write from the property grid is not passed on, so every source is
            // handled the same way.
            SetDataForFieldStyle(PropType.ModelGuiInt, oldValue, newValue);
        }

        public IList GetEnumSubset()
        {
            return FieldStylesList(PropType.ModelGuiInt).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
