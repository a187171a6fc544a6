/*
 * Paste-as-child with no pending cut, using PasteStrategyBase behavior unchanged.
 */
namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    public class PasteAsChildStrategy : PasteStrategyBase
    {
        public PasteAsChildStrategy(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy){ }
    }
}
