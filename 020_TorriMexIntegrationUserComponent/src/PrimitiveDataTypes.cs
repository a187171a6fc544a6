using System;
using System.Linq;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{   
    /// <summary>
    /// Hold the user component primitive types. String and Boolean are the other names of Alpha
    /// and Logical.
    /// </summary>
    public enum DataType { Alpha = (int)'A', Numeric = (int)'N', Logical = (int)'L', Blob = (int)'B', Date = (int)'D', Time = (int)'T', String = Alpha, Boolean = Logical };

    /// <summary>
    /// IDentified the description as a LOB.
    /// This is used only for configuration start, from that basically the data type is DataType.Alpha.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class PrimitiveDataTypes : System.Attribute
    {
        /// <summary>
        /// IDentified the property as a LOB.
        /// This is used only for configuration start, from that basically the data type is DataType.Alpha.
        /// </summary>
        /// <param name="dataType"></param>
        public PrimitiveDataTypes(DataType dataType)
        {
            // Stored as given; no check ties it to the six DataType members, so a cast integer
            // outside them is kept unchanged.
            this.DataType = dataType;
        }

        /// <summary>
        /// Gets the DataType of the LOB.
        /// </summary>
        public DataType DataType { get; private set; }
    }
}
