/*
 * Contract that decides, as a bool, whether to select a given ComponentHeader.
 */
namespace TorriMex.Studio.Repositories.CRR
{
    public interface IComponentSelector
    {
        bool SelectComponent(ComponentHeader componentHeader);
    }
}
