/*
 * Filter for the dataview control fields picker that offers two criteria, all and applicable, and
 * starts on applicable. Under applicable it rejects variables whose storage attribute is boolean,
 * memo, blob, blob vector or none. In every other case, including under all, it returns null and
 * gives no verdict of its own.
 */
using System;
using System.Collections.ObjectModel;
using TorriMex.Common.ViewModel;
using com.torrimex.util;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Forms.DataviewControlFieldsEditor
{
    class DataviewControlFieldsCriteriaFilter : CriteriaFilter
    {
        readonly ObservableCollection<Object> criteriaCollection = new ObservableCollection<Object>()
                                                                           {
                                                                               new CriteriaItem(Resources.All_s),
                                                                               new CriteriaItem(Resources.Applicable_s)
                                                                           };

        public DataviewControlFieldsCriteriaFilter(FilterBase nextFilter)
            : base(nextFilter)
        {
            // Index 1 is the applicable item, so the attribute rule is active from the start.
            SelectedCriteria = criteriaCollection[1];
        }

        public override ObservableCollection<object> CriteriaCollection
        {
            get { return criteriaCollection; }
        }

        public override bool? ShouldAccept(object obj)
        {
            // The cast throws if obj is not a HierarchyItemView; rows whose data is not a
            // DisplayedVariableItemColumn fall through to null.
            DisplayedVariableItemColumn item = ((HierarchyItemView)obj).Data as DisplayedVariableItemColumn;
            if (item != null)
            {
                // The criterion is matched by text, comparing the selected item's string form with
                // the same resource string used to build the applicable item.
                if (SelectedCriteria.ToString().Equals(Resources.Applicable_s))
                {
                    if (item.Attribute == StorageAttributeType.BOOLEAN ||
                        item.Attribute == StorageAttributeType.MEMO ||
                        item.Attribute == StorageAttributeType.BLOB ||
                        item.Attribute == StorageAttributeType.BLOB_VECTOR ||
                        item.Attribute == StorageAttributeType.NONE)
                    {
                        return false;
                    }
                }
            }

            return null;
        }
    }
}
