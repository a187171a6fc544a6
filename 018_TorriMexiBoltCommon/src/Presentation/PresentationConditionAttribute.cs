/*
 * Lets a class declare filters that decide whether an item is presented. Each
 * PresentationConditionAttribute creates its filter instance from a type when the attribute is
 * constructed. GetPresentationCondition combines every such attribute on a type into one filter
 * that includes an item only when all of them agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TorriMex.Common;
namespace Torrimex.iBolt.Common.Presentation
{
	public abstract class PresentationFilterBase<T> : IPresentationFilter
	{
		public abstract bool IsIncluded(T item);

		/// <summary>
		/// An item that is not a T fails the cast with an exception.
		/// </summary>
		bool IPresentationFilter.IsIncluded(object item)
		{
			return IsIncluded((T)item);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class PresentationConditionAttribute : PresentationAttributeBase
	{
		IPresentationFilter filter;

		public PresentationConditionAttribute(string presentationGroup, Type filterType) : base(presentationGroup)
		{
			// The check runs when the attribute is constructed, which happens when reflection
			// reads the attributes. The filter type also needs a public parameterless constructor.
			if (!typeof(IPresentationFilter).IsAssignableFrom(filterType))
			{
				throw new ArgumentException("Type must implement " + typeof(IPresentationFilter).Name);
			}

			this.filter = (IPresentationFilter)Activator.CreateInstance(filterType);
		}

		public bool IsIncluded(object item)
		{
			return filter.IsIncluded(item);
		}

		/// <summary>
		/// Groups are not consulted here; the filters of every group take part.
		/// </summary>
		public static IPresentationFilter GetPresentationCondition(Type itemType)
		{
			return new AggregatedPresentationFilters(
				itemType.GetCustomAttributes(typeof(PresentationConditionAttribute), true).Cast<PresentationConditionAttribute>()
			);
		}

		class AggregatedPresentationFilters : IPresentationFilter
		{
			readonly IEnumerable<PresentationConditionAttribute> filters;
			public AggregatedPresentationFilters(IEnumerable<PresentationConditionAttribute> filters)
			{
				this.filters = filters;
			}

			public bool IsIncluded(object item)
			{
				// With no attributes, All returns true, so every item is included.
				return filters.All(f => f.IsIncluded(item));
			}
		}

	}
}
