using TorriMex.Common.VisualStudio.Tree;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    /// <summary>
    /// The steps around pasting a task into the task tree: InitData may move the target node,
    /// then BeforePaste and AfterPaste run around the paste itself.
    /// </summary>
    public interface IPasteStrategy
    {
        void InitData(ref VsTreeNode node);

        void BeforePaste(VsTreeNode node);

        void AfterPaste(VsTreeNode node);
    }
}
