/*
 * Decides the next pre-order step from the last step it returned and from how many children remain
 * at the current node. It gives VisitNode before going down into children and MoveToParent once
 * positive DistanceFromEnd runs out. The caller must apply each returned action, moving to the
 * child or parent and advancing that node's counter, before asking again. Reset restarts the
 * sequence at None.
 */
namespace TorriMex.Common.Utils.Trees
{
    public class PreOrderTraversalStrategy : ITraversalStrategy
    {
        /// <summary>
        /// This is the only state kept, so one instance serves one traversal at a time.
        /// </summary>
        private TraversalAction lastAction;

        public PreOrderTraversalStrategy()
        {
            Reset();
        }

        public TraversalAction GetNextAction(ICounter elementIndexer)
        {
            switch (lastAction)
            {
                case TraversalAction.None:
                    lastAction = TraversalAction.VisitNode;
                    break;
                // After a visit, a node with children goes down to its current child; a leaf goes
                // back up.
                case TraversalAction.VisitNode:
                    if (elementIndexer.DistanceFromEnd > 0)
                    {
                        lastAction = TraversalAction.MoveToNextChild;
                    }
                    else
                    {
                        lastAction = TraversalAction.MoveToParent;
                    }
                    break;
                case TraversalAction.MoveToNextChild:
                    lastAction = TraversalAction.VisitNode;
                    break;
                // Back at a parent, whose counter the caller has advanced, the same test picks the
                // next sibling or climbs further.
                case TraversalAction.MoveToParent:
                    if (elementIndexer.DistanceFromEnd > 0)
                    {
                        lastAction = TraversalAction.MoveToNextChild;
                    }
                    else
                    {
                        lastAction = TraversalAction.MoveToParent;
                    }
                    break;
                // Unreachable with the four handled values; it guards against any other enum
                // value.
                default:
                    throw new System.InvalidOperationException("Current action is invalid " + lastAction);
            }

            return lastAction;
        }

        public void Reset()
        {
            lastAction = TraversalAction.None;
        }
    }
}
