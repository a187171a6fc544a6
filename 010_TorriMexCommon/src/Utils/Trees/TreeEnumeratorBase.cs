using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TorriMex.Common.Logging;

namespace TorriMex.Common.Utils.Trees
{

    /// <summary>
    /// Enumerator class for tree-structured data.
    /// </summary>
    /// <typeparam name="T">Node type.</typeparam>
    public abstract class TreeEnumeratorBase<T> : IEnumerator<T> where T : class
    {
        /// <summary>
        /// Gets / sets the element indexer factory.
        /// </summary>
        public IIndexCounterFactory ElementIndexerFactory
        {
            // Changing the factory marks the enumerator invalid; Reset rebuilds the root counter
            // with the new factory.
            get
            {
                return elementIndexerFactory;
            }
            set
            {
                if (value != this.elementIndexerFactory)
                {
                    this.elementIndexerFactory = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets / sets the traversal strategy.
        /// </summary>
        public ITraversalStrategy TraversalStrategy

        {
            get
            {
                return traversalStrategy;
            }
            set
            {
                if (value != traversalStrategy)
                {
                    this.traversalStrategy = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Criteria used by the enumeration, this property is set by user.
        /// </summary>
        public Predicate<T> Criteria { get; set; }

        #region private members

        /// <summary>
        /// Cleared by Dispose and by changing the strategy or factory; only VerifyValidity reads
        /// it.
        /// </summary>
        private bool isValid;

        // Root item.
        private T rootItem;

        // Current element pointed to; corresponds to the IEnumerator<T>.Current interface.
        private T currentItem;

        #region NodeInfo private class
        [DebuggerDisplay("NodeInfo: {Element}, {Indexer}")]
        private class NodeInfo
        {
            // Current element.
            public T Element;

            // Current element index.
            public ICounter Indexer;

            public override string ToString()
            {
                return string.Format("{{{0}}} - {{{1}}}", Element, Indexer);
            }
        }
        #endregion

        // The stack used to store the tree element data during enumeration.
        private Stack<NodeInfo> nodeInfoStack;

        private IIndexCounterFactory elementIndexerFactory;

        // This object keep track of how and in what order the elements are enumerated.
        private ITraversalStrategy traversalStrategy;
        #endregion

        /// <summary>
        /// Constructs the enumerator.
        /// </summary>
        /// <param name="rootItem">Root item of the tree.</param>
        public TreeEnumeratorBase(T rootItem)
        {
            // Fields are set before the property setters run, because those setters call
            // Invalidate, and Reset below reads both.
            this.rootItem = rootItem;
            this.nodeInfoStack = new Stack<NodeInfo>();
            this.TraversalStrategy = new PreOrderTraversalStrategy();
            this.ElementIndexerFactory = new ForwardIndexCounterFactory();

            // Reset sets isValid back to true after the setters above cleared it.
            this.Reset();
        }

        /// <summary>
        /// Gets the current tree depth.
        /// </summary>
        public int Depth { get; private set; }

        #region Methods
        /// <summary>
        /// Returns the number of children in a given parent.
        /// </summary>
        /// <param name="parent">The parent whose children are counted.</param>
        /// <returns>Returns the number of children.</returns>
        protected abstract int GetChildrenCount(T parent);

        /// <summary>
        /// Returns the n'th child in the given parent.
        /// </summary>
        /// <param name="parent">The parent whose children are counted.</param>
        /// <param name="childIndex">The requested child index.</param>
        /// <returns>Returns the requested child.</returns>
        protected abstract T GetChild(T parent, int childIndex);
        #endregion

        #region IEnumerator<T> Members
        /// <summary>
        /// Null before the first MoveNext and after enumeration ends.
        /// </summary>
        object System.Collections.IEnumerator.Current {
            get {
                return currentItem;
            }
        }
        public T Current {
            get {
                return currentItem;
            }
        }

        /// <summary>
        /// Move to the next item in the tree.
        /// </summary>
        /// <returns>True if the current item is valid; False, if no more items are available.</returns>
        public bool MoveNext()
        {
            try
            {
                log4net.NDC.Push("Move next");
                // Criteria is read on every call, so changing it between calls changes which later
                // nodes are returned.
                return this.MoveToNextItem(this.Criteria);
            }
            catch (Exception ex)
            {
                // Any exception ends enumeration with false and is only logged, not rethrown.
                logger.ErrorFormat("MoveNext failed {0}:\n{1}",ex.Message,ex.StackTrace);
                return false;
            }
            finally
            {
                log4net.NDC.Pop();
            }
        }

        /// <summary>
        /// Reset the enumerator to the initial position. 
        /// </summary>
        public void Reset()
        {
            this.currentItem = null;
            this.Depth = -1;
            this.nodeInfoStack.Clear();
            // The root's counter is built from its child count, so GetChildrenCount must handle
            // the root before any MoveNext.
            this.nodeInfoStack.Push(new NodeInfo() {Element =  this.rootItem, Indexer = this.ElementIndexerFactory.CreateIndexCounter(this.GetChildrenCount(this.rootItem)) });
            this.TraversalStrategy.Reset();
            this.isValid = true;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Locks the enumerator after call it.
        /// </summary>
        public void Dispose()
        {
            // Does not clear the stack, so MoveNext still works after Dispose.
            this.isValid = false;
        }

        #endregion
        private static readonly log4net.ILog logger
                            = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Continues from the current position to the next node that matches criteria, ignoring the
        /// Criteria property for this call.
        /// </summary>
        public bool MoveTo(Predicate<T> criteria)
        {
            try
            {
                log4net.NDC.Push("Move To");
                return this.MoveToNextItem(criteria);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("MoveTo failed {0}:\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
            finally
            {
                log4net.NDC.Pop();
            }
        }

        private bool MoveToNextItem(Predicate<T> criteria)
        {
            // Cleared first, so a false return always leaves Current null and Depth at -1.
            this.currentItem = null;
            this.Depth = -1;

            if (this.nodeInfoStack.Count == 0)
            {
                throw new InvalidOperationException("The enumerator should be reset.");
            }

            // The current node stays on the stack between calls and is popped here to resume from
            // it.
            NodeInfo currentNode = this.nodeInfoStack.Pop();
            while (true)
            {
                TraversalAction action = traversalStrategy.GetNextAction(currentNode.Indexer);

                switch (action)
                {
                    case TraversalAction.VisitNode:
                        // Depth is the number of ancestors still on the stack; for example the
                        // root has depth 0 and its child depth 1.
                        this.Depth = nodeInfoStack.Count;
                        if (logger.Logger.IsEnabledFor(log4net.Core.Level.Finest))
                            logger.LogMessage(log4net.Core.Level.Finest, "{0}{1}", new string(' ', Depth), currentNode.Element);

                        bool isPassingCriteria = true;
                        if (criteria != null)
                        {
                            isPassingCriteria = criteria(currentNode.Element);
                        }

                        // A node failing the criteria is skipped but its children are still
                        // traversed.
                        if (isPassingCriteria)
                        {
                            // Pushed back so the next call resumes below this node.
                            this.nodeInfoStack.Push(currentNode);
                            this.currentItem = currentNode.Element;
                            logger.LogMessage(log4net.Core.Level.Finer, "Successfully moved to {0}", currentItem);
                            return true;
                        }

                        break;
                    case TraversalAction.MoveToNextChild:
                        this.nodeInfoStack.Push(currentNode);
                        // The child is taken at the counter's current value, which MoveNext
                        // advances when the traversal returns to this parent.
                        NodeInfo childNode = new NodeInfo() { Element = GetChild(currentNode.Element, currentNode.Indexer.CurrentValue) };
                        childNode.Indexer = ElementIndexerFactory.CreateIndexCounter(this.GetChildrenCount(childNode.Element));
                        currentNode = childNode;
                        break;
                    case TraversalAction.MoveToParent:
                        // An empty stack means the root was popped, so the whole tree has been
                        // visited.
                        if (this.nodeInfoStack.Count == 0)
                        {
                            logger.LogMessage(log4net.Core.Level.Finer, "No more nodes to visit.");
                            // this is the root.
                            this.Depth = -1;
                            return false;
                        }

                        currentNode = this.nodeInfoStack.Pop();
                        // Advances the parent's counter so the next MoveToNextChild picks the
                        // following sibling.
                        currentNode.Indexer.MoveNext();
                        break;
                    default:
                        throw new InvalidOperationException("Cannot process traversal action " + action);
                }
            }
        }

        /// <summary>
        /// Marks the current enumerator as invalid.
        /// </summary>
        private void Invalidate()
        {
            this.isValid = false;
        }

        /// <summary>
        /// Ensures that the current enumeartor is still valid.
        /// </summary>
        private void VerifyValidity()
        {
            if (!this.isValid)
            {
                throw new InvalidOperationException("The enumerator must Reset() due change in one of the key properties.");
            }
        }
    }
}
