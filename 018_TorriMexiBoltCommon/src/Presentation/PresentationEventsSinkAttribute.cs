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
		/// Returns null for a null item or an unmarked type; only the first attribute is used and
		/// its group is not checked.
		/// </summary>
		public static IPresentationEventsSink GetEventsSink(object item, string presentationGroup)
		{
			if (item == null)
			{
				return null;
			}

			var attributes = item.GetType().GetCustomAttributes(typeof(PresentationEventsSinkAttribute), true);
			IPresentationEventsSink eventsSink = null;

			if (attributes.Length > 0)
			{
				eventsSink = ((PresentationEventsSinkAttribute)attributes[0]).EventsSink;
			}

			return eventsSink;
		}
	}
}
