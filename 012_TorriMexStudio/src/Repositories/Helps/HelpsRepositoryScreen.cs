/*
 * Presents the help repository screen, with an unfiltered view model built by
 * RepositoryViewModelFactory over the component's help repository as its data context.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Repositories.Helps
{
	public class HelpsRepositoryScreen : RepositoryPresenter
	{
        public HelpsRepositoryScreen(ComponentBase componentBase)
            : base()
        {
            this.DataContext = new RepositoryViewModelFactory(componentBase.HelpsRepository).CreateViewModel();
        }
    }
}
