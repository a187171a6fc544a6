/*
 * Manages the HTML style property of a field. The choice list is limited to the ModelHtml styles
 * that the base class supplies, and every write is passed with that property type to the base
 * class's shared field-style setter, together with the old and new values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    /// <summary>
    /// HTML style: hidden for complex blobs, editable unless ForceReadOnly applies.
    /// </summary>
    class FieldModelHtmlStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset, IPropertyReadOnly
    {
        public FieldModelHtmlStrategy(IPropertyListContainer propertyListContainer)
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
            if (list.IsComplexBlob())
                result = false;
            return result;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The origin flag is ignored, so a programmatic write takes the same path as a grid
            // edit.
            SetDataForFieldStyle(PropType.ModelHtml, oldValue, newValue);
        }

        public IList GetEnumSubset()
        {
            // Only the Val of each ModelHtml style option is returned, in a newly built list.
            return FieldStylesList(PropType.ModelHtml).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
