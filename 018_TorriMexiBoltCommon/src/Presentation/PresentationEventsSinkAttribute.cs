using System;

namespace Torrimex.iBolt.Common.Presentation
{
	public class PresentationEventsSinkAttribute : PresentationAttributeBase
	{

		public IPresentationEventsSink EventsSink { get; private set; }

		/// <summary>
		/// A type that does not implement IPresentationEventsSink leaves EventsSink null instead of
		/// throwing.
		/// </summary>
		public PresentationEventsSinkAttribute(string presentationGroup, Type eventsSinkType)
			: base(presentationGroup)
		{
			EventsSink = null;
			if (typeof(IPresentationEventsSink).IsAssignableFrom(eventsSinkType))
			{
				EventsSink = (IPresentationEventsSink)Activator.CreateInstance(eventsSinkType);
			}
		}

		/// <summary>
		/// Returns null for a null item or an unmarked type; the first attribute that applies to
		/// the requested group (its own group or "*") is used.
		/// </summary>
		public static IPresentationEventsSink GetEventsSink(object item, string presentationGroup)
		{
			if (item == null)
			{
				return null;
			}

			var attributes = item.GetType().GetCustomAttributes(typeof(PresentationEventsSinkAttribute), true);
			IPresentationEventsSink eventsSink = null;

			foreach (PresentationEventsSinkAttribute attribute in attributes)
			{
				if (attribute.AppliesToGroup(presentationGroup))
				{
					eventsSink = attribute.EventsSink;
					break;
				}
			}

			return eventsSink;
		}
	}
}
