/*
 * Manages the browser-style property of a field. It is read-only under ForceReadOnly, hidden for
 * fields that are not pure blobs, and limited to the styles that the base class lists for
 * ModelBrowser. Writes go through the base class's shared field-style setter with the same
 * property type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelBrowserStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset, IPropertyReadOnly
    {
        public FieldModelBrowserStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            // Apart from ForceReadOnly, the caller's default decides.
            return defaultReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            if (NotPureBlob)
                result = false;
            return result;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // originatedFromPropertyGrid is ignored; the base helper receives only the property
            // type and both values.
            SetDataForFieldStyle(PropType.ModelBrowser, oldValue, newValue);
        }

        public IList GetEnumSubset()
        {
            return FieldStylesList(PropType.ModelBrowser).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
