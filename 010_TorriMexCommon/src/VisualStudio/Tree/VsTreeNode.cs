/*
 * Pairs an ITreeNodeData item with its owning VsHierarchy and a fixed numeric id. Parent, children
 * and expansion state are read and written straight through to the item, so the node holds no copy
 * of them, and its internal constructor limits creation to this assembly.
 */
using System.Collections.Generic;

namespace TorriMex.Common.VisualStudio.Tree
{
    public class VsTreeNode
    {
        private readonly VsHierarchy hierarchy;
        private readonly uint id;
        private ITreeNodeData item;

        internal VsTreeNode(ITreeNodeData item, VsHierarchy hierarchy, uint id)
        {
            this.item = item;
            this.hierarchy = hierarchy;
            this.id = id;
        }

        public uint Id
        {
            get { return id; }
        }

        public ITreeNodeData ParentItem
        {
            get { return item.Parent; }
        }

        public IEnumerable<ITreeNodeData> ChildrenItems
        {
            get { return item.Children; }
        }

        public ITreeNodeData Item
        {
            get { return item; }
        }

        public bool IsExpanded
        {
            get { return item.IsExpanded; }
            set { item.IsExpanded = value; }
        }
    }
}
