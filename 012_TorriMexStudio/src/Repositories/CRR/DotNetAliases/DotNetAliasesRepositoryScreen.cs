/*
 * Shows the .NET aliases repository in the standard repository presenter, passing the repository
 * and null to the base constructor.
 */
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Repositories.CRR.DotNetAliases
{
    public class DotNetAliasesRepositoryScreen : RepositoryPresenter
    {
        public DotNetAliasesRepositoryScreen(DotNetAliasesRepository DotNetAliasesRepository) : base(DotNetAliasesRepository, null)
        {
        }
    }
}
