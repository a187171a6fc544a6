using System.Collections.Generic;

namespace com.torrimex.util
{
    /// <summary>
    /// Builds each resource (a font, a brush) once per key and hands out the same instance after
    /// that. Subclasses say how a resource is built.
    /// </summary>
    public abstract class ResourcesCache<TKey, TResource>
    {
        private readonly Dictionary<TKey, TResource> cache = new Dictionary<TKey, TResource>();

        /// <summary>The resource for key, built on first use.</summary>
        public TResource Get(TKey key)
        {
            lock (cache)
            {
                TResource resource;
                if (!cache.TryGetValue(key, out resource))
                {
                    resource = CreateInstance(key);
                    cache[key] = resource;
                }
                return resource;
            }
        }

        /// <summary>Forgets all resources built so far.</summary>
        public void Clear()
        {
            lock (cache)
            {
                cache.Clear();
            }
        }

        protected abstract TResource CreateInstance(TKey key);
    }
}
