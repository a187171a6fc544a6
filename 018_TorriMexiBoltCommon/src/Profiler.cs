using System;
using System.Diagnostics;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Profile the execution time of a block.
    /// </summary>
    public sealed class Profiler : IDisposable
    {
        /// <summary>
        /// the stopwatch.
        /// </summary>
        private Stopwatch _sw;

        /// <summary>
        /// the name of the element.
        /// </summary>
        private string _name;

        /// <summary>
        /// profiler instance.
        /// </summary>
        /// <param name="name">the name of the instance.</param>
        public Profiler(string name)
        {
            _name = name;
            // Timing starts at construction, so the measured span is from creation to Dispose.
            _sw = Stopwatch.StartNew();
        }

        #region IDisposable 

        void IDisposable.Dispose()
        {
            // The elapsed ticks are read but never used.
            var elapsedTime = _sw.ElapsedTicks;
            // A second Dispose finds the name already null and throws InvalidOperationException. A
            // null name passed to the constructor throws the same way on the first Dispose.
            if (_name == null)
            {
                throw new InvalidOperationException();
            }

            _sw = null;
            _name = null;
        }

        #endregion
    }
}
