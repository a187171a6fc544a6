using System.Collections;
using System.Collections.Generic;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Values by key, kept in the order they were last used: reading, adding or moving a value
    /// to the cache makes it the most recent. Enumeration gives the most recent first.
    /// </summary>
    internal class MRUList<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> nodes =
            new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        private readonly LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();

        public int Count
        {
            get { return nodes.Count; }
        }

        public bool ContainsKey(TKey key)
        {
            return nodes.ContainsKey(key);
        }

        /// <summary>
        /// Reading a value makes it the most recent; an unknown key throws KeyNotFoundException.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                var node = nodes[key];
                Touch(node);
                return node.Value.Value;
            }
        }

        /// <summary>
        /// Adding a key that is already there throws ArgumentException.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            nodes.Add(key, order.AddFirst(new KeyValuePair<TKey, TValue>(key, value)));
        }

        public bool Remove(TKey key)
        {
            LinkedListNode<KeyValuePair<TKey, TValue>> node;
            if (!nodes.TryGetValue(key, out node))
            {
                return false;
            }

            order.Remove(node);
            nodes.Remove(key);
            return true;
        }

        /// <summary>
        /// Keeps the value loaded as the most recent one after its user let it go. Returns the key
        /// when the value was there, else the key type's default (0 for an isn), so the caller
        /// knows whether anything was moved.
        /// </summary>
        public TKey MoveToCache(TKey key)
        {
            LinkedListNode<KeyValuePair<TKey, TValue>> node;
            if (!nodes.TryGetValue(key, out node))
            {
                return default(TKey);
            }

            Touch(node);
            return key;
        }

        private void Touch(LinkedListNode<KeyValuePair<TKey, TValue>> node)
        {
            if (node != order.First)
            {
                order.Remove(node);
                order.AddFirst(node);
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return order.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
