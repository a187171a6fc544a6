/*
 * Integer counters that step from a start value toward an exclusive end in either direction, plus
 * factories for forward and backward index ranges. A descending range is stored negated, so one
 * ascending comparison serves both directions and CurrentValue negates back.
 */
using System;

namespace TorriMex.Common.Utils
{
    public class Counter : ICounter
    {
        private int from;
        private int to;
        private int direction;
        private int currentValue;
        private int stepSize;

        public Counter(int from, int to, int stepSize)
        {
            if (stepSize <= 0)
            {
                throw new ArgumentException("stepSize must be a positive number, greater than 0");
            }

            // Example: Counter(2, -1, 1) stores from -2 and to 1; MoveNext takes it to -1, 0, then
            // 1, so CurrentValue reads 2, 1, 0 and then -1 with MoveNext returning false. Equal
            // bounds count as descending and never advance.
            direction = from < to ? 1 : -1;
            this.from = from * direction;
            this.to = to * direction;
            this.stepSize = stepSize;
            // The start value is current before any MoveNext, unlike an IEnumerator.
            currentValue = this.from;
        }

        public int CurrentValue
        {
            get { return currentValue * direction; }
        }

        public int DistanceFromEnd
        {
            // Measured in stored units, so it is positive while in range; stepping by 2 from 0 to
            // 5 leaves it at -1 after the last step.
            get { return to - currentValue; }
        }

        public bool MoveNext()
        {
            if (currentValue < to) currentValue += stepSize;

            return currentValue < to;
        }

        public void Reset()
        {
            currentValue = from;
        }

        public override string ToString()
        {
            return string.Format("Counter: {0}...{1}({2}{3}) => {4}",
                                    from,
                                    to,
                                    direction > 0 ? "+" : "-",
                                    stepSize,
                                    currentValue);
        }
    }

    public class ForwardIndexCounterFactory : IIndexCounterFactory
    {
        public ICounter CreateIndexCounter(int upperBound)
        {
            return new Counter(0, upperBound, stepSize: 1);
        }
    }

    public class BackwardIndexCounterFactory : IIndexCounterFactory
    {
        public ICounter CreateIndexCounter(int startingValue)
        {
            // For startingValue 3 this yields 2, 1, 0.
            return new Counter(startingValue - 1, -1, stepSize: 1);
        }
    }
}
