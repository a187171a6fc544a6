/*
 * Internal contract, usable only inside its assembly, exposing a read-only PublicName string.
 */
using System.Xml.Serialization;
using TorriMex.Studio.Repositories.CRR;

namespace TorriMex.Studio.Repositories
{
    internal interface IPublicNameProperty
    {
        string PublicName { get; }
    }
}
