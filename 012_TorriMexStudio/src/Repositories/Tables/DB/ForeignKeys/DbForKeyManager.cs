using System;
using System.Collections;
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.CheckerResults;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys
{
    /// <summary>
    /// Manages the segment lines of a table's foreign keys, with the foreign keys as group headers
    /// held in a separate collection; the counterpart of DbIndexManager for foreign keys.
    /// </summary>
    public class DbForKeyManager : MultipleElementManager
    {
        public ComponentElementReference DbhReference { get; set; }

        private DataElementCollection forKeyCollection;
        public DataElementCollection ForKeyCollection
        {
            get { return forKeyCollection; }
            set
            {
                // Handlers are moved from the old foreign keys to the new ones.
                foreach (ITableElement foreignKey in forKeyCollection.Items)
                {
                    UnregisterLineEventHandlers(foreignKey);
                }
                forKeyCollection = value;
                foreach (ITableElement foreignKey in forKeyCollection.Items)
                {
                    RegisterLineEventHandlers(foreignKey);
                }

                OnPropertyChanged("ForKeyCollection");
            }
        }

        #region C'tor
        /// <summary>
        /// The collections start empty; the owner of the table hands in its foreign keys and their
        /// segments.
        /// </summary>
        public DbForKeyManager() : base(DllObjectType.ForKeySegment)
        {
            dataElementCollection = new DataElementCollection((IntPtr a, object b) => new ForeignKeySegmentColumns(Dbh), Log);
            forKeyCollection = new DataElementCollection((IntPtr a, object b) => new ForeignKey(Dbh), Log);
        }
        #endregion C'tor

        public DataSourceDBH Dbh
        {
            get
            {
                if (DbhReference == null || !DbhReference.HasReferencedElement)
                    return null;
                return (DataSourceDBH)((DataSourceDefinition)DbhReference.ReferencedElement).Dbh;
            }
        }

        #region Lines and groups

        internal override int GetGroupIsn(ITableElement o)
        {
            return GetHeaderIsn(o);
        }

        internal override bool IsGroupItem(object o)
        {
            return o is ForeignKey;
        }

        /// <summary>
        /// A segment is added to the current foreign key, after the current segment (or at the end
        /// of the key when the key itself is current).
        /// </summary>
        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement relatedItem)
        {
            ITableElement afterItem = relatedItem is ForeignKey ? null : relatedItem;
            if (afterItem != null && insertLocation == InsertLocation.BeforeCurrentItem)
            {
                int index = dataElementCollection.Items.IndexOf(afterItem);
                afterItem = index > 0 ? dataElementCollection.Items[index - 1] : null;
            }
            ITableElement newSegment = dataElementCollection.CreateLine(afterItem, GetHeaderIsn(relatedItem));
            if (newSegment != null)
            {
                forKeyCollection.RefreshDataCollection();
                IsDirty = true;
            }
            return newSegment;
        }

        internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement currentItem)
        {
            int afterKeyIsn = GetHeaderIsn(currentItem);
            if (insertLocation == InsertLocation.BeforeCurrentItem && afterKeyIsn > 0)
            {
                int index = forKeyCollection.Isn2Idx(afterKeyIsn);
                afterKeyIsn = index > 0 ? forKeyCollection.Items[index - 1].Isn : 0;
            }
            ITableElement newKey = forKeyCollection.CreateLine(afterKeyIsn, -1);
            if (newKey != null)
            {
                IsDirty = true;
            }
            return newKey;
        }

        internal override bool CanCreateLine(ITableElement currentItem)
        {
            return currentItem != null;
        }

        internal override bool CanCreateLineBefore(ITableElement currentItem)
        {
            return currentItem != null && !(currentItem is ForeignKey);
        }

        internal override bool CanCreateHeaderLine(ITableElement currentItem)
        {
            return true;
        }

        internal override bool CanCreateHeaderLineBefore(ITableElement currentItem)
        {
            return currentItem != null;
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            return currentItem != null;
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return true;
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        internal override bool ValidateFieldData(ITableElement item, string propertyName, object newValue, out string errorMessage)
        {
            errorMessage = null;
            return true;
        }

        public override bool HasDisplayIndex(object data)
        {
            return data is ForeignKeySegmentColumns;
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            StudioDllWrapper.MESSAGE_CODE errCode;
            if (element is ForeignKey)
            {
                errCode = forKeyCollection.DeleteLine(element, operationArgs);
            }
            else
            {
                errCode = dataElementCollection.DeleteLine(element, operationArgs);
                if (errCode == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    forKeyCollection.RefreshDataCollection();
                }
            }
            IsDirty = true;
            return errCode;
        }

        #endregion Lines and groups

        #region Checker

        /// <summary>
        /// Every foreign key is checked, then every segment.
        /// </summary>
        public override void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
        {
            foreach (ITableElement foreignKey in forKeyCollection.Items)
            {
                ExecuteChecker(currentResultsNode, foreignKey, new List<NavigationHintBase>(navigationHints));
            }
            base.ExecuteChecker(currentResultsNode, navigationHints);
        }

        #endregion Checker

        protected override void CreateHierarchyTraversingEnumerator()
        {
            hierarchyTraversingEnumerator = new DbForKeyHierarchyEnumerator(this);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbForKeyHierarchyEnumerator(this);
        }

        public override void CommitChanges(object currentEdit)
        {
            if (currentEdit is ForeignKey)
                UpdateElement(forKeyCollection.Handle, currentEdit as ForeignKey);
            else
                UpdateElement(Handle, currentEdit as ForeignKeySegmentColumns);
        }

        internal override Type ElementType { get { return typeof(ForeignKeySegmentColumns); } }

        protected override DataElementCollection GetDataElementCollectionFromItem(IDataElement item)
        {
            return item is ForeignKey ? forKeyCollection : dataElementCollection;
        }

        /// <summary>
        /// The foreign key's Isn for a foreign key, the owning key's Isn for a segment, 0 for none.
        /// </summary>
        private int GetHeaderIsn(ITableElement item)
        {
            if (item == null)
                return 0;

            if (item is ForeignKey)
                return item.Isn;

            return item.HeaderIsn;
        }
    }
}
