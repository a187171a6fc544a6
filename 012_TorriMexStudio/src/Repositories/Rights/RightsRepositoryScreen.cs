/*
 * Presents the rights repository screen, with an unfiltered view model built by
 * RepositoryViewModelFactory over the component's rights repository as its data context.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;


namespace TorriMex.Studio.Repositories.Rights
{
	public class RightsRepositoryScreen : RepositoryPresenter
    {
        public RightsRepositoryScreen(ComponentBase componentBase)
            : base()
        {
            this.DataContext = new RepositoryViewModelFactory(componentBase.RightsRepository).CreateViewModel();
        }
    }
}
