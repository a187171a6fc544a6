/*
 * Reads a value along a dotted property path by reflection, one segment per recursive call.
 */
using System;
using System.Reflection;

namespace TorriMex.Common.Utils
{
    public static class PropertyUtils
    {
        public static object GetPropertyValue(object item, string propertyPath)
        {
            return GetPropertyValue(item, propertyPath.Split('.'));
        }

        private static object GetPropertyValue(object item, string[] propertyPath, int propertyIndex = 0)
        {
            PropertyInfo property = item.GetType().GetProperty(propertyPath[propertyIndex]);
            // A missing segment throws with its zero-based index, so the misspelled second segment
            // of Name.Frist reports #1.
            if (property == null)
            {
                throw new NullReferenceException(string.Format("The property #{0} is null.", propertyIndex));
            }

            object propertyValue = property.GetValue(item, new object[] { });
            // A null value ends the walk early, so Name.First returns null when Name is null.
            if (++propertyIndex == propertyPath.Length || propertyValue == null)
            {
                return propertyValue;
            }

            return GetPropertyValue(propertyValue, propertyPath, propertyIndex);
        }
    }
}
