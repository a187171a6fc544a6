/*
 * Names the value and expression properties a setting binds to, plus an optional converter.
 */
using System.Windows.Data;

namespace TorriMex.Studio.Property
{
    public class PropertyDescription
    {
        public string ValuePropertyName { get; set; }
        public string ExpressionPropertyName { get; set; }
        public IValueConverter ValueConverter { get; set; }
    }
}
