/*
 * Stores .NET alias rows under DllObjectType.DNAlias, which is passed to the base constructor. Its
 * folder type is None.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Repositories.CRR.DotNetAliases
{
    public class DotNetAliasesRepository : Repository<DotNetAlias>
    {
        public DotNetAliasesRepository(ComponentBase componentBase) : base(DllObjectType.DNAlias, componentBase)
        { }

        internal override DllObjectType FolderType
        {
            get { return DllObjectType.None; }
        }
	}
}
