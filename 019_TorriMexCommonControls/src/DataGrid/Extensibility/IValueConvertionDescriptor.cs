/*
 * Converts a value to and from a string and describes it, each call given a transformer object.
 */
namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    public interface IValueConvertionDescriptor
    {
        string Convert(object transformer, object value);
        object ConvertBack(object transformer, string value);
        string Describe(object transformer, object value);
    }
}
