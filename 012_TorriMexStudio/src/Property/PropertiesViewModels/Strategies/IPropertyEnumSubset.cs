/*
 * Strategy returning a non-generic IList that holds a subset of enum values.
 */
using System.Collections;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyEnumSubset
    {
        IList GetEnumSubset();
    }
}
