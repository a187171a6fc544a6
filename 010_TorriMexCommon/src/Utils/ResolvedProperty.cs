using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace TorriMex.Common.Utils
{
    /// <summary>
    /// This utility class allows caching the resolved object references
    /// required for "walking" a path to a chosen property.
    /// 
    /// The path is "walked" whenever accessing the Value property,
    /// so in a highly dynamic environment path walking can be very costly and
    /// might not be the desired behavior.
    /// 
    /// This utility class mitigates this issue.
    /// </summary>
    public class ResolvedProperty
    {
        private object[] indexInfo;

        /// <summary>
        /// The object that owns the resolved property.
        /// </summary>
        public object PropertyOwner
        {
            get;
            private set;
        }

        /// <summary>
        /// The resolved property.
        /// </summary>
        public PropertyInfo Property
        {
            get;
            private set;
        }

        /// <summary>
        /// Reachable only through Create, which rejects a null owner or property.
        /// </summary>
        private ResolvedProperty(object owner, PropertyInfo property)
        {
            this.PropertyOwner = owner;
            this.Property = property;
        }

        /// <summary>
        /// The value of the resolved property.
        /// </summary>
        public object Value
        {
            get
            {
                if (PropertyOwner == null || Property == null)
                {
                    return null;
                }

                // Reads live from the cached owner each time. The path to the owner is not walked
                // again, so replacing an intermediate object leaves this pointing at the old
                // owner.
                return Property.GetValue(PropertyOwner, indexInfo);
            }
            set
            {
                Property.SetValue(PropertyOwner, value, indexInfo);
            }
        }

        /// <summary>
        /// Consistent with Equals: 1 stands in for a null member. Owners that Equals treats as the
        /// same reference always give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 21;
            hash = hash * 23 + (Property == null ? 1 : Property.GetHashCode());
            hash = hash * 23 + (PropertyOwner == null ? 1 : PropertyOwner.GetHashCode());
            return hash;
        }

        public override bool Equals(object otherObj)
        {
            ResolvedProperty other = otherObj as ResolvedProperty;
            if (other == null)
            {
                return false;
            }
            // Owners are compared by reference (== on object), so two distinct owners that are
            // equal by value give different resolved properties.
            return ((this.PropertyOwner == other.PropertyOwner) && object.Equals(Property, other.Property));
        }

        public override string ToString()
        {
            return "{Resolved Property: " + PropertyOwner.GetType().Name + "." + Property.Name + "}";
        }

        /// <summary>
        /// Accepts the property only if looking up its name on the owner's runtime type yields this
        /// same PropertyInfo. A same-named property from another declaration is rejected.
        /// </summary>
        public static ResolvedProperty Create(object propertyOwner, PropertyInfo property)
        {
            if (propertyOwner == null) throw new ArgumentNullException("propertyOwner");
            if (property == null) throw new ArgumentNullException("property");

            // Verify that the given property really is a member of the given object...
            PropertyInfo realProperty = propertyOwner.GetType().GetProperty(property.Name);
            if ((realProperty == null) || (realProperty != property))
            {
                throw new InvalidOperationException("Property " + property.Name + " is not a member of type " + propertyOwner.GetType().Name);
            }
            return new ResolvedProperty(propertyOwner, property);
        }

        /// <summary>
        /// You should use the variant of this method that takes a PropertyInfo object instead if possible.
        /// 
        /// You should only use this method if you really need type erasure in the way you are using this class.
        /// Otherwise, know that the PropertyInfo is necessary to find the appropriate instance of the
        /// named property.
        /// </summary>
        /// <param name="propertyOwner"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static ResolvedProperty Create(object propertyOwner, string propertyName)
        {
            // Resolves by name on the runtime type, accepting any public property with that name.
            if (propertyOwner == null) throw new ArgumentNullException("propertyOwner");
            if (propertyName == null) throw new ArgumentNullException("propertyName");
            if (propertyName == "") throw new ArgumentException("propertyName may not be null or empty.");

            // We have to assume the client knows what it is doing. Throw exception if property not there...
            PropertyInfo realProperty = propertyOwner.GetType().GetProperty(propertyName);
            if (realProperty == null)
            {
                throw new InvalidOperationException("Property " + propertyName + " is not a member of type " + propertyOwner.GetType().Name);
            }
            return new ResolvedProperty(propertyOwner, realProperty);
        }
    }

    /// <summary>
    /// This class may eventually generalize the functionality of ResolvedProperty and CombinedResolvedProperty,
    /// but for now has a distinct role, allowing access to all of the resolved properties along a "path" of properties,
    /// not just the final one.
    /// This is useful for making the PropertyPathWatcher more efficient when watching values along a path -- it
    /// can cache the full path and then query the intermediate property values when trying to determine
    /// if a given property changed notification applies to the path, without doing a full path walk each time
    /// to figure that out.
    /// </summary>
    internal class ResolvedPropertyPath : IEnumerable<ResolvedProperty>
    {
        /// <summary>
        /// Holds one entry per property found, in path order. Entry k's owner is the k-th object
        /// reached from the root.
        /// </summary>
        List<ResolvedProperty> resolvedPath;

        public bool IsFullyResolved
        {
            get;
            private set;
        }

        public ResolvedPropertyPath(object pathRootObject, string propertyPath)
        {
            object[] rawResolvedPath;
            PropertyInfo[] rawPropInfoPath;
            
            // The raw object array is one longer than the property array and starts with the root.
            // Advancing it in step with the properties pairs each property with its owner.
            IsFullyResolved = ReflectionUtils.ResolvePropertyPath(pathRootObject, propertyPath, out rawResolvedPath, out rawPropInfoPath);
            resolvedPath = new List<ResolvedProperty>();

            System.Collections.IEnumerator rawPathObject = rawResolvedPath.GetEnumerator();
            foreach (PropertyInfo pi in rawPropInfoPath)
            {
                // A null entry marks a name that was not found; stopping there keeps only the
                // resolved prefix. Every owner used is non-null, because the walk breaks before
                // looking up a property on null.
                if (pi == null)
                {
                    break;
                }
                rawPathObject.MoveNext();
                resolvedPath.Add(ResolvedProperty.Create(rawPathObject.Current, pi));
            }
        }

        /// <summary>
        /// Built from the same fields Equals compares, in the same order, so equal paths hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = this.IsFullyResolved.GetHashCode();
            foreach (ResolvedProperty p in resolvedPath)
            {
                hash = hash * 43 + p.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj)
        {
            ResolvedPropertyPath other = obj as ResolvedPropertyPath;
            if (other == null)
            {
                return false;
            }
            if (this.IsFullyResolved != other.IsFullyResolved)
            {
                return false;
            }
            if (this.resolvedPath.Count != other.resolvedPath.Count)
            {
                return false;
            }
            // Counts already match, so MoveNext never runs past the end of the other list.
            List<ResolvedProperty>.Enumerator otherIter = other.resolvedPath.GetEnumerator();
            foreach (ResolvedProperty p in resolvedPath)
            {
                otherIter.MoveNext();
                if (!p.Equals(otherIter.Current))
                {
                    return false;
                }
            }
            return true;
        }

        public void SetEndValue(object value)
        {
            if (!IsFullyResolved)
            {
                throw new InvalidOperationException("Property path was not fully resolved. Cannot set end value.");
            }
            // A fully resolved path came from a non-empty string, so the list has at least one
            // entry here.
            resolvedPath.Last<ResolvedProperty>().Value = value;
        }

        /// <summary>
        /// The Try methods return false only for an unresolved path. Exceptions thrown by the
        /// property accessor still propagate.
        /// </summary>
        public bool TrySetEndValue(object value)
        {
            if (!IsFullyResolved)
            {
                return false;
            }
            SetEndValue(value);
            return true;
        }

        public object GetEndValue()
        {
            if (!IsFullyResolved)
            {
                throw new InvalidOperationException("Property path was not fully resolved. Cannot get end value.");
            }
            return resolvedPath.Last<ResolvedProperty>().Value;
        }

        public bool TryGetEndValue(out object value)
        {
            value = null;
            if (!IsFullyResolved)
            {
                return false;
            }
            value = GetEndValue();
            return true;
        }

        public IEnumerator<ResolvedProperty> GetEnumerator()
        {
            return resolvedPath.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return resolvedPath.GetEnumerator();
        }

        public override string ToString()
        {
            string resolutionTag = IsFullyResolved ? "Fully" : "Partially";
            return "{" + GetType().Name + ": " + resolutionTag + " resolved}";
        }
    }
}
