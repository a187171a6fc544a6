using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// A default implementation for an IPresentableProperties provider, that provides
    /// the set of presentable properties for an object, according to the attributes defined for it, allowing only first-level
    /// presentation (hierarchical presentation can be achieved using HierarchicalPresentablePropertiesProvider).
    /// </summary>
    public class DefaultPresentedPropertiesProvider : IPropertiesListProvider
    {
        public IEnumerable<IPresentableProperty> GetPresentableProperties(System.Type itemType, string presentationGroup)
        {
            // Only public instance properties carrying a PropertyPresentationAttribute, including
            // inherited attributes, are returned; nested types are not expanded here.
            return itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance).
                Where(HasPresentationAttribute).
                Select<PropertyInfo, PresentableProperty>(p => new PresentableProperty(p, presentationGroup));
        }

        public IEnumerable<IPresentableProperty> GetPresentableProperties(object item, string presentationGroup)
        {
            // Throws NullReferenceException for a null item; the runtime type is used, not the
            // declared one.
            return GetPresentableProperties(item.GetType(), presentationGroup);
        }

        private bool HasPresentationAttribute(PropertyInfo p)
        {
            return p.GetCustomAttributes(typeof (PropertyPresentationAttribute), true).Length > 0;
        }
    }
}
