/*
 * Connects a DbIndexManager to a hierarchy view in which Key items are the group rows. It relays
 * the manager's date-time events into deleting and creating the dependent time row, and it
 * forwards key collection property changes to the base handler, which are unsubscribed together
 * with the base handlers.
 */
using System;

using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Repositories.Tables.DB.Keys;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys
{
    internal class DbIndexViewModel : MultipleElementManagerViewModel
    {
        public DbIndexViewModel(MultipleElementManager mem)
            : base(mem, new DbIndexItemHierarchyBuilder((mem as DbIndexManager)))
        {
            base.IsGroupPredicate = (x) => x is Key;

            RegisterEventHandlers();
            RegisterCollectionEventHandlers();
        }

        private void RegisterEventHandlers()
        {
            (this.MultipleElementManager as DbIndexManager).DataPropertyChanged += DbIndexManager_DataPropertyChanged;
        }

        /// <summary>
        /// The flags arrive as (create, has dependent). Deletion runs first, on the row after the
        /// current one, which holds the old time segment. A new line is then created after the
        /// current row and pointed at the paired time field.
        /// </summary>
        private void DbIndexManager_DataPropertyChanged(bool shouldCreateLine, bool shouldDeleteLine)
        {
            if (shouldDeleteLine)
                DeleteLineAt(CurrentPosition + 1);

            if (shouldCreateLine)
                ((DbIndexManager)MultipleElementManager).PostDependentLineCreation((IndexSegColumns)CreateLine(InsertLocation.AfterCurrentItem, true));
        }

        protected override HierarchyItemView FindHierarchyItemByData(object itemData)
        {
            if (itemData is ITableElement)
                return FindFirst((object item) => itemData.Equals(item));

            return base.FindHierarchyItemByData(itemData);
        }

        public override bool CanEditItem(object item)
        {
            // Editability is decided by the manager, which locks the time half of a date-time
            // pair.
            return MultipleElementManager.CanEditItem(item as ITableElement);
        }

        private void RegisterCollectionEventHandlers()
        {
            ((DbIndexManager)MultipleElementManager).KeyCollection.PropertyValueChanged += MultipleElementManagerOnHandlePropertyChanged;
        }

        protected override void UnregisterCollectionEventHandlers()
        {
            base.UnregisterCollectionEventHandlers();
            ((DbIndexManager)MultipleElementManager).KeyCollection.PropertyValueChanged -= MultipleElementManagerOnHandlePropertyChanged;
        }
    }
}
