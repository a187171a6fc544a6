/*
 * Presents the columns manager as a flat list. The hierarchy builder gets the manager cast to
 * DbColumnsManager, and IsGroupPredicate marks no item as a group.
 */
using System;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Tables.DB.Columns
{
    class DbColumnsViewModel : MultipleElementManagerViewModel
    {
        public DbColumnsViewModel(MultipleElementManager mem)
            : base(mem, new DbColumnsItemHierarchyBuilder(mem as DbColumnsManager))
        {
            IsGroupPredicate = (x => false);
        }

        protected override HierarchyItemView FindHierarchyItemByData(object itemData)
        {
            // Table elements are found by Equals against each item; other data uses the base
            // search.
            if (itemData is ITableElement)
                return FindFirst(item => itemData.Equals(item));
            else
                return base.FindHierarchyItemByData(itemData);
        }

        public override bool CanEditItem(object item)
        {
            // Whether a line is editable is decided by the manager.
            return MultipleElementManager.CanEditItem(item as ITableElement);
        }
    }//class

}
