#region Imports
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
#endregion

namespace Torrimex.iBolt.Common.Utilities
{
    /// <summary>
    /// Comparer that maintains the order of equal items.
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    public class ResultStableComparer<TResult> : IComparer
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultStableComparer&lt;TResult&gt;"/> class.
        /// </summary>
        /// <param name="sortMemPath">The sort mem path.</param>
        /// <param name="propDirection"></param>
        /// <param name="indexDict">The index dict.</param>
        public ResultStableComparer(string sortMemPath, ListSortDirection? propDirection, Dictionary<TResult, int> indexDict)
        {
            propertyName = sortMemPath;
            // Index dictionary (Stabilizer)
            indexDictionary = indexDict;
            // Set the direction.
            propertyDirection = !propDirection.HasValue ? ListSortDirection.Ascending : propDirection;
            // The property type is looked up once here. It is null when the property does not
            // exist, and then every pair falls through to the index tie-break.
            propertyType = GetPropertType(propertyName);
        }

        public ResultStableComparer(string sortMemPath, ListSortDirection? propDirection, Dictionary<TResult, int> indexDict, IComparer<string> comparer): this(sortMemPath, propDirection, indexDict) 
        {
            stringComparer = comparer;
        }

        private string propertyName;
        private Type propertyType;
        private ListSortDirection? propertyDirection;
        private Dictionary<TResult, int> indexDictionary;
        private IComparer<string> stringComparer; 

        /// <summary>
        /// Validates the input property name
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static bool Validate(string propertyName)
        {
            System.Reflection.PropertyInfo prop = typeof(TResult).GetProperty(propertyName);
            if (prop == null)
            {
                return false;
            }
            // Compare below reads only int, string, bool and enum values.
            return prop.PropertyType == typeof(string) || prop.PropertyType == typeof(int) || prop.PropertyType == typeof(bool) || prop.PropertyType.IsEnum;
        }

        public int Compare(object tX, object tY)
        {
            // Foreign objects and the same reference compare as equal.
            if (!(tX is TResult) || !(tY is TResult) || tX == tY)
            {
                return 0;
            }
            // The compare values (value can be int, string, bool or an enum).
            object valueX = null;
            object valueY = null;

            // Get the property value as the property type itself (Because value can be int, string, bool or an enum).
            if (propertyType == typeof(int))
            {
                valueX = GetPropertyAsInteger((TResult)tX);
                valueY = GetPropertyAsInteger((TResult)tY);
            }
            else if (propertyType == typeof(string))
            {
                valueX = GetPropertyAsString((TResult)tX);
                valueY = GetPropertyAsString((TResult)tY);
            }
            else if (propertyType == typeof(bool))
            {
                valueX = GetPropertyAsBool((TResult)tX);
                valueY = GetPropertyAsBool((TResult)tY);
            }
            else if (propertyType != null && propertyType.IsEnum)
            {
                valueX = typeof(TResult).GetProperty(propertyName).GetValue(tX, null);
                valueY = typeof(TResult).GetProperty(propertyName).GetValue(tY, null);
            }

            var tempX = valueX;
            var tempY = valueY;
            
            // Descending swaps only the values. The index tie-break is not swapped, so equal items
            // keep their original order in both directions.
            if (propertyDirection.HasValue && propertyDirection == ListSortDirection.Descending)
            {
                tempX = valueY;
                tempY = valueX;
            }

            int compareResult = 0;
            if (propertyType == typeof(int))
            {
                // With ascending ints, smaller values come first.
                compareResult = (int)tempX - (int)tempY;
            }
            else if (propertyType == typeof(string))
            {
                compareResult = CompareStrings((string)tempX, (string)tempY);
            }
            else if (propertyType == typeof(bool))
            {
                compareResult = CompareBools((bool)tempX, (bool)tempY);
            }
            else if (propertyType != null && propertyType.IsEnum)
            {
                compareResult = ((IComparable)tempX).CompareTo(tempY);
            }

            // If equal use the index.
            if (compareResult == 0)
            {
                // Equal keys fall back to their recorded positions, which keeps the sort stable.
                compareResult = CompareIndexes((TResult)tX, (TResult)tY);
            }
            return compareResult;
        }

        /// <summary>
        /// Gets the property value as string.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private string GetPropertyAsString(TResult t)
        {
            var val = typeof(TResult).GetProperty(propertyName).GetValue(t, null);
            // A null value sorts as the empty string.
            return val == null ? string.Empty : val.ToString();
        }

        /// <summary>
        /// Gets the property value as int.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private int GetPropertyAsInteger(TResult t)
        {
            var val = typeof(TResult).GetProperty(propertyName).GetValue(t, null);
            // A non-int value sorts as int.MinValue.
            return val is int ? (int)val : int.MinValue;
        }

        /// <summary>
        /// Gets the property value as bool.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private bool GetPropertyAsBool(TResult t)
        {
            var val = typeof(TResult).GetProperty(propertyName).GetValue(t, null);
            // A non-bool value sorts as false.
            return val is bool ? (bool)val : false;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        private Type GetPropertType(string propertyName)
        {
            var prop = typeof(TResult).GetProperty(propertyName); // Use reflection once for performance.
            return prop == null ? null : prop.PropertyType;
        }
        
        /// <summary>
        /// Comapre equal property value by index dictionary (stabilize).
        /// </summary>
        /// <param name="tX"></param>
        /// <param name="tY"></param>
        /// <returns></returns>
        private int CompareIndexes(TResult tX, TResult tY)
        {
            int indexX = -1;
            int indexY = -1;
            if (indexDictionary == null)
            {
                return 0;
            }
            indexDictionary.TryGetValue(tX, out indexX);
            indexDictionary.TryGetValue(tY, out indexY);
            if (indexX < 0 || indexY < 0)
            {
                return 0;
            }
            return indexX - indexY;
        }
        
        /// <summary>
        /// Comapre the input strings.
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        private int CompareStrings(string s1, string s2)
        {
            if (stringComparer == null)
            {
                // Ordinal comparison is used unless a string comparer was given.
                return String.Compare(s1, s2, StringComparison.Ordinal);
            }
            
            return stringComparer.Compare(s1, s2);
        }

        /// <summary>
        /// Compares the bools.
        /// </summary>
        /// <param name="b1">if set to <c>true</c> [b1].</param>
        /// <param name="b2">if set to <c>true</c> [b2].</param>
        /// <returns></returns>
        private int CompareBools(bool b1, bool b2)
        {
            int iB1 = b1 ? 1 : 0;
            int iB2 = b2 ? 1 : 0;

            // Ascending puts false before true.
            return iB1 - iB2;
        }
    }
}
