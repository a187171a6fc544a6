/*
 * Manages the table variant of the interactive GUI style property. It is locked under
 * ForceReadOnly, hidden for complex blobs, and restricted to the ModelGuiIntTbl styles from the
 * base class. Writes go to the shared style setter keyed by that property type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelGuiIntTblStrategy : FieldStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset,IPropertyReadOnly
    {
        public FieldModelGuiIntTblStrategy(IPropertyListContainer propertyListContainer)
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
            // Every field that is not a complex blob keeps the caller's default visibility.
            if (list.IsComplexBlob())
                result = false;
            return result;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            SetDataForFieldStyle(PropType.ModelGuiIntTbl, oldValue, newValue);
        }

        public IList GetEnumSubset()
        {
            // A fresh list is built on each call from the Val of each listed style.
            return FieldStylesList(PropType.ModelGuiIntTbl).Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
