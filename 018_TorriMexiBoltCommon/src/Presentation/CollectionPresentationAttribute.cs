using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TorriMex.Common.Utils;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// An attribute that identifies a collection property to be presented.
    /// </summary>
    public class CollectionPresentationAttribute : PresentationAttributeBase
    {
        public string CollectionName { get; set; }

        public string DisplayName { get; set; }

        public string PropertyPath { get; set; }

        public Type FilterType { get; set; }

        public bool IsPolymorphic { get; set; }

        public CollectionPresentationAttribute(string presentationGroup, string collectionName) :
            base(presentationGroup)
        {
            CollectionName = collectionName;

            // Null display name and empty path are the defaults when an attribute usage leaves
            // them unset.
            DisplayName = null;
            PropertyPath = string.Empty;
            IsPolymorphic = false;
        }

        /// <summary>
        /// Builds a list of collections related to the specified presentation group from an object using reflection, looking for
        /// properties with a CollectionPresentationAttribute defined for the required presentation group.
        /// </summary>
        /// <param name="owner">The object to inspect.</param>
        /// <param name="presentationGroup">The presentation group for which we're looking for presentable collections.</param>
        public static IEnumerable<PresentedCollection> GetPresentedCollections(object owner, string presentationGroup)
        {
            // A null owner yields an empty list rather than an exception, so callers can enumerate
            // without checking.
            if (owner == null)
            {
                return new List<PresentedCollection>();
            }

            // Only properties with a CollectionPresentationAttribute that applies to the requested
            // presentation group (its own group or "*") are returned, using the first such attribute
            // of each property.
            return owner.GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetCustomAttributes(typeof (CollectionPresentationAttribute), true)
                                .Cast<CollectionPresentationAttribute>()
                                .Any(a => a.AppliesToGroup(presentationGroup)))
                .ToList()
                .Select(property =>
                            {
                                var currentPresentationAttribute =
                                    property.GetCustomAttributes(typeof (CollectionPresentationAttribute), true)
                                        .Cast<CollectionPresentationAttribute>()
                                        .First(a => a.AppliesToGroup(presentationGroup));
                                var collectionObject = property.GetValue(owner, null);
                                object[] outIntermiadiateObjects;
                                PropertyInfo[] outPathProperties;
                                // In case the attribute defines a property path, resolve it.
                                if (!string.IsNullOrEmpty(currentPresentationAttribute.PropertyPath) &&
                                    ReflectionUtils.ResolvePropertyPath(collectionObject, currentPresentationAttribute.PropertyPath, out outIntermiadiateObjects, out outPathProperties))
                                {
                                    // The last intermediate object is taken to be the value at the
                                    // end of the path.
                                    collectionObject = outIntermiadiateObjects.Last();
                                }
                                // The cast throws if the resolved value is not an IEnumerable of
                                // reference-type items; a null value passes through as null.
                                return new PresentedCollection((IEnumerable<object>) collectionObject,
                                                               currentPresentationAttribute);
                            });
        }
    }
}
