using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;

namespace TorriMex.Common.Utils
{
    public static class ReflectionUtils
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static object GetValueFromPropertyPath(this object boundObject, PropertyInfo[] boundPropertyInfoPath)
        {
            foreach (PropertyInfo boundPropertyInfo in boundPropertyInfoPath)
            {
                boundObject = boundPropertyInfo.GetValue(boundObject, null);
            }
            return boundObject;
        }

        /// <summary>
        /// Returns the PropertyInfo for a nominated property on a nominated object
        /// </summary>
        public static PropertyInfo GetPropInfo(object obj, string propName)
        {
            return obj.GetType().GetProperty(propName);
        }

        /// <summary>
        /// Breaks execution when the location of the source of property is found. Does not iterate the whole
        /// array as does for loop. Change was required to reduce the number of exceptions.
        /// </summary>
        /// <param name="obj">The object that will be tested for property to object reference resolution</param>
        /// <param name="CombinedPropName">The the target object path</param>
        /// <param name="resolvedObjects">The list of resolved path objects that were resolved </param>
        /// <param name="resolvedProperties">The list of all the intermediate properties passed when "walking" the path</param>
        /// <returns></returns>
        public static bool ResolvePropertyPath(object obj, string CombinedPropName, out object[] resolvedObjects, out PropertyInfo[] resolvedProperties)
        {
            // On success resolvedObjects has one more entry than resolvedProperties: the root,
            // each intermediate, then the end value. "A.B" gives objects [root, root.A, root.A.B]
            // and properties [A, B]. A null or empty path returns false, with objects [root] and
            // no properties.
            List<object> refObjects = new List<object>();
            List<PropertyInfo> propertyObjects = new List<PropertyInfo>();
            bool resolved = false;
       
            if (!string.IsNullOrEmpty(CombinedPropName))
            {
                string[] stringPath = CombinedPropName.Split(new[] { '.' });
                int i = 0;

                for (i = 0; i < stringPath.Length; i++)
                {
                    refObjects.Add(obj);
                    // A null object ends the walk. The null is added again after the loop, so the
                    // last two object entries are both null.
                    if (obj == null)
                    {
                        log.DebugFormat("The object at position {0} is null.", i);
                        break;
                    }
                
                    // The lookup is by name on the runtime type, so it follows the actual object
                    // rather than any declared type.
                    propertyObjects.Add(GetPropInfo(obj, stringPath[i]));
                    // One property is added per pass, so index i always addresses the one just
                    // added. A name that is not found leaves a null as the last entry of
                    // resolvedProperties.
                    if (propertyObjects[i] != null)
                    {
                        obj = propertyObjects[i].GetValue(obj, null);
                    }
                    else
                    {
                        log.DebugFormat("The value for object {0}, at index {1}, in the path {2} not found ", stringPath[i], i, CombinedPropName);
                        break;
                    }
                }
                // i reaches the path length only when no break happened.
                resolved = (i == stringPath.Length);
            }
            refObjects.Add(obj);
            resolvedObjects = refObjects.ToArray();
            resolvedProperties = propertyObjects.ToArray();
            return resolved;
        }

        /// <summary>
        /// The properties walked along a dotted path from obj, for GetValueFromPropertyPath; null
        /// when the path does not resolve.
        /// </summary>
        public static PropertyInfo[] GetPropInfoPath(this object obj, string combinedPropName)
        {
            object[] resolvedObjects;
            PropertyInfo[] resolvedProperties;
            return ResolvePropertyPath(obj, combinedPropName, out resolvedObjects, out resolvedProperties) ? resolvedProperties : null;
        }

        /// <summary>
        /// Splits off the last segment: "A.B.C" yields the object at A.B and the name "C". A path
        /// without '.' returns container and the path unchanged, without checking that the property
        /// exists. A failed walk sets both outputs to null. combainedpath must not be null.
        /// </summary>
        public static void FindLastInvokedProperty(object container, string combainedpath, out object lastInvokedonject, out string lastInvokedProperty)
        {
            lastInvokedonject = container;
            lastInvokedProperty = combainedpath;
            if (combainedpath.Contains("."))
            {
                var pathWithoutLastItrm = combainedpath.Substring(0, combainedpath.LastIndexOf("."));
                PropertyInfo[] enumerablePropertiestest;
                object[] enumerablePropertyObjectstest;
                if (ResolvePropertyPath(container, pathWithoutLastItrm, out enumerablePropertyObjectstest, out enumerablePropertiestest))
                {
                    lastInvokedonject = GetValueFromPropertyPath(container, enumerablePropertiestest);
                    lastInvokedProperty = combainedpath.Substring(combainedpath.LastIndexOf(".") + 1);
                }
                else
                {
                    lastInvokedonject = null;
                    lastInvokedProperty = null;
                }
            }
        }

        /// <summary>
        /// Returns a name only when exactly one public property of the type carries the attribute.
        /// Zero or several matches give null.
        /// </summary>
        public static string GetPropetyByAttribute(Type type, Type attributeType)
        {
            var properties = type.GetProperties().Where(property => property.GetCustomAttributes(attributeType, false).Length > 0);
            if (properties.Count() == 1)
            {
                return properties.First().Name;
            }

            return null;
        }
        /// <summary>
        /// Uses the same single-match rule, but the getter is invoked without an instance, so the
        /// marked property is expected to be static. Returns null when not exactly one property
        /// matches.
        /// </summary>
        public static object GetMethodByAttribute(Type type, Type attributeType)
        {
            object result = null;
            var properties = type.GetProperties().Where(property => property.GetCustomAttributes(attributeType, false).Length > 0);
            if (properties.Count() == 1)
            {
                result = properties.First().GetGetMethod().Invoke(null, null);
            }

            return result;
        }
        /// <summary>
        /// Returns the first matching attribute, or null when none is found.
        /// </summary>
        public static T GetCustomAttribute<T>(this ICustomAttributeProvider attributeProvider, bool inherit) where T : Attribute
        {
            object[] attributes = attributeProvider.GetCustomAttributes(typeof(T), inherit);
            return (((attributes != null) && (attributes.Length > 0)) ? (attributes[0] as T) : default(T));
        }
    }
}
