/*
 * Enums for the tree mapper: item kinds, answers to checks, which tree a schema belongs to, and
 * simple or complex connections.
 */
namespace TorriMex.Common.Controls.MgTreeMapper.Models
{
    public enum MapperItemType
    {
        Schema,
        FieldCompoundSingle,
        FieldCompoundMultiple,
        FieldSimple,
        FieldAttribute
    }
    public enum MgMapperActionResultType
    {
        Yes,
        No,
        FurtherActionRquired
    }
    public enum MgMapperTreeLocation
    {
        Source,
        Destination
    }
    public enum MgMapperConnectionType
    {
        Simple,
        Complex
    }
}
