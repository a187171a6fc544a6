namespace TorriMex.Common.Utils.Trees
{
    /// <summary>
    /// Visits a node only after all of its children, one child at a time, so the root is visited
    /// last.
    /// </summary>
    public class PostOrderTraversalStrategy : ITraversalStrategy
    {
        private TraversalAction lastAction;

        public PostOrderTraversalStrategy()
        {
            Reset();
        }

        /// <summary>
        /// A node with children left descends into the next one; a node without is visited, and
        /// after a visit the traversal returns to the parent.
        /// </summary>
        public TraversalAction GetNextAction(ICounter elementIndexer)
        {
            switch (lastAction)
            {
                case TraversalAction.None:
                case TraversalAction.MoveToNextChild:
                case TraversalAction.MoveToParent:
                    if (elementIndexer.DistanceFromEnd > 0)
                    {
                        lastAction = TraversalAction.MoveToNextChild;
                    }
                    else
                    {
                        lastAction = TraversalAction.VisitNode;
                    }
                    break;
                case TraversalAction.VisitNode:
                    lastAction = TraversalAction.MoveToParent;
                    break;
                default:
                    throw new System.InvalidOperationException("Current action is invalid " + lastAction);
            }

            return lastAction;
        }

        /// <summary>
        /// Must be called along with the enumerator's Reset so the next action starts from the
        /// root.
        /// </summary>
        public void Reset()
        {
            lastAction = TraversalAction.None;
        }
    }
}
