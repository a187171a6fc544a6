/*
 * Decides which properties of an item are presented. A class can name an IPropertiesListProvider
 * type through this attribute, and that provider is created once when the attribute is built. A
 * lookup uses the first such attribute on the type. Failing that, an instance is used if it
 * implements IPropertiesListProvider itself. Otherwise a new HierarchicalPropertiesProvider is
 * used. The presentation group is passed through to whichever provider is chosen.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Torrimex.iBolt.Common.Presentation
{
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class PresentedPropertiesProviderAttribute : PresentationAttributeBase
	{

		#region [ Constructors ]


		public PresentedPropertiesProviderAttribute(string presentationGroup, Type propertiesListProviderType) : base(presentationGroup)
		{
			// The provider type also needs a public parameterless constructor for the creation
			// below.
			if (!typeof(IPropertiesListProvider).IsAssignableFrom(propertiesListProviderType))
			{
				throw new ArgumentException("Type must implement " + typeof(IPropertiesListProvider).Name);
			}

			this.propertiesListProvider = (IPropertiesListProvider)Activator.CreateInstance(propertiesListProviderType);
		}

		public static IEnumerable<IPresentableProperty> GetPresentableProperties(object item, string presentationGroup)
		{
			// The item must not be null. It serves both as the source of the type and as a
			// possible provider.
			return GetPropertiesListProvider(item.GetType(), item as IPropertiesListProvider).GetPresentableProperties(item, presentationGroup);
		}

		public static IEnumerable<IPresentableProperty> GetPresentableProperties(Type itemType, string presentationGroup)
		{
			return GetPropertiesListProvider(itemType).GetPresentableProperties(itemType, presentationGroup);
		}

		static IPropertiesListProvider GetPropertiesListProvider(Type itemType, IPropertiesListProvider defaultProvider = null)
		{
			// The group is not checked when choosing the attribute; only the first one found is
			// used.
			var attrs = itemType.GetCustomAttributes(typeof(PresentedPropertiesProviderAttribute), true);
			if (attrs.Length > 0)
			{
				return ((PresentedPropertiesProviderAttribute)attrs[0]).propertiesListProvider;
			}
			return defaultProvider ?? new HierarchicalPropertiesProvider();
		}

		#endregion

		#region [ Fields ]

		readonly IPropertiesListProvider propertiesListProvider;

		#endregion

	}

}
