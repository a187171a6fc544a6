using System;

namespace TorriMex.Common.Controls.DataGrid.Extensibility
{
    /// <summary>
    /// Represents an interface that provides the ability to describe value convertion from and to string
    /// </summary>
    /// <remarks>
    //  value convertion described :
    //  (T -> string) always supported.
    //  (string -> T) Could be supported, if all members fullfil :
    //                  1. value could be parsed according to its format from strtring -> T
    //                  2. value == Descriptor.Convert(transformer,Descriptor.ConvertBack(transformer,Descriptor.Represent(transformer,value))
    //                      this mean that value has a repsentation that is its Unique Key
    //  (T -> string -> T)  Always Supported.
    ///</remarks>
    public interface IValueConvertionDescriptor
    {
        /// <summary>
        /// Converts given value object to it representation. The value may contain null as a reference value. 
        /// In this case it should return predefined string which represent the null value.
        /// </summary>
        string Convert(object transformer, object value);

        /// <summary>
        /// Parses given string according to its format. Implementation may choose to support null representation
        /// conversion by using one of the following:
        /// 1. The predefined message to represent null value.
        /// 2. Generate exception according to failure content of the given string.
        /// </summary>
        object ConvertBack(object transformer, string value);

        /// <summary>
        /// Represents given value object in a user friendly form. The value may contain null as a reference value. 
        /// In this case it should return predefined string which represent the null value.
        /// </summary>
        string Describe(object transformer, object value);
    }
}
