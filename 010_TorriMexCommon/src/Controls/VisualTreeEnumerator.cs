using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Utils;
using TorriMex.Common.Utils.Trees;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Enumerates a visual tree in pre-order, from the first child to the last (Next, Down, Right)
    /// or from the last to the first (Previous, Up, Left).
    /// </summary>
    public class VisualTreeEnumerator : TreeEnumeratorBase<Visual>
    {
        private FocusNavigationDirection direction = FocusNavigationDirection.Next;

        public VisualTreeEnumerator(Visual rootElement)
            : base(rootElement)
        {
        }

        /// <summary>
        /// Gets / sets the direction in which the children of each element are taken. Changing it
        /// resets the enumerator.
        /// </summary>
        public FocusNavigationDirection Direction
        {
            get { return direction; }
            set
            {
                direction = value;
                if (IsBackward(value))
                {
                    ElementIndexerFactory = new BackwardIndexCounterFactory();
                }
                else
                {
                    ElementIndexerFactory = new ForwardIndexCounterFactory();
                }
                Reset();
            }
        }

        protected override int GetChildrenCount(Visual parent)
        {
            return VisualTreeHelper.GetChildrenCount(parent);
        }

        protected override Visual GetChild(Visual parent, int childIndex)
        {
            return VisualTreeHelper.GetChild(parent, childIndex) as Visual;
        }

        private static bool IsBackward(FocusNavigationDirection direction)
        {
            return direction == FocusNavigationDirection.Previous ||
                   direction == FocusNavigationDirection.Last ||
                   direction == FocusNavigationDirection.Up ||
                   direction == FocusNavigationDirection.Left;
        }
    }

    /// <summary>
    /// Factory methods for visual tree enumerators.
    /// </summary>
    public static class VisualTreeHelpers
    {
        /// <summary>
        /// Creates an enumerator over the tree of rootElement that returns only the elements
        /// matching criteria, in the given direction.
        /// </summary>
        public static VisualTreeEnumerator GetVisualTreeEnumerator(Visual rootElement, System.Predicate<Visual> criteria, FocusNavigationDirection direction)
        {
            return new VisualTreeEnumerator(rootElement) { Criteria = criteria, Direction = direction };
        }
    }
}
