using System.Collections.Generic;

namespace Torrimex.iBolt.Common.Interfaces
{
    /// <summary>
    /// A component's settings: packed to a Base64 blob or an XmlDocument, and searched for the
    /// expressions that hold references (ComponentSettingsBase implements it).
    /// </summary>
    public interface IComponentSettings
    {
        IEnumerable<iBExpressionExt> GetDependencyExpressions();
        object ToBlob();
        object ToDocument();
    }
}
