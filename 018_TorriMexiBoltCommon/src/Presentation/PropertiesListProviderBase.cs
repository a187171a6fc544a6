/*
 * Base for hand-written property lists for a single item type. Subclasses return the list for a
 * group, and both interface overloads route to that method whatever item or type is passed.
 * GetProperty turns a lambda such as x => x.Name into the PropertyInfo of that member's name on
 * TItem.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using TorriMex.Common;
using TorriMex.Common.Utils;

namespace Torrimex.iBolt.Common.Presentation
{
	public abstract class PropertiesListProviderBase<TItem> : IPropertiesListProvider
	{
		public abstract IEnumerable<IPresentableProperty> GetPresentableProperties(string presentationGroup);
		
		IEnumerable<IPresentableProperty> IPropertiesListProvider.GetPresentableProperties(Type itemType, string presentationGroup)
		{
			return GetPresentableProperties(presentationGroup);
		}

		IEnumerable<IPresentableProperty> IPropertiesListProvider.GetPresentableProperties(object item, string presentationGroup)
		{
			return ((IPropertiesListProvider)this).GetPresentableProperties(item.GetType(), presentationGroup);
		}

	    protected PropertyInfo GetProperty<TProperty>(Expression<Func<TItem, TProperty>> propertyNameExpression)
		{
			String propertyName = propertyNameExpression.GetMemberInfo().Name;
			// Returns null when TItem has no public property with that name.
			return typeof(TItem).GetProperty(propertyName);
		}
	}
}
