using System.Collections.Generic;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Loads a value through the given delegate the first time its key is asked for, and keeps it
    /// for the later calls. A value the delegate could not load is not kept, so it is asked for
    /// again next time.
    /// </summary>
    public class OnDemandCache<TKey, TValue>
    {
        public delegate bool LoadValueDelegate(TKey key, out TValue value);

        private readonly Dictionary<TKey, TValue> values = new Dictionary<TKey, TValue>();
        private readonly LoadValueDelegate loadValue;

        public OnDemandCache(LoadValueDelegate loadValue)
        {
            this.loadValue = loadValue;
        }

        /// <summary>
        /// Returns true when the value is cached or was loaded now.
        /// </summary>
        public bool GetValue(TKey key, out TValue value)
        {
            if (values.TryGetValue(key, out value))
            {
                return true;
            }

            if (loadValue(key, out value))
            {
                values[key] = value;
                return true;
            }

            return false;
        }
    }
}
