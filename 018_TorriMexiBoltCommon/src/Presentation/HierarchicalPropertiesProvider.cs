namespace Torrimex.iBolt.Common.Presentation
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// A provider of vertical hierarchy, of a single composed property.
    /// For example, given a property of type "TestClass" with a property named "Name" with a PresentationAttribute, the system will expose
    /// a presentable property named "Name", with the path name Property name.
    /// </summary>
    public class HierarchicalPropertiesProvider : IPropertiesListProvider
    {
        [DebuggerDisplay("HPP: {Name} ({PresentationGroupIdentifier})")]
        private class HierarchicalPresentableProperty : PresentablePropertyWrapper
        {
            private readonly IPresentableProperty parentProperty;

            public HierarchicalPresentableProperty(IPresentableProperty parentProperty, IPresentableProperty wrappedProperty) : base(wrappedProperty)
            {
                this.parentProperty = parentProperty;
            }

            public override object GetValue(object fromObject, object[] indexes, PresentationContext context)
            {
                // With no parent the value is read straight from the given object; otherwise the
                // parent's value is read first and becomes the source.
                object obj = (parentProperty == null) ? fromObject : parentProperty.GetValue(fromObject, indexes, context);

                // A null parent value short-circuits, so missing intermediate objects show as
                // empty instead of throwing.
                if (obj == null)
                {
                    return null;
                }

                return WrappedProperty.GetValue(obj, indexes, context);
            }

            /// <summary>
            /// Uses the presentation group identifier of the parent property, if the current property has no such identifier.
            /// </summary>
            public override string PresentationGroupIdentifier
            {
                get
                {
                    if (string.IsNullOrEmpty(base.PresentationGroupIdentifier) && parentProperty != null)
                    {
                        return parentProperty.PresentationGroupIdentifier;
                    }
                    return base.PresentationGroupIdentifier;
                }
            }

            /// <summary>
            /// Prefixes the name with the sub items prefix of the parent property, if there is a parent property.
            /// </summary>
            public override string Name
            {
                get
                {
                    if (parentProperty == null)
                    {
                        return base.Name;
                    }

                    // Example: a parent prefix "Conn." and child name "Host" give "Conn.Host",
                    // keeping names unique across siblings.
                    return parentProperty.SubItemsPrefix + base.Name;
                }
            }

            public override string SubItemsPrefix
            {
                get
                {
                    // The own prefix wins; otherwise the parent's prefix is inherited down the
                    // chain, or empty at the root.
                    if (!string.IsNullOrEmpty(base.SubItemsPrefix))
                    {
                        return base.SubItemsPrefix;
                    }

                    if (parentProperty == null)
                    {
                        return string.Empty;
                    }

                    return parentProperty.SubItemsPrefix;
                }
            }
        }

        private readonly DefaultPresentedPropertiesProvider defaultPropertiesProvider = new DefaultPresentedPropertiesProvider();

        protected DefaultPresentedPropertiesProvider DefaultPresentedPropertiesProvider {
            get
            {
                return defaultPropertiesProvider;
            }
        }

        /// <summary>
        /// Expands one level only: an object property is replaced by its children, each wrapped
        /// with that property as parent.
        /// </summary>
        public virtual IEnumerable<IPresentableProperty> GetPresentableProperties(System.Type itemType, string presentationGroup)
        {
            List<IPresentableProperty> properties = new List<IPresentableProperty>();

            foreach (IPresentableProperty declaredProperty in GetDeclaredPresentableProperties(itemType, presentationGroup))
            {
                if (declaredProperty.IsObject)
                {
                    // Children come from whatever provider the child type declares, so deeper
                    // levels depend on that provider.
                    List<IPresentableProperty> childrenProperties = PresentedPropertiesProviderAttribute.GetPresentableProperties(declaredProperty.PropertyType, presentationGroup).ToList();

                    // Must have at least one property to result in a hierarchy level
                    if (childrenProperties.Any())
                    {
                        // We have children, create a hierarchical view for each.
                        properties.AddRange(childrenProperties.Select(p => new HierarchicalPresentableProperty(declaredProperty, p)));
                        // The object property itself is not added when it has children; only its
                        // children appear.
                        continue;
                    }
                }

                // We're either not an object, or we didn't find any children. Create a hierarchical view for this property.
                var newProp = new HierarchicalPresentableProperty(null, declaredProperty);
                properties.Add(newProp);
            }

            // List.Sort is unstable, so properties with equal SortPriority may appear in any
            // order.
            properties.Sort(delegate(IPresentableProperty p1, IPresentableProperty p2)
                                {
                                    return p1.SortPriority.CompareTo(p2.SortPriority);
                                });

            return properties;
         }

        public virtual IEnumerable<IPresentableProperty> GetPresentableProperties(object item, string presentationGroup)
        {
            // Throws NullReferenceException for a null item; dispatches on the runtime type.
            return GetPresentableProperties(item.GetType(), presentationGroup);
        }

        protected virtual IEnumerable<IPresentableProperty> GetDeclaredPresentableProperties(System.Type itemType, string presentationGroup)
        {
            // Overridable so derived providers can change which properties form the first level.
            return defaultPropertiesProvider.GetPresentableProperties(itemType, presentationGroup).ToList();
        }
    }
}
