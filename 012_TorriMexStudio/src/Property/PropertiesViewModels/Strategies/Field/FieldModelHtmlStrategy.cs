using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    /// <summary>
    /// HTML style offers a choice list but has no SetData, so a choice is not passed through the
    /// style setter.
    /// </summary>
    class FieldModelHtmlStrategy : FieldStrategyBase, IPropertyVisible, IPropertyEnumSubset, IPropertyReadOnly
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
            // Complex blobs have no HTML style.
            if (list.IsComplexBlob())
                result = false;
            return result;
        }

        public IList GetEnumSubset()
        {
            return FieldStylesList(PropType.ModelHtml).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
