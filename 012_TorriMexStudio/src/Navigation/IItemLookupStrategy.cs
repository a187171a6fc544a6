namespace TorriMex.Studio.Navigation
{
    using System.Windows;
    using TorriMex.Studio.Forms;

    public interface IItemLookupStrategy
	{
		/// <summary>
		/// Selects the interface element (form or a table line) that the given item refers to.
		/// </summary>
        bool SelectItem(ItemsPresenter presenter, ref object selectedItem);
	}
}   
