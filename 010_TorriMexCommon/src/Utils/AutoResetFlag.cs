/*
 * Counts nested Set calls. Each Set returns the same shared disposable, and its Dispose decrements
 * the count, so IsSet stays true until every returned scope has been disposed.
 */
namespace TorriMex.Common.Utils
{
    using System;

    public class AutoResetFlag
    {
        private int setCount;
        private IDisposable resetCaller;

        public bool IsSet
        {
            get
            {
                return setCount > 0;
            }
        }

        public AutoResetFlag()
        {
            setCount = 0;
            resetCaller = new DisposalActionCaller(() => this.Reset());
        }

        public IDisposable Set()
        {
            setCount++;
            return resetCaller;
        }

        private void Reset()
        {
            setCount--;
        }
    }
}
