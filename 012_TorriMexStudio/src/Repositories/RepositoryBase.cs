/*
 * Extends the element manager with an optional second collection of Folder records, opened under
 * the repository's handle when a subclass returns a FolderType other than None. Items point to
 * their folder through HeaderIsn, and RepositoryHierarchyEnumerator rebuilds the two-level tree of
 * folders and items from it. OpenFolderCollection must run before FolderCollection,
 * UpdateFolderElement or FindPrecedingItem are used. The folder collection is then closed and
 * reloaded alongside the base collection. The CanXXX overrides gate grid commands; notably, a
 * folder that still holds items cannot be deleted.
 */
using TorriMex.Common.ViewModel;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using System;
using System.Collections;
using System.Linq;

namespace TorriMex.Studio.Repositories
{
    public abstract class RepositoryBase : MultipleElementManager, IEnumerableHierarchy
    {
        /// <summary>
        /// Stays null unless OpenFolderCollection runs with a FolderType other than None, which is
        /// why Close and ReloadDocData check it.
        /// </summary>
        protected DataElementCollection folderCollection;

        public RepositoryBase(DllObjectType objectType)
            : base(objectType)
        {
        }

        protected void OpenFolderCollection()
        {
            if(FolderType != DllObjectType.None)
            {
                // Folders take the magic-object kind of the repository's own object type, not of
                // the folder type.
                var magicObjects = ProjectManager.DllObjectTypetoMagicObjects(DllObjectType);
                folderCollection = new DataElementCollection(
                    (x, p) => new Folder(magicObjects, this), Log, null);
                folderCollection.Open(Handle, 0, FolderType);
                // Open alone does not load the items; InitData fills them.
                folderCollection.InitData();
            }
        }

        #region IMultipleElementManager members
        public override void Close()
        {
            // Repositories without a FolderType have no folder collection to close.
            if (folderCollection != null)
            {
                folderCollection.Close();
            }
            base.Close();
        }

        public MESSAGE_CODE UpdateFolderElement(Folder folder)
        {
            // Writes through the folder collection's handle rather than the item collection's.
            return UpdateElement(folderCollection.Handle, folder);
        }

        public DataElementCollection FolderCollection
        {
            get
            {
                return folderCollection;
            }
        }

        internal override bool IsGroupItem(object o)
        {
            return o is Folder;
        }

        internal virtual DllObjectType FolderType
        {
            get
            {
                return DllObjectType.None;
            }
        }

        public override void ReloadDocData(bool isClosing)
        {
            base.ReloadDocData(isClosing);
            if (folderCollection != null)
            {
                folderCollection.InitData();
            }
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            if (currentItem == null)
                return false;
            else
            {
                Folder folder = currentItem as Folder;
                // Null cannot be deleted, any non-folder item can, and a folder can only be
                // deleted while its ItemsCount is 0.
                return folder == null || folder.ItemsCount == 0;
            }
        }

        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            return true;
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return true;
        }

        internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            // A header line can go before a folder or before an item inside a folder (HeaderIsn
            // above 0). Root items and null are refused.
            return (CurrentItem is Folder) || (CurrentItem is ITableElement && CurrentItem.HeaderIsn > 0);
        }

        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            return (CurrentItem != null);
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            return true;
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            if (CurrentItem != null)
                return true;
            return false;
        }

        /// <summary>
        /// In repository, folders do not have a display index.
        /// </summary>
        public override bool HasDisplayIndex(object data)
        {
            return !(data is Folder);
        }

        /// <summary>
        /// Subclasses map between an item's Isn and its display index in both directions.
        /// </summary>
        public abstract int Isn2DisplayIdx(int isn);
        public abstract int DisplayIdx2Isn(int displayIndex);

        /// <summary>
        /// Returns the last item shown before the given folder. That is the last item filed under
        /// the previous folder or, for the first folder, the last root item (HeaderIsn 0). An empty
        /// previous folder is skipped by recursing to its own preceding item. For example, with
        /// folders A (Isn 5, two items) and then B, the result for B is the last item whose
        /// HeaderIsn is 5; if A were empty, the result would be A's own preceding item.
        /// </summary>
        public ITableElement FindPrecedingItem(Folder folder)
        {
            int precedingFolderIsn = 0;
            // A folder missing from the collection gives IndexOf -1 and so an index of -2, which
            // falls into the root-item case.
            int precedingFolderIndex = folderCollection.Items.IndexOf(folder) - 1;
            if (precedingFolderIndex >= 0)
            {
                var precedingFolder = folderCollection.Items[precedingFolderIndex] as Folder;
                if (precedingFolder.ItemsCount == 0)
                    return precedingFolder.PrecedingItem;

                precedingFolderIsn = folderCollection.Items[precedingFolderIndex].Isn;
            }
            // Null when nothing matches, such as when no root items precede the first folder.
            return DataElementCollection.Items.LastOrDefault(e => e.HeaderIsn == precedingFolderIsn);
        }
        #endregion

        #region IEnumerableHierarchy implementation
        protected override void CreateHierarchyTraversingEnumerator()
        {
            hierarchyTraversingEnumerator = new RepositoryHierarchyEnumerator(this);
        }

        /// <summary>
        /// Each call builds a fresh enumerator, whose Reset snapshots the current folder and item
        /// collections.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return new RepositoryHierarchyEnumerator(this);
        }
        #endregion
    }
}
