/*
 * Supplies a TypeConverter for a given validation identifier.
 */
using System.ComponentModel;

namespace TorriMex.Studio.Validation
{
    public interface ITypeConverterProvider
    {
        TypeConverter GetConverter(IValidationId validationId);
    }
}
