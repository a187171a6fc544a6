/*
 * Contract exposing a settable, parameterless callback that returns the property grid's filter
 * string.
 */
using TorriMex.Common;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public delegate string GetPropertyGridFilter();

    public interface IPropertiesFilter
    {
        GetPropertyGridFilter GetPropertyGridFilterString{ get; set; }
    }
}
