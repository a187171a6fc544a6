/*
 * Collects the values of an object's public instance properties whose declared type is exactly T,
 * reading them lazily as the sequence is enumerated.
 */
#region Imports

using System.Collections.Generic;
using System.Reflection;

using Torrimex.iBolt.Common.Logger;
using Newtonsoft.Json;

#endregion

namespace Torrimex.iBolt.Common.Utilities
{
    #region ReflectionUtils

    public static class ReflectionUtils
    {
        #region Public Methods

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="configurationObject">The configuration object.</param>
        /// <returns></returns>
        public static IEnumerable<T> GetProperties<T>(object configurationObject)
        {
            // A null object yields an empty sequence rather than throwing.
            if (configurationObject != null)
            {
                PropertyInfo[] props = configurationObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo property in props)
                {
                    // Exact type match: a property declared as a subtype or base type of T is
                    // skipped.
                    if (property.PropertyType == typeof(T))
                    {
                        // Values come from the getter at enumeration time, so changes made before
                        // enumeration show up.
                        yield return (T)property.GetValue(configurationObject, null);
                    }
                }
            }
        }

        #endregion
    }

    #endregion
}
