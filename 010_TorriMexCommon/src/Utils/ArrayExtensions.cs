using System;
using System.Linq;
using System.Text;

namespace TorriMex.Common.Utils
{
    /// <summary> Defines some rich extension mehtods on arrays.</summary>
    public static class ArrayExtensions
    {
        /// <summary> Gets the default Delimiter for ToStringEx method.</summary>
        public static readonly string DefaultDelimiter = ",";

        /// <summary> Converts an array to a string by concatenate all elements to the same string.</summary>
        /// <typeparam name="T"> Generic Type parameter</typeparam>
        /// 
        /// <param name="array"> The source array.</param>
        /// 
        /// <returns> The concatenated string.</returns>
        public static string ToStringEx<T>(this T[] array)
        {
            return ToStringEx(array, DefaultDelimiter);
        }

        /// <summary> Convert an array to string.</summary>
        /// <typeparam name="T"> Generic Type parameter</typeparam>
        /// 
        /// <param name="array">    The source array.</param>
        /// <param name="delimiter"> The delimiter to be used between every two element.</param>
        /// <returns> The concatenated string.</returns>
        public static string ToStringEx<T>(this T[] array, string delimiter)
        {
            // The default converter calls ToString on each element, so a null element throws
            // NullReferenceException.
            return ToStringEx(array, delimiter, delimiter, v => v.ToString());
        }

        public static string ToStringEx<T>(this System.Collections.Generic.IEnumerable<T> @this, string delimiter, string lastDelimiter, Func<T, string> convertToString)
        {
            // ToArray throws on a null sequence, so a null sequence never reaches the empty-string
            // check.
            return ToStringEx(@this.ToArray(), delimiter, lastDelimiter, convertToString);
        }

        /// <summary> Converts an array to string using the given string converter.</summary>
        /// <typeparam name="T"> Generic Type parameter.</typeparam>
        /// 
        /// <param name="array">         Source array.</param>
        /// <param name="delimiter">     The delimiter.</param>
        /// <param name="lastDelimiter"> The last delimiter.</param>
        /// <param name="convertToString">           Convert a T value to a string value.</param>
        /// 
        /// <returns> The array as a string.</returns>
        public static string ToStringEx<T>(this T[] array, string delimiter, string lastDelimiter, Func<T, string> convertToString)
        {
            // A null or empty array returns an empty string, and the converter is never called.
            if (array == null || array.Length == 0)
            {
                return String.Empty;
            }
            if (array.Length == 1)
            {
                // A single element gets no delimiter at all.
                return convertToString(array[0]);
            }
            var result = new StringBuilder(convertToString(array[0]));
            for (int i = 1; i < array.Length - 1; i++)
            {
                result.AppendFormat("{0}{1}", delimiter, convertToString(array[i]));
            }
            // The last delimiter appears only before the final element. For example, ["a","b","c"]
            // with ", " and " and " gives "a, b and c". Two elements skip the loop and give "a and
            // b".
            result.AppendFormat("{0}{1}", lastDelimiter, convertToString(array[array.Length - 1]));

            return result.ToString();
        }

        /// <summary> Searches for the specified item and returns the index of the first occurrence
        ///  within the entire  array.</summary>
        /// 
        /// <param name="array">           The source array.</param>
        /// <param name="item"> The item to search in array.</param>
        /// 
        /// <returns> The index of specified item.</returns>
        public static int IndexOf(this Array array, object item)
        {
            if (array == null) throw new ArgumentNullException("array");
            // A null item is rejected because Equals is called on it.
            if (item == null) throw new ArgumentNullException("item");

            int count = array.Length;
            var comparer = item;
            for (int i = 0; i < count; i++)
            {
                // Equality is decided by the item's own Equals, with the element as the argument.
                // GetValue(int) accepts only one-dimensional arrays.
                if (comparer.Equals(array.GetValue(i)))
                    return i;
            }
            // -1 means the item is not present.
            return -1;
        }

        /// <summary> Query if 'array' is null or empty.</summary>
        /// 
        /// <param name="array"> The source array.</param>
        /// 
        /// <returns> True if array null or empty, false if not.</returns>
        public static bool IsArrayNullOrEmpty(this Array array)
        {
            return (array == null) || (array.Length == 0);
        }
    }
}
