using System.Collections;
using System.Reflection;
using log4net;
using System.Collections.Generic;
using System.Windows.Data;

namespace TorriMex.Common.ViewModel
{
    /// <summary>
    /// Enables heirarchical navigation across enumerations
    /// </summary>
    public class CompositeEnumerator : IEnumerator
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// tempCollections keeps the caller's sources. collections holds the snapshots taken by
        /// Reset.
        /// </summary>
        private IEnumerable[] tempCollections;
        private IEnumerable[] collections;
        private int currentCollection;
        private IEnumerator currentEnumerator;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="collections">The collections to treat as one</param>
        public CompositeEnumerator(IEnumerable[] collections)
        {
            // A null array throws NullReferenceException here.
            log.DebugFormat("CompositeEnumerator: Ctor - Collection Length=[{0}] ", collections.Length);
            this.tempCollections = collections;
            this.Reset();
        }

        /// <summary>
        /// The value contained by the current item in the current enumeration
        /// </summary>
        public object Current
        {
            // Null before the first MoveNext and after the last collection has been used up.
            get
            {
                if (currentEnumerator != null)
                {
                    return currentEnumerator.Current;
                }

                return null;
            }
        }

        /// <summary>
        /// Implements the MoveNext functionality enabling movement across enumeration sets
        /// </summary>
        /// <returns>True if the position could be moved to the next item, False otherwise</returns>
        public bool MoveNext()
        {
            // Move to the first content set if no current enumerator
            if (currentEnumerator == null)
            {
                // No collections left
                if (currentCollection >= collections.Length - 1)
                {
                    return false;
                }

                currentCollection++;
                this.currentEnumerator = collections[currentCollection].GetEnumerator();
            }

            log.DebugFormat("Move to next item in collection: {0}", currentCollection);

            // If we can move to the next item in the current collection
            // then return true
            if (currentEnumerator.MoveNext())
            {
                return true;
            }

            // Couldn't move to the next position, so move to the next
            // collection and try again
            currentEnumerator = null;
            // Recursion adds one stack frame per empty collection that is skipped.
            return this.MoveNext();
        }

        /// <summary>
        /// Resets the position of the enumator
        /// </summary>
        public void Reset()
        {
            // Each source is copied into a new list. Changes made to the sources afterwards are
            // not seen until the next Reset.
            currentCollection = -1;
            currentEnumerator = null;

            collections = new IEnumerable[tempCollections.Length];
            
            for (int i = 0; i < tempCollections.Length; i++)
            {
                List<object> list = new List<object>();
                foreach (var item in tempCollections[i])
                {
                    list.Add(item);
                }

                collections[i] = new ListCollectionView(list);
            }
        }
    }
}
