/*
 * Caps a queue at Size items by dropping the oldest after each Enqueue. With Size 2, enqueuing a,
 * b, c leaves b, c.
 */
using System.Collections.Generic;

namespace Torrimex.iBolt.Common.Utilities
{
    public class FixedSizedQueue<T> : Queue<T>
    {
        public int Size { get; private set; }

        /// <summary>
        /// The initial collection is not trimmed, so it may exceed Size until the next Enqueue.
        /// </summary>
        public FixedSizedQueue(IEnumerable<T> genericCollection, int size) : base(genericCollection)
        {
            this.Size = size;
        }

        public FixedSizedQueue(int size)
        {
            this.Size = size;
        }

        /// <summary>
        /// This hides Enqueue rather than overriding it, so the cap applies only to calls made
        /// through a FixedSizedQueue&lt;T&gt; reference.
        /// </summary>
        public new void Enqueue(T obj)
        {
            base.Enqueue(obj);
            lock (this)
            {
                while (Count > Size)
                {
                    Dequeue();
                }
            }
        }
    }
}
