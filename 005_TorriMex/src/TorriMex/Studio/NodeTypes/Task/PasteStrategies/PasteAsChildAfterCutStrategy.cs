/*
 * Paste-as-child after a cut, using PasteAfterCutStrategyBase behavior unchanged.
 */
namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
    public class PasteAsChildAfterCutStrategy : PasteAfterCutStrategyBase
	{
		public PasteAsChildAfterCutStrategy(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy){}
	}
}
