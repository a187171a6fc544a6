using TorriMex.Common.VisualStudio.Tree;

namespace TorriMex.Studio.NodeTypes.Task.PasteStrategies
{
	// The PasteStrategy handel the paste behavior (global behavior in the paste function but some of it is done differently for the paste types)
	// PasteAfterCut handel the global behavior of paste after cut (because all it's children changes the same way)
    public class PasteAsSiblingAfterCutStrategy : PasteAfterCutStrategyBase
	{
		/// <summary>
		/// Adds nothing of its own. A sibling paste after a cut uses the base's full rebuild from
		/// the root.
		/// </summary>
		public PasteAsSiblingAfterCutStrategy(TaskTreeHierarchy taskTreeHierarchy) : base(taskTreeHierarchy){}
	} 
}
