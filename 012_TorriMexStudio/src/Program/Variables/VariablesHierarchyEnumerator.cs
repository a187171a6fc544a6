/*
 * Walks the variables hierarchy, with task containers at the root and each container's variables
 * beneath it. GetChildItems and GetParent answer tree queries by matching task IDs. MoveNext
 * produces a flat pre-order sequence by stepping through the container list and a snapshot of the
 * variables together, which relies on the variables being grouped by task in container order.
 * Reset takes the snapshot, and the constructor calls it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using log4net;
using log4net.Core;

namespace TorriMex.Studio.Program.Variables
{
    class VariablesHierarchyEnumerator : IHierarchyTraversingEnumerator
    {
        /// <summary>
        /// Sentinel with no task, current only before container 0 is reached, so the first MoveNext
        /// skips the variable test.
        /// </summary>
        private static readonly VariableItemsContainer NoFolder = new VariableItemsContainer(null);
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IEnumerable<ITableElement> varItemsContainers;
        private IEnumerable<ITableElement> elements;

        private int containerIndex;
        private int elementIndex;
        private IVariableItem currentElement;
        private VariableItemsContainer curVarItemsContainer;
        private VariablesManager variablesManager;

        /// <summary>
        /// The root is null, which GetChildItems answers with the containers.
        /// </summary>
        public object RootItem
        {
            get { return null; }
        }

        public VariablesHierarchyEnumerator(VariablesManager variablesManager)
        {
            this.variablesManager = variablesManager;
            Reset();
        }

        private List<IVariableItem> GetRootElements()
        {
            var result = new List<IVariableItem>();
            foreach (VariableItemsContainer cont in varItemsContainers)
            {
                result.Add((IVariableItem)cont);
            }
            return result;
        }

        public IEnumerable GetChildItems(object item)
        {
            IEnumerable children = null;
            if (item == null)
            {
                log.LogMessage(Level.Finer, "Retrieving root elements.");
                children = GetRootElements();
                if (log.Logger.IsEnabledFor(Level.Finer))
                {
                    foreach (IVariableItem vi in children)
                    {
                        log.LogMessage(Level.Finer, "Task {0} (#{1})", vi.Task.Name, vi.Task.Isn);
                    }
                }
            }
            else if (item is VariableItemsContainer)
            {
                VariableItemsContainer curContainer = (VariableItemsContainer)item;
                log.LogSeparator(Level.Finer);
                log.LogMessage(Level.Finer, "Retrieving children for Task {0} (#{1})", curContainer.Task.Name, curContainer.Task.Isn);
                // The filter is deferred, so its log lines appear only when the result is
                // enumerated; items that are neither null nor containers get null.
                children = elements.Where(vi =>
                    {
                        var di = (DisplayedVariableItem)vi;
                        bool isSelected = di.Task.TaskId == curContainer.Task.TaskId;
                        log.LogMessage(Level.Finer, "Var {0} ({1:30}), Task {2:50} (#{3}) ==> isSelected: {4}", di.Literal, di.Name, di.Task.Name, di.Task.Isn, isSelected);
                        return isSelected;
                    });
            }
            return children;
        }

        public object GetParent(object item)
        {
            object parent = null;
            if (item is VariableItemsContainer)
            {
                parent = null;
            }
            else if (item is IVariableItem)
            {
                var element = item as IVariableItem;
                // HeaderIsn -1 means no parent; otherwise the parent is the first container with
                // the same TaskId, or null.
                if (element.HeaderIsn == -1)
                {
                    return null;
                }
                parent = varItemsContainers.FirstOrDefault(container => ((VariableItemsContainer)container).Task.TaskId == element.Task.TaskId);
            }
            return parent;
        }

        public object Current
        {
            get { return this.currentElement; }
        }

        /// <summary>
        /// For containers [A, B] and variables [a1, a2, b1] the sequence is A, a1, a2, B, b1, then
        /// false once the element index reaches 3.
        /// </summary>
        public bool MoveNext()
        {
            if (elementIndex >= elements.Count())
                return false;

            if (this.currentElement is VariableItemsContainer)
            {
                // Without advancing the index, the pending variable becomes the first child if its
                // task Isn matches; if not, the next container is returned and the same variable
                // is tested against it on the next call.
                this.currentElement = (IVariableItem)elements.ElementAt(elementIndex);
                if (currentElement.Task.Isn == curVarItemsContainer.Task.Isn)
                {
                    return true;
                }
                else //we just passed all children nodes of current container node
                { //so now, we're ready to use the next container node and its children
                    this.currentElement = this.curVarItemsContainer = (VariableItemsContainer)varItemsContainers.ElementAt(++containerIndex);
                    return true;
                }
            }
            this.elementIndex++;

            if (elementIndex == elements.Count())
                return false;

            // The next variable is returned while it belongs to the current container; otherwise
            // the walk moves to the next container or ends when none is left.
            if (curVarItemsContainer != NoFolder && ((DisplayedVariableItem)elements.ElementAt(elementIndex)).Task.Isn == curVarItemsContainer.Task.Isn)
            {
                this.currentElement = (IVariableItem)elements.ElementAt(elementIndex);
                return true;
            }
            //we just passed all children nodes of current container node
            //so now, we're ready to use the next container node and its children
            if (++this.containerIndex >= varItemsContainers.Count())
                return false;

            this.currentElement = this.curVarItemsContainer = (VariableItemsContainer)varItemsContainers.ElementAt(containerIndex);
            return true;
        }

        public void Reset()
        {
            if (variablesManager.ContainersCollection != null)
            {
                // Without a containers collection the earlier reference is kept.
                this.varItemsContainers = variablesManager.ContainersCollection.Items;
            }
            // Copied into a new collection, so later changes to the manager are seen only after
            // another Reset.
            this.elements = new ObservableCollection<ITableElement>(variablesManager.DataElementCollection.Items);
            this.containerIndex = -1;
            this.elementIndex = -1;
            this.curVarItemsContainer = NoFolder;
            this.currentElement = null;
        }
    }
}
