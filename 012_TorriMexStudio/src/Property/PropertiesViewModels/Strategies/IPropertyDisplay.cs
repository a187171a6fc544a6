/*
 * Strategy supplying a System.ComponentModel TypeConverter for a property.
 */
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyDisplay
    {
        TypeConverter GetConverter();
    }
}
