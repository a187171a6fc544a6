/*
 * Repository tab that shows one ComponentExposedItemsManager by making a view model from it and
 * using that as its DataContext.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using System.Windows.Controls;

namespace TorriMex.Studio.Repositories.CRR
{
	class ComponentExposedItemsPresenter :
		RepositoryPresenter
	{
		public ComponentExposedItemsPresenter(ComponentExposedItemsManager componentItemManager)
		{
			DataContext = new RepositoryViewModelFactory(componentItemManager).CreateViewModel();
		}
	}
}
