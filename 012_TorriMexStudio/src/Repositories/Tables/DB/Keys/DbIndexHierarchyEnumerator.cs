using System;
using System.Collections;
using System.Collections.Generic;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Project;
using System.Collections.ObjectModel;
using System.Linq;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys
{
    /// <summary>
    /// This IHierarchyTRaversingEnumerator has been implemented specifically for a repository which has an Index-Segment 
    /// hierarchy
    /// </summary>
    class DbIndexHierarchyEnumerator : IHierarchyTraversingEnumerator
    {
        /// <summary>
        /// Snapshots taken in Reset. Later changes to the manager's collections show up only after
        /// the next Reset.
        /// </summary>
        ObservableCollection<ITableElement> dbIndexes;
        ObservableCollection<ITableElement> dbSegments;
        int dbIndexesIndex;
        int segmentIndex;
        ITableElement currentElement;
        Key currentKey;
        private DbIndexManager dbIndexManager;

        public DbIndexHierarchyEnumerator(DbIndexManager dbIndexManager)
        {
            this.dbIndexManager = dbIndexManager;
            Reset(); //initialize the enumerator

        }

        public object RootItem
        {
            get
            {
                return null;
            }
        }

        private List<ITableElement> GetRootElements()
        {
            List<ITableElement> retVal = new List<ITableElement>();
            if (dbIndexes != null)
                foreach (Key key in dbIndexes)
                {
                    retVal.Add(key);
                }

            return retVal;
        }

        /// <summary>
        /// A null item asks for the roots, which are all the keys. A key yields the segments whose
        /// HeaderIsn equals its Isn, and segments have no children.
        /// </summary>
        public System.Collections.IEnumerable GetChildItems(object item)
        {
            if (item == null)
                return GetRootElements();
            else
                if (item is Key)
                {
                    Key key = (Key)item;
                    //return the segments for the given key
                    return dbSegments.Where(element => element.HeaderIsn == key.Isn);
                }
            //segment have no children
            return null;
        }

        public object GetParent(object item)
        {
            // All Index should be at the same level. So, InsertNewRow allowed only at the corresponding header level. 
            if (item is Key)
                // header can't have a parent
                return null;
            else
                if (item is ITableElement)
                {
                    //return the key corresponding to the element.
                    ITableElement element = item as ITableElement;
                    return dbIndexes.First(key => key.Isn == element.HeaderIsn);
                }
            return null;
        }

        public object Current
        {
            get { return currentElement; }
        }

        public bool MoveNext()
        {
            // The walk assumes segments are grouped by key in key order. A key is yielded when the
            // walk reaches a segment that no longer belongs to the current key. Once all segments
            // are used, the remaining keys are returned one by one.
            if (segmentIndex >= dbSegments.Count)
                return MoveToNextKey();

            //if the current element is a key, the next segment is the first element in segments
            if (currentElement is Key)
            {
                // Coming from a key, the same segmentIndex is read again because that segment was
                // not yet yielded.
                currentElement = dbSegments[segmentIndex];
                if (currentElement.HeaderIsn == currentKey.Isn)
                    return true;
                else
                {
                    dbIndexesIndex++;
                    currentKey = (Key)dbIndexes[dbIndexesIndex];

                    currentElement = currentKey;
                    return true;
                }
            }
            else
            {
                //we are in key member

                //move forward in the segment sequence
                segmentIndex++;

                // Running out of segments leaves only the keys without segments to yield.
                if (segmentIndex == dbSegments.Count)
                    return MoveNext();


                //compare it's subkey number to to the current key
                ITableElement segment = dbSegments[segmentIndex];
                if (currentKey != null && segment.HeaderIsn == currentKey.Isn)
                {
                    currentElement = segment;
                    return true;
                }

                //advance tot he next key
                return MoveToNextKey();
            }
        }

        private bool MoveToNextKey()
        {
            dbIndexesIndex++;
            if (dbIndexesIndex >= dbIndexes.Count)
                return false;
            currentKey = (Key)dbIndexes[dbIndexesIndex];
            currentElement = currentKey;
            return true;
        }

        public void Reset()
        {
            dbIndexes = new ObservableCollection<ITableElement>(dbIndexManager.KeyCollection.Items);

            dbSegments = new ObservableCollection<ITableElement>();
            // Enumerate the segments of the keys
            foreach (ITableElement element in dbIndexManager.EnumerableCollection)
            {
                dbSegments.Add(element);
            }

            //initialize to the first node
            segmentIndex = -1;
            dbIndexesIndex = -1;
            currentKey = null;
            currentElement = null;
        }
    }//class
}
