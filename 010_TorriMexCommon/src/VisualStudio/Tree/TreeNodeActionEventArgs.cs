/*
 * Event arguments that carry the tree node data an action applies to, fixed by the constructor.
 */
namespace TorriMex.Common.VisualStudio.Tree {
    using System;

    public class TreeNodeActionEventArgs : EventArgs {
        public ITreeNodeData NodeData { get; private set; }

        public TreeNodeActionEventArgs(ITreeNodeData nodeData) {
            NodeData = nodeData;
        }
    }
}
