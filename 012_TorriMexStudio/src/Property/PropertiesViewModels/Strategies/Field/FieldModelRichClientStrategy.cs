/*
 * Manages the rich-client style property. It is read-only under ForceReadOnly, hidden for complex
 * blobs, and limited to the ModelRichClient styles listed by the base class. A value change is
 * passed to the base class's field-style setter under that property type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelRichClientStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset, IPropertyReadOnly
    {
        public FieldModelRichClientStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            // Without ForceReadOnly, the caller's default read-only state decides.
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
            // originatedFromPropertyGrid is not used; the base helper receives the property type
            // with both values.
            SetDataForFieldStyle(PropType.ModelRichClient, oldValue, newValue);
        }

        public IList GetEnumSubset()
        {
            return FieldStylesList(PropType.ModelRichClient).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
