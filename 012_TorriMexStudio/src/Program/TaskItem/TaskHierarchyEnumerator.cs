using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using com.torrimex.win32;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Program.TaskItem
{
    /// <summary>
    /// Shows the task's flat list of lines as a tree. Each line's parent is the line on top of an
    /// open-level stack at the moment that line is reached.
    /// </summary>
    class TaskHierarchyEnumerator : IHierarchyTraversingEnumerator
    {
        /// <summary>
        /// Contains the task lines of the current Task
        /// </summary>
        ObservableCollection<TaskLine> elements;
        /// <summary>
        /// Enumerates the elements collection created by Reset.
        /// </summary>
        IEnumerator ElementsIEnumerator;
        MultipleElementManager multipleElementManager;

        #region Hierarchy variables
        /// <summary>
        /// Top-level task operations map to null. Lines absent from the map also yield null.
        /// </summary>
        Dictionary<TaskLine, TaskLine> parentsDictionary; //contains the parent of each line
        Dictionary<TaskLine, List<TaskLine>> childrenDictionary = new Dictionary<TaskLine, List<TaskLine>>(); // contains the children of each line
        #endregion
        public TaskHierarchyEnumerator(MultipleElementManager multipleElementManager)
        {
            this.multipleElementManager = multipleElementManager;
            Reset();
        }


        #region IHierarchyTraversingEnumerator

        /// <summary>
        /// The parent of all the items in the hierarchy - null for the tasklines
        /// </summary>
        public object RootItem
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the children of the item; for the root, the lines without a parent task line
        /// </summary>
        public IEnumerable GetChildItems(object item)
        {
            // The root level is every line with no ParentTaskLine. This uses the line's own
            // property, not parentsDictionary.
            if (item == null) //root - first level task lines
            {
                return elements.Where(element => element.ParentTaskLine == null);
            }
            else
            {
                List<TaskLine> list = null;
                // Returns null for a line that was not in the last Reset, and an empty list for a
                // known line with no children.
                childrenDictionary.TryGetValue((TaskLine)item, out list);
                return list;
            }
        }

        /// <summary>
        /// Returns the parent of the item
        /// </summary>
        public object GetParent(object item)
        {
            TaskLine parent = null;
            // Returns null both for a root task operation and for an unknown line.
            parentsDictionary.TryGetValue((TaskLine)item, out parent);
            return parent;
        }

        #endregion

        #region IEnumerator

        public object Current
        {
            get
            {
                return ElementsIEnumerator.Current;
            }
        }

        /// <summary>
        /// A method for making the IEnumerator make a step
        /// </summary>
        public bool MoveNext()
        {
            return ElementsIEnumerator.MoveNext();
        }

        #endregion

        #region build hierarchy dictionaries
        /// <summary>
        /// Resets the elements in the enumerator and rebuilds the 
        /// parent and children dictionaries.
        /// </summary>
        public void Reset()
        {
            // Reset takes a fresh snapshot of EnumerableCollection, so enumeration starts again
            // from the first line.
            parentsDictionary = new Dictionary<TaskLine, TaskLine>();

            elements = new ObservableCollection<TaskLine>();

            foreach (TaskLine var in multipleElementManager.EnumerableCollection)
            {
                elements.Add(var);
            }
            ElementsIEnumerator = elements.GetEnumerator();

            // Both maps are rebuilt from scratch so that lines from a previous Reset do not
            // remain.
            this.childrenDictionary = new Dictionary<TaskLine, List<TaskLine>>();
            this.parentsDictionary = new Dictionary<TaskLine, TaskLine>();

            Stack<TaskLine> stack = new Stack<TaskLine>();

            foreach (TaskLine line in this.elements)
            {
                // Every line gets an empty children list before it is classified. A line that
                // appears twice in the collection makes Add throw ArgumentException.
                this.childrenDictionary.Add(line, new List<TaskLine>());

                // Task operation is root.
                if (line is TaskLineOperation && stack.Count == 0)
                {
                    // A task operation is a root only when no level is open. Otherwise it is
                    // placed under the current parent.
                    parentsDictionary.Add(line, null);
                }

                // Group header can't be child.
                else if (line is TaskLineHeader && !(line as TaskLineHeader).CanBeChild)
                {
                    // A header that cannot be a child closes every open level. If it is a
                    // container, it then becomes the only open level.
                    while (stack.Count > 0)
                    {
                        stack.Pop();
                    }

                    // Group header is container
                    if ((line as TaskLineHeader).IsContainer)
                    {
                        stack.Push(line);
                    }
                }
                else
                {
                    // Put the line in the hierarchy.
                    TaskLine parentLine = stack.Peek();
                    // Any line reaching this branch needs an open level, because Stack.Peek throws
                    // InvalidOperationException on an empty stack.
                    List<TaskLine> parentChildren;
                    this.childrenDictionary.TryGetValue(parentLine, out parentChildren);
                    parentChildren.Add(line);
                    this.parentsDictionary.Add(line, parentLine);

                    // Classify line.
                    if (line is LogicBeginBlockOperation)
                    {
                        // Line is parent or non-descendant.
                        if ((line as LogicBeginBlockOperation).IsParentOperation)
                        {
                            // A parent operation always opens a level. Any other begin block opens
                            // one only when it is not directly under another begin block.
                            stack.Push(line);
                        }
                        else if (!(stack.Peek() is LogicBeginBlockOperation))
                        {
                            stack.Push(line);
                        }
                    }
                    else if (line is LogicEndBlockOperation)
                    {
                        // Line end block BLOCK.
                        if (parentLine is LogicBeginBlockOperation)
                        {
                            // An end block is first added as a child of its begin block and then
                            // closes it. Under a parent that is not a begin block, it closes
                            // nothing.
                            stack.Pop();
                        }
                    }
                    else if (line is TaskLineHeader && (line as TaskLineHeader).CanBeChild)
                    {
                        // Group header that can be a child closes all open levels.
                        while (stack.Count > 0)
                        {
                            // This header is first added under the current parent, then every
                            // level is closed.
                            stack.Pop();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
