/*
 * Mirrors a tree held by the native studio DLL as a tree of DataElementNode objects, and forwards
 * edits (create, delete, copy, cut, paste) to that DLL. The DLL tree is addressed by this object's
 * Handle and keeps a current-node position. InsertNode moves into a child by key index and
 * LeaveNode moves back out, so loading walks the DLL tree depth-first and reads each node's data
 * while positioned on it. After a DLL call succeeds, the managed nodes are patched or reloaded to
 * match. Element data crossing the boundary is marshalled to pointers by the elements and rebuilt
 * from returned pointers by the element factory.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using TorriMex.Common.Utils;
using TorriMex.Common.Utils.Trees;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using log4net;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// Node data must be an IDataElement so every node can marshal itself back to the DLL before an
    /// operation. In the shown code, CollectionChanged is raised only when a node is deleted.
    /// </summary>
    public class DataElementTree<DataElementType> : INotifyCollectionChanged where DataElementType : IDataElement
    {
        /// <summary>
        /// Turns a native data pointer into a typed element; every element read from the DLL goes
        /// through it, with this tree passed as owner.
        /// </summary>
        private IDataElementFactory dataElementFactory;
        private readonly ILog log;

        public DataElementTree(ILog log, IDataElementFactory dataElementFactory)
        {
            this.log = log;
            this.dataElementFactory = dataElementFactory;
        }

        /// <summary>
        /// Replaced wholesale by InitData, and by CreateParentNode when a new parent wraps the old
        /// root.
        /// </summary>
        public DataElementNode<DataElementType> Root { get; set; }

        /// <summary>
        /// The DLL tree is identified by this object's hash code, so the value must stay stable for
        /// the object's life: Open, every node call and Close all pass it.
        /// </summary>
        internal int Handle
        {
            get
            {
                return GetHashCode();
            }
        }

        public TreeEnumeratorBase<DataElementNode<DataElementType>> GetTreeEnumerator()
        {
            return new DataElementTreeEnumerator(Root);
        }

        /// <summary>
        /// Opens a DLL tree of the given secondary type under element parentElementIsn of the
        /// object parentHandle. It must be called before InitData, since later calls pass the same
        /// Handle. The parameters are stored even when the open fails.
        /// </summary>
        public bool Open(int parentHandle, int parentElementIsn, DllObjectType secondaryType)
        {
            var ret = StudioDllWrapper.Instance.OpenTree(this.Handle, (int)secondaryType, parentHandle, parentElementIsn);
            log.LogBooleanResult(ret, "Open secondary type of {0} of {1}", secondaryType.ToString(), parentHandle.ToString());
            ParentElementIsn = parentHandle;
            ParentElementIsn = parentElementIsn;
            SecondaryType = secondaryType;
            return ret;
        }

        /// <summary>
        /// Releases the DLL tree opened under the same Handle; a failure is only logged.
        /// </summary>
        internal bool Close()
        {
            var ret = StudioDllWrapper.Instance.CloseTree(this.Handle);
            log.LogBooleanResult(ret, "Close DLL Tree");
            return ret;
        }

        /// <summary>
        /// Supplies a native pointer handed to LeaveNode when a node is left; when InitData is
        /// given null, IntPtr.Zero is sent instead.
        /// </summary>
        public delegate IntPtr GetExtraDataDelegate(object data);

        /// <summary>
        /// Rebuilds the whole managed tree. A fresh Root replaces any previous one, the DLL is
        /// positioned on its root with index 0, the tree is read, and the root is then left. If
        /// positioning fails, Root stays a node with no data and only an error is logged.
        /// </summary>
        internal void InitData(bool withChildren, bool freeFromTaskInfoPtr, GetExtraDataDelegate dalegate)
        {
            Root = new DataElementNode<DataElementType>();
            log.Debug("Start InitData on tree" + typeof(DataElementType));
            if (LoadDirectSubTaskOfTheCurrentTask(0, isRoot: true))
            {
                GetDataTree(Root, withChildren,  freeFromTaskInfoPtr, dalegate);

                // Extra data is computed after the subtree is loaded, so the delegate sees the
                // element just built from the DLL.
                var extraData = dalegate == null ? IntPtr.Zero : dalegate(Root.Data);
                UnLoadDirectSubTaskOfTheCurrentTask(isRoot: true, freeHybridStudioTemporaryLoaded:  freeFromTaskInfoPtr, extraData: extraData);
            }
            else
            {
                log.Error("Load tree was failed " + typeof(DataElementType));
            }
            log.Debug("End InitData " + typeof(DataElementType));
        }

        /// <summary>
        /// Refreshes the node's own data from the DLL, then re-reads its whole subtree, dropping
        /// the old child nodes. It ends with LeaveNode, with freeing set and no extra data.
        /// </summary>
        internal void ReloadData(DataElementNode<DataElementType> node, bool isRoot)
        {
             RefreshNodeData(node);
            log.Debug("Start ReloadData on tree" + typeof(DataElementType));

            GetDataTree(node, true, true, null);
            StudioDllWrapper.Instance.LeaveNode(this.Handle, isRoot, true, IntPtr.Zero);
            log.Debug("End ReloadData " + typeof(DataElementType));
        }

        /// <summary>
        /// Recursive depth-first load that expects the DLL to be positioned on node already. It
        /// reads the node's data, clears its managed children and, when withChildren is set,
        /// descends into each child key. Every successful InsertNode is matched by exactly one
        /// LeaveNode after that child's subtree is read, which keeps the DLL position in step with
        /// the recursion.
        /// </summary>
        private void GetDataTree(DataElementNode<DataElementType> node, bool withChildren, bool freeFromTaskInfoPtr, GetExtraDataDelegate dalegate)
        {
            GetNodeData(node);
            node.RemoveAllChildren();
            if (withChildren)
            {
                IntPtr intPtr;
                // GetKeys returns the child count and a CoTaskMem block holding that many 32-bit
                // ints; for 3 children they sit at byte offsets 0, 4 and 8.
                int numOfItems = StudioDllWrapper.Instance.GetKeys(this.Handle, out intPtr);
                var intArr = new int[numOfItems];

                IntPtr cur = intPtr;
                for (int i = 0; i < numOfItems; i++)
                {
                    intArr[i] = Marshal.ReadInt32(cur);
                    // A key the DLL refuses to enter is skipped without creating a node, so the
                    // managed children can be fewer than numOfItems.
                    if (LoadDirectSubTaskOfTheCurrentTask(intArr[i], false))
                    {
                        var newNode = new DataElementNode<DataElementType>();
                        node.AddChild(newNode);
                        GetDataTree(newNode, withChildren, freeFromTaskInfoPtr, dalegate);

                        var extraData = dalegate == null ? IntPtr.Zero : dalegate(newNode.Data);
                        UnLoadDirectSubTaskOfTheCurrentTask(isRoot: false, freeHybridStudioTemporaryLoaded: freeFromTaskInfoPtr, extraData: extraData);
                    }
                    // The pointer advances even for skipped keys, so later keys stay aligned.
                    cur += sizeof(int);
                }
                // The block is freed only after the loop, since the loop reads from it.
                Marshal.FreeCoTaskMem(intPtr);
            }
        }

        /// <summary>
        /// index is a key returned by GetKeys, or 0 for the root.
        /// </summary>
        public bool LoadDirectSubTaskOfTheCurrentTask(int index, bool isRoot)
        {
            return StudioDllWrapper.Instance.InsertNode(this.Handle, index, isRoot);
        }

        public bool UnLoadDirectSubTaskOfTheCurrentTask(bool isRoot, bool freeHybridStudioTemporaryLoaded, IntPtr extraData)
        {
            return StudioDllWrapper.Instance.LeaveNode(this.Handle, isRoot, freeHybridStudioTemporaryLoaded, extraData);
        }

        /// <summary>
        /// Reads the data of the node the DLL is positioned on and replaces node.Data with a new
        /// element. A failed read is only logged, and the factory is still called with whatever
        /// pointer came back.
        /// </summary>
        internal void GetNodeData(DataElementNode<DataElementType> node)
        {
            IntPtr ptr;
            bool res = StudioDllWrapper.Instance.GetNodeData(this.Handle, out ptr);
            log.LogBooleanResult(res, "GetDataLine of a {0} element.", typeof(DataElementType));
            var data = (DataElementType)dataElementFactory.Create(ptr, this, null);
            node.Data = data;
        }

        #region Tree Enumerator
        /// <summary>
        /// Walks nodes in pre-order with forward child indexes: each node comes before its
        /// children, and children go from first to last.
        /// </summary>
        private class DataElementTreeEnumerator : TreeEnumeratorBase<DataElementNode<DataElementType>>
        {
            public DataElementTreeEnumerator(DataElementNode<DataElementType> rootItem) : base(rootItem)
            {
                ElementIndexerFactory = new ForwardIndexCounterFactory();
                TraversalStrategy = new PreOrderTraversalStrategy();
            }

            protected override int GetChildrenCount(DataElementNode<DataElementType> parent)
            {
                return parent.Children.Count;
            }

            protected override DataElementNode<DataElementType> GetChild(DataElementNode<DataElementType> parent, int childIndex)
            {
                return parent.Children[childIndex];
            }
        }
        #endregion


        /// <summary>
        /// Refreshes node and then each descendant depth-first. Unlike ReloadData, it keeps the
        /// existing child nodes and only replaces their data.
        /// </summary>
        internal void RefreshAllDataFromDll(DataElementNode<DataElementType> node)
        {
            log.InfoFormat("Refresh item tree from DLL");
            RefreshNodeData(node);

            foreach (var item in node.Children)
            {
                RefreshAllDataFromDll(item);
            }

        }

        /// <summary>
        /// Sends the node's current marshalled data and replaces Data with a new element built from
        /// the pointer the DLL returns; the node object itself is kept.
        /// </summary>
        internal void RefreshNodeData(DataElementNode<DataElementType> node)
        {
            IntPtr dataPtr;
            var curDataPtr = node.Data.MarshalData(null);
            log.InfoFormat("Refresh DataElementTree from DLL to node:", node.ToString());
            StudioDllWrapper.Instance.RefreshNodeData(this.Handle, curDataPtr, out dataPtr);
            var data = (DataElementType)dataElementFactory.Create(dataPtr, this, null);
            node.Data = data;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// path[0] is skipped because the search starts at Root; each later entry is looked up
        /// among the current node's children. For path [a, b, c], the result is the child matching
        /// c under Root's child matching b.
        /// </summary>
        public DataElementNode<DataElementType> Find(List<DataElementType> path)
        {
            DataElementNode<DataElementType> node = Root;
            for (int i = 1; i < path.Count; i++)
            {
                node = node.FindInChildren(path[i]);
            }
            return node;
        }

        private int ParentHandle
        {
            get;
            set;
        }

        private int ParentElementIsn
        {
            get;
            set;
        }

        private DllObjectType SecondaryType
        {
            get;
            set;
        }

        /// <summary>
        /// Asks the DLL to create a sub task under parentNode, named from the resource NewTask_s.
        /// Only on success does childNode receive the created data and join the end of parentNode's
        /// children; on failure the managed tree is unchanged.
        /// </summary>
        public bool CreateChildNode(DataElementNode<DataElementType> parentNode, DataElementNode<DataElementType> childNode)
        {
            IntPtr createdDataPtr;
            var marshalledParentData = parentNode.Data.MarshalData(null);
            var marshalledCreatedDataTypeName = MarshalObject.MarshalStringAnsi(Resources.NewTask_s);
            log.InfoFormat("Creating a new sub task in dll from DataElementTree, parent is: {0}, Handle: {1}", parentNode.ToString(), this.Handle.ToString());
            bool success = StudioDllWrapper.Instance.CreateChildNode(this.Handle, marshalledParentData, marshalledCreatedDataTypeName,  out createdDataPtr);
            if (success)
            {
                var createdData = (DataElementType)dataElementFactory.Create(createdDataPtr, this, null);
                childNode.Data = createdData;
                parentNode.AddChild(childNode);
            }
            return success;
        }

        /// <summary>
        /// Inserts a new task between childNode and its parent. On success parentNode takes the
        /// child's place: it becomes Root if the child was Root, otherwise it is inserted into the
        /// old parent and the child is removed. The child is then reattached under parentNode.
        /// </summary>
        public bool CreateParentNode(DataElementNode<DataElementType> childNode, DataElementNode<DataElementType> parentNode)
        {
            // Data must implement ITreeNodeInfo, because its AttachElementHashCode is passed to
            // the DLL.
            var childInfo = childNode.Data as ITreeNodeInfo;
            // Captured before any change, because Root may be replaced below.
            var isRoot = childNode == Root;

            IntPtr createdDataPtr;
            var marshalledchildData = childNode.Data.MarshalData(null);
            var marshalledCreatedDataTypeName = MarshalObject.MarshalStringAnsi(Resources.NewTask_s);
            log.InfoFormat("Creating a new parent task in dll from DataElementTree, child is: {0}, Handle: {1}", childNode.ToString(), this.Handle.ToString());
            var success = StudioDllWrapper.Instance.CreateParentNode(this.Handle, marshalledchildData, childInfo.AttachElementHashCode, marshalledCreatedDataTypeName, out createdDataPtr);
            if (success)
            {
                var createdData = (DataElementType)dataElementFactory.Create(createdDataPtr, this, null);
                parentNode.Data = createdData;
                if (isRoot)
                {
                    Root = parentNode;
                }
                else
                {
                    // Insert the new task at the position of the child task, we need to remove the child (due to the deattach in the DLL)
                    var index = childNode.DisplayIndexInParent - 1;
                    var oldParent = (DataElementNode<DataElementType>)childNode.Parent;
                    // Inserting before removing keeps the slot; for example, display index 3 gives
                    // insert index 2, the new parent lands there, and then the child is removed.
                    oldParent.InsertChild(index, parentNode);
                    oldParent.RemoveChild(childNode);
                }

                // Fix the new relationship with the next line
                childNode.Parent = null;
                parentNode.AddChild(childNode);
            }

            return success;
        }

        /// <summary>
        /// Deletes the child at node's display index in its parent through the DLL. node must have
        /// a parent, so Root cannot be deleted this way. On success the managed node is removed and
        /// a Remove notification carrying node is raised.
        /// </summary>
        public bool DeleteNode(DataElementNode<DataElementType> node)
        {
            var index = node.DisplayIndexInParent;
            var parent = (DataElementNode<DataElementType>)node.Parent;
            IntPtr marshalledParentData = parent.Data.MarshalData(null);
            log.InfoFormat("Deleting sub task in dll from DataElementTree, node is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
            var success = StudioDllWrapper.Instance.DeleteNode(this.Handle, marshalledParentData, index);

            if (success)
            {
                parent.RemoveChild(node);
                OnCollectionChanged( NotifyCollectionChangedAction.Remove, node);
            }
            return success;
        }

        /// <summary>
        /// Copy and cut only pass node to the DLL and leave the managed tree untouched; the managed
        /// tree changes only when PasteNode reloads it.
        /// </summary>
        public bool CopyNode(DataElementNode<DataElementType> node)
        {
            var curDataPtr = node.Data.MarshalData(null);
            log.InfoFormat("Copying a task in dll from DataElementTree, task is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
           return StudioDllWrapper.Instance.CopyNode(this.Handle, curDataPtr);
        }

        public bool CutNode(DataElementNode<DataElementType> node)
        {
            IntPtr curDataPtr = node.Data.MarshalData(null);
            log.InfoFormat("cuting a task in dll from DataElementTree, task is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
            return StudioDllWrapper.Instance.CutNode(this.Handle, curDataPtr);

        }

        /// <summary>
        /// Cut state is held in the DLL per tree Handle; ResetIsInCutState clears it.
        /// </summary>
        public bool IsInCutState()
        {
            log.InfoFormat("get isInCuteState from DataElementTree, Handle: {0}", this.Handle.ToString());
            return StudioDllWrapper.Instance.IsInCutState(this.Handle);
        }

        public void ResetIsInCutState()
        {
            log.InfoFormat("Reset isInCuteState in DataElementTree, Handle: {0}", this.Handle.ToString());
            StudioDllWrapper.Instance.ResetIsInCutState(this.Handle);

        }

        /// <summary>
        /// Cut state is read before pasting, so the reload scope reflects whether a cut was being
        /// pasted. The paste result is not checked: the created element is built from the returned
        /// pointer, and the affected part of the tree is reloaded either way.
        /// </summary>
        public DataElementType PasteNode(DataElementNode<DataElementType> node, TreePasteType pasteType)
        {
            bool isInCuteState = IsInCutState();
            IntPtr dataPtr = node.Data.MarshalData(null);
            log.InfoFormat("Pasting a task in dll from DataElementTree, task to be paste into is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
            IntPtr createdDataPtr;
            StudioDllWrapper.Instance.PasteNode(this.Handle, (int)pasteType,  dataPtr, out createdDataPtr);
            var createdData = (DataElementType)dataElementFactory.Create(createdDataPtr, this, null);
            ReloadData(node,pasteType, isInCuteState);
            return createdData;
        }

        /// <summary>
        /// Chooses how much to reload after a paste. After a cut the whole tree reloads from Root.
        /// Otherwise PasteAsChild reloads node, PasteAsSibling reloads node's parent, and Overwrite
        /// reloads the parent unless node is Root. Any other paste type reloads nothing.
        /// </summary>
        public void ReloadData(DataElementNode<DataElementType> node, TreePasteType pasteType, bool isInCuteState)
        {
            DataElementNode<DataElementType> nodeToReload = null;
            switch (pasteType)
            {
                case TreePasteType.PasteAsChild:
                    if (isInCuteState)
                    {
                        this.ReloadData(this.Root, isRoot: true);
                        return;
                    }
                    ReloadData(node, node.IsRootOf(this));
                    break;

                case TreePasteType.PasteAsSibling:
                    if (isInCuteState)
                    {
                        this.ReloadData(this.Root, isRoot: true);
                        return;
                    }
                    nodeToReload = (DataElementNode<DataElementType>)node.Parent;
                    ReloadData(nodeToReload, nodeToReload.IsRootOf(this));
                    break;

                case TreePasteType.Overwrite:
                    if (isInCuteState)
                    {
                        this.ReloadData(this.Root, isRoot: true);
                        return;
                    }
                    nodeToReload = node;
                    // Root has no parent, so an overwritten root reloads itself.
                    if (!node.IsRootOf(this))
                    {
                        nodeToReload = (DataElementNode<DataElementType>)node.Parent;
                    }
                    ReloadData(nodeToReload, nodeToReload.IsRootOf(this));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each of the three Is*Allowed checks lets ResultProcessor handle the DLL's message, which
        /// may show an error, before returning the DLL's answer.
        /// </summary>
        public bool IsCopyAllowed(DataElementNode<DataElementType> node)
        {
            IntPtr messageInfo;
            IntPtr curDataPtr = node.Data.MarshalData(null);
            log.InfoFormat("Check if copy is allowed in dll from DataElementTree, task is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
            var res = StudioDllWrapper.Instance.IsCopyAllowed(this.Handle, curDataPtr, out messageInfo);
            ResultProcessor.ProcessResultMessageAndShowError(messageInfo);
            return res;
        }

        public bool IsCutAllowed(DataElementNode<DataElementType> node)
        {
            IntPtr messageInfo;
            IntPtr curDataPtr = node.Data.MarshalData(null);
            log.InfoFormat("Check if cut is allowed in dll from DataElementTree, task is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
            var res = StudioDllWrapper.Instance.IsCutAllowed(this.Handle, curDataPtr, out messageInfo);
            ResultProcessor.ProcessResultMessageAndShowError(messageInfo);
            return res;
        }

        public bool IsPasteAllowed(DataElementNode<DataElementType> node, TreePasteType pasteType)
        {
            IntPtr messageInfo;
            IntPtr curDataPtr = node.Data.MarshalData(null);
            log.InfoFormat("Check if paste is allowed in dll from DataElementTree, task is: {0}, Handle: {1}", node.ToString(), this.Handle.ToString());
            var res = StudioDllWrapper.Instance.IsPasteAllowed(this.Handle, curDataPtr, (int)pasteType, out messageInfo);
            ResultProcessor.ProcessResultMessageAndShowError(messageInfo);
            return res;
        }

        /// <summary>
        /// Handlers are skipped when none are attached.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedAction action, params object[] items)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(action, items));
            }
        }
    }

}
