/*
 * Extends the node action arguments with two flags, set once when the object is built: whether to
 * activate the node's document and whether to force a move.
 */
namespace TorriMex.Common.VisualStudio.Tree {
    public class TreeNodePickedEventArgs : TreeNodeActionEventArgs {

        public bool ShouldActivateNodeDocument { get; private set; }
        public bool ForceMove { get; private set; }

        public TreeNodePickedEventArgs(ITreeNodeData nodeData, bool shouldActivateNodeDocument, bool forceMove) : base(nodeData) {
            InitData(shouldActivateNodeDocument, forceMove);


        }
        /// <summary>
        /// This is the only place the flags are written, because their setters are private.
        /// </summary>
        private void InitData(bool shouldActivateNodeDocument, bool forceMove) {
            ShouldActivateNodeDocument = shouldActivateNodeDocument;
            ForceMove = forceMove;
        }
    }
}
