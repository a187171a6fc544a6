/*
 * Manages the text-base style property of a field. It is read-only under ForceReadOnly, hidden for
 * fields that are not pure blobs, and limited to the ModelTextbase styles listed by the base
 * class. Writes are passed with that property type to the base class's field-style setter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelTextBaseStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset
    {
        public FieldModelTextBaseStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            return defaultReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            // This uses the same NotPureBlob test as the browser styles, not the complex-blob test
            // used by the GUI styles.
            if (NotPureBlob)
                result = false;
            return result;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            SetDataForFieldStyle(PropType.ModelTextbase, oldValue, newValue);
        }

        public IList GetEnumSubset()
            {
                // The listed ModelTextbase options are reduced to their Val and boxed into a new
                // list.
                return FieldStylesList(PropType.ModelTextbase).Select(n => n.Val).Cast<object>().ToList();
            }
    }
}
