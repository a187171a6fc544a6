namespace ObneLio.HybridStudio.Program
{
	using TorriMex.Common.Utils;
	using TorriMex.Common.ViewModel;
	using TorriMex.Studio;
	using TorriMex.Studio.Bridge;

	/// <summary>
	/// Holds no state, so Reset has nothing to clear.
	/// </summary>
	class DisplayFormsIndexingStrategy : IIndexingStrategy
	{
		/// <summary>
		/// A form keeps the number the engine gives it: its 1-based place among its task's display
		/// forms. Rows that hold no form get 0.
		/// </summary>
		public int GetNextIndex(HierarchyItemView item)
		{
			var form = item.Data as TorriMex.Studio.Program.Forms.FormData;
			return form != null ? form.Task.DisplayForms.DataElementCollection.Isn2DisplayIdx(form.Isn) : 0;
		}

		public void Reset()
		{}
	}
}
