using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TorriMex.Studio.Repositories
{
    /// <summary>
    /// RepositoryHierarchyEnumerator takes Isn data sorted by display order and
    /// recreates the repository's folder hierarchy
    /// </summary>
    internal class RepositoryHierarchyEnumerator : IHierarchyTraversingEnumerator
    {
        private ObservableCollection<ITableElement> folders;

        protected ObservableCollection<ITableElement> elements;

        /// <summary>
        /// runtime values of the hierarchy as enumeration progress
        /// </summary>
        private int folderIndex;
        private int elementIndex;
        private ITableElement currentElement;
        private Folder currentFolder;

        private RepositoryBase repository;

        public RepositoryHierarchyEnumerator(RepositoryBase repository)
        {
            this.repository = repository;
            Reset();
        }

        #region IHierarchyTraversingEnumerator implementation
        public object RootItem
        {
            get { return null; }
        }

        protected virtual List<ITableElement> GetRootElements()
        {
            List<ITableElement> list = new List<ITableElement>();
            // Root items come first, followed by all folders, in their collection order.
            for (int x = 0; x < elements.Count; x++)
            {
                // A HeaderIsn of zero or below means the item is not inside any folder.
                if (elements[x].HeaderIsn <= 0)
                    list.Add(elements[x]);
            }
            if (folders != null)
            {
                foreach (var folder in folders)
                    list.Add(folder);
            }
            return list;
        }

        public virtual IEnumerable GetChildItems(object item)
        {
            if (item == null)
                return GetRootElements();

            if (item is Folder)
            {
                Folder folder = (Folder)item;
                return elements.Where(element => element.HeaderIsn == folder.Isn);
            }
            // Only the root and folders have children; a plain element returns null, not an empty
            // sequence.
            return null;
        }

        public object GetParent(object item)
        {
            if (item is Folder)
                return null;

            if (item is ITableElement)
            {
                ITableElement element = item as ITableElement;
                if (element.HeaderIsn <= 0)
                    return null;

                // First throws if no folder has this Isn, so every positive HeaderIsn must point
                // to a loaded folder.
                return folders.First(folder => folder.Isn == element.HeaderIsn);
            }
            return null;
        }
        #endregion

        #region IEnumerator members
        public object Current
        {
            get { return currentElement; }
        }

        /// <summary>
        /// Walks folders and their items in one flat sequence. It assumes elements are grouped by
        /// folder in the same order as the folders collection, with unfoldered items (HeaderIsn 0)
        /// first.
        /// </summary>
        public bool MoveNext()
        {
            if (elementIndex >= elements.Count)
                return MoveToNextFolderAfterElements();

            // After yielding a folder, the pending element is either the folder's first child or,
            // for an empty folder, a sign to step on to the next folder.
            if (currentElement is Folder)
            {
                // current element is a folder,
                // we need to advance and check whether it is the first element
                // if not, we move to the next folder.
                currentElement = elements[elementIndex];
                if (currentElement.HeaderIsn == currentFolder.Isn)
                    return true;
                else
                {
                    // This step does not check folderIndex against folders.Count; it relies on
                    // every remaining element belonging to some later folder.
                    folderIndex++;
                    currentElement = currentFolder = (Folder)folders[folderIndex];
                    return true;
                }
            }
            else
            {
                // The next element is a table element,
                // and we need to see whether a new folder starts,
                // and if not, we need to see whether the repository hierarchy ends
                elementIndex++;
                // Reaching the end of elements leaves only the remaining empty folders to yield.
                if (elementIndex == elements.Count)
                    return MoveToNextFolderAfterElements();

                if (elements[elementIndex].HeaderIsn == currentFolder.Isn)
                {
                    currentElement = elements[elementIndex];
                    return true;
                }
                else
                {
                    folderIndex++;
                    // There are no more folders, so any remaining elements whose header matches no
                    // folder are skipped.
                    if (folderIndex >= folders.Count)
                        return false;
                    currentElement = currentFolder = (Folder)folders[folderIndex];
                    return true;
                }
            }
        }

        private bool MoveToNextFolderAfterElements()
        {
            if (folders == null || folderIndex + 1 >= folders.Count)
                return false;
            folderIndex++;
            currentElement = currentFolder = (Folder)folders[folderIndex];
            return true;
        }

        public void Reset()
        {
            // hierarchy in the data model is a depth 2 tree:
            // There are multiple (or none) folders on the root level
            // and each folder's children are the table elements included in it
            if (repository.FolderCollection != null)
                folders = repository.FolderCollection.Items;

            // Elements are copied into a new collection, so later changes to the repository are
            // not seen until Reset is called again.
            elements = new ObservableCollection<ITableElement>();
            foreach (ITableElement element in repository.EnumerableCollection)
                elements.Add(element);

            // Both indexes start at -1, so the first MoveNext advances elementIndex to 0.
            folderIndex = -1;
            elementIndex = -1;
            // A placeholder folder with Isn 0 makes root-level items (HeaderIsn 0) match the
            // "current folder" before the first real folder.
            currentFolder = new Folder(Property.MagicObjects.None, repository) { Isn = 0 };
            currentElement = null;
        }
        #endregion
    }
}
