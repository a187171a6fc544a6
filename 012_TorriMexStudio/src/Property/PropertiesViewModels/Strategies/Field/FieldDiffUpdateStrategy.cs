/*
 * Governs the differential-update property of a field: editability, visibility by storage
 * attribute, and a restricted two-value choice list. Every value write runs SetData, which resets
 * one style for non-model fields. GetEnumSubset takes its values from the choice options built in
 * contentOptions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDiffUpdateStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset
    {
        public FieldDiffUpdateStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        /// <summary>
        /// Only a non-model NUMERIC field outside an SQL table is locked; any other field is
        /// editable whatever defaultReadOnly says, unless ForceReadOnly applies.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            return !IsModel && list.Attribute == StorageAttributeType.NUMERIC && !IsSQLTable;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            // The property is hidden for ALPHA, UNICODE, DATE, BLOB, TIME and DOTNET, so NUMERIC
            // and any other attribute keep the default.
            if (
                list.Attribute == StorageAttributeType.ALPHA
                || list.Attribute == StorageAttributeType.UNICODE
                || list.Attribute == StorageAttributeType.DATE
                || list.Attribute == StorageAttributeType.BLOB
                || list.Attribute == StorageAttributeType.TIME
                || list.Attribute == StorageAttributeType.DOTNET)
                result = false;
            return result;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The old and new values are ignored; a non-model field whose style is USIGN_VALUE is
            // switched to UPD_NO_INFO after any write.
            if (!IsModel && list.DiffUpdate == ColumnUpdateStyle.USIGN_VALUE)
                list.DiffUpdate = ColumnUpdateStyle.UPD_NO_INFO;
        }

        /// <summary>
        /// The choice options are rebuilt on every read from the two allowed ColumnUpdateStyle
        /// values.
        /// </summary>
        private ICollection<Utils.ChoiceOption> contentOptions
        {
            get
            {
                var choices = new[]
                                  {
                                      ColumnUpdateStyle.UPD_NO_INFO,
                                      ColumnUpdateStyle.UPD_DIFFERENTIAL
                                  };
                return Utils.ChoiceFactory.GetChoiceOptions(typeof (ColumnUpdateStyle), choices, false);
            }
        }


        public IList GetEnumSubset()
        {
            // Only the Val of each option is handed on, boxed as object.
            return contentOptions.Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
