/*
 * The answer to a mapper check: yes, no or further action required, with a description, error and
 * severity.
 */
namespace TorriMex.Common.Controls.MgTreeMapper.Models
{
    public interface IMgMapperActionResult
    {
        MgMapperActionResultType Result { get; }
        string Description { get; }
        int Error { get; }
        int Severity { get; }
    }
}
