/*
 * Property-change arguments that carry the int schema ID of the database resource alongside the
 * property name.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Torrimex.iBolt.Common.Utilities
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class DatabaseRefreshPropertyChangedEventArgs :  PropertyChangedEventArgs
    {
        public int SchemaID { get; set; }

        public DatabaseRefreshPropertyChangedEventArgs(string propertyName ,int schemaID):base(propertyName)
        {
            SchemaID = schemaID;
        }
    }
}
