/*
 * An observable collection that also keeps a key-to-item dictionary, so items can be found by key
 * without scanning the list. The dictionary is updated by the collection's own CollectionChanged
 * handler. Subclasses supply the key through GetKey, a key selector, and an item comparer. GetKey
 * is used for single adds, removes and replaces. The selector and comparer are used only when a
 * Reset rebuilds the dictionary from the whole list. Lookups depend on every change raising its
 * event; GetItemByKey reads only the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using log4net;

namespace TorriMex.Studio.DataElement
{

    public abstract class KeyedObservableCollectionBase<TKey, TValue> : ObservableCollection<TValue>
    {
        private static ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Mirrors Items by key. It is replaced as a whole on Reset, so references to it must not
        /// be held outside.
        /// </summary>
        private Dictionary<TKey, TValue> dictionary;
        #region Contructor
        /// <summary>
        /// The handler is registered in the constructor, so every change after construction,
        /// including the first add, reaches the dictionary.
        /// </summary>
        public KeyedObservableCollectionBase()
        {
            this.dictionary = new Dictionary<TKey, TValue>();
            this.RegisterEventHandlers();
        }


        #endregion

        #region Abstract Functions

        public abstract TKey GetKey(TValue value);
        protected abstract Func<TValue, TKey> GetkeySelector();

        protected abstract IEqualityComparer<TValue> GetComparer();

        #endregion Abstract Functions

        private void RegisterEventHandlers()
        {
            this.CollectionChanged += this.Items_CollectionChanged;
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // A duplicate key leaves the item in the list but not in the dictionary.
                    // GetItemByKey keeps returning the first item stored under that key. The
                    // "Added" message is logged in both cases.
                    foreach (TValue item in e.NewItems)
                    {
                        TKey key = this.GetKey(item);
                        // if key exisist, dont add
                        if (!this.dictionary.ContainsKey(key))
                        {
                            this.dictionary.Add(key, item);
                        }
                        else
                        {
                            log.DebugFormat("KeyedObservableCollection: Item with Duplicate key: {0}. Cannot add item.", key);
                        }
                        log.DebugFormat("KeyedObservableCollection: Added Item of type {0}: {1}", item.GetType(), item);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (TValue item in e.OldItems)
                    {
                        // Removes whatever entry is stored under the item's key.
                        this.dictionary.Remove(this.GetKey(item));
                        log.DebugFormat("KeyedObservableCollection: Removed Item of type {0}: {1}", item.GetType(), item);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:

                    // OldItems and NewItems are paired by position. The indexer assignment
                    // overwrites any existing entry, so a new item whose key is already present
                    // replaces that entry instead of throwing.
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        // The old item's key is dropped and the new item is stored under its own
                        // key.
                        TKey key = this.GetKey((TValue)e.OldItems[i]);
                        TValue value = (TValue)e.NewItems[i];
                        dictionary.Remove(key);
                        dictionary[this.GetKey(value)] = value;
                        log.DebugFormat("KeyedObservableCollection: Replaced Item oldItem: {0} with newItem: {1}", (TValue)e.OldItems[i], value);

                    }

                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Clear and similar resets raise Reset, so the dictionary is rebuilt from the
                    // current list. Distinct first drops items the comparer deems equal, then the
                    // selector keys the rest; an empty list gives an empty dictionary.
                    this.dictionary = this.Items.Distinct(this.GetComparer()).ToDictionary(this.GetkeySelector());
                    log.Debug("KeyedObservableCollection: Reset the Dictionary");
                    break;

                case NotifyCollectionChangedAction.Move:
                    // A move changes only positions, so the keys and the dictionary stay as they
                    // are.
                    log.Debug("KeyedObservableCollection: Move Item");
                    break;
            }
        }
        /// <summary>
        /// This may be prone to issue where this.keyValueDictionary updates don't happen because of any missed collection changed events
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TValue GetItemByKey(TKey key)
        {
            // A missing key returns default(TValue), which is null for reference types, instead of
            // throwing.
            if (this.dictionary.ContainsKey(key))
            {
                return this.dictionary[key];
            }
            else
            {
                return default(TValue);
            }
        }
    }
}
