/*
 * Manages the non-interactive GUI style property. It is read-only under ForceReadOnly, hidden for
 * complex blobs, and offers only the ModelGuiNi styles that the base class lists. A write passes
 * the old and new values to the base class's style setter under that property type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelGuiNiStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset, IPropertyReadOnly
    {
        public FieldModelGuiNiStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            // Only ForceReadOnly overrides the caller; otherwise defaultReadOnly is returned
            // unchanged.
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
            // Only the property type and both values reach the base helper; the origin flag is
            // dropped.
            SetDataForFieldStyle(PropType.ModelGuiNi, oldValue, newValue);
        }

        public IList GetEnumSubset()
        {
            return FieldStylesList(PropType.ModelGuiNi).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
