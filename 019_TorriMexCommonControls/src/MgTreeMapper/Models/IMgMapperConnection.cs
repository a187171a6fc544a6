/*
 * A link of simple or complex type from a source item to a destination item.
 */
namespace TorriMex.Common.Controls.MgTreeMapper.Models
{
    public interface IMgMapperConnection
    {
        MgMapperConnectionType Type { get; }
        IMgMapperItem Source { get; }
        IMgMapperItem Destination { get; }
    }
}
