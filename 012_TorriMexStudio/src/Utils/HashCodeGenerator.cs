/*
 * Computes hash codes from the values of public instance properties marked with
 * PropertyUsedInHashCodeAttribute, recursing into each property value, and caches the selected
 * properties per type in a shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace TorriMex.Studio.Utils
{
    public static class HashCodeGenerator
    {
        public const int PRIME_NUMBER = 37;
        public const int SEED = 23;
        /// <summary>
        /// Cache of the hashed properties for each type, filled on first use of a type and never
        /// cleared.
        /// </summary>
        private static Dictionary<Type, List<PropertyInfo>> typesMap;

        static HashCodeGenerator()
        {
            typesMap = new Dictionary<Type, List<PropertyInfo>>();
        }


        /// <summary>
        /// works similar to Object.GetHashCode
        /// with the exceptions:
        /// 1-for a value type object it calculate the combination of each property.
        /// 2-don't use WPF Dependency object properties.
        /// </summary>
        /// <param name="obj">The target object</param>
        /// <returns>calculated HashCode</returns>
        public static int GetHashCode(object obj)
        {
            int result;

            List<PropertyInfo> properties;
            Type objType = obj.GetType();
            if (typesMap.ContainsKey(objType))
            {
                properties = typesMap[objType];
            }
            else
            {
                // Properties declared on DependencyObject or DispatcherObject are dropped before
                // the attribute test, and the attribute is looked up without inheritance.
                properties = new List<PropertyInfo>(
                    from p in objType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                                .Where(p => p.DeclaringType != typeof(DependencyObject)
                                            && p.DeclaringType != typeof(DispatcherObject)) 
                    where IsPropertyUsedInHashCode(p)
                    select p);
                // Sorting by name gives the properties a fixed order, which matters because the
                // combine step below depends on order.
                properties.Sort(delegate(PropertyInfo l, PropertyInfo r) {return string.Compare(l.Name, r.Name);});
                typesMap.Add(objType, properties);
            }

            if (properties.Count() == 0)
            {
                // A type with no marked properties falls back to its own GetHashCode.
                result = obj.GetHashCode();
            }
            else
            {
                result = SEED;
                foreach (var property in properties)
                {
                    object value = property.GetValue(obj, null);
                    // Each value is hashed by this same method and folded in, and null adds 0.
                    // Example: with values hashing to 5 and 7, 23 becomes 37*23+5 = 856, then
                    // 37*856+7 = 31679.
                    result = PRIME_NUMBER * result + ((value != null) ? GetHashCode(value) : 0);
                }
            }

            return result;
        }


        private static bool IsPropertyUsedInHashCode(PropertyInfo propertyInfo)
        {
            PropertyUsedInHashCodeAttribute[] attributes = (PropertyUsedInHashCodeAttribute[])propertyInfo.GetCustomAttributes(typeof(PropertyUsedInHashCodeAttribute), false);

            if (attributes != null && attributes.Length > 0)
            {
                return true;
            }

            return false;
        }
    }
}
