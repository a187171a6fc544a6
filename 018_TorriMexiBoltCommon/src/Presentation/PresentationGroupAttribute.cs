/*
 * Marks a class or property with a group identifier. On properties, PresentableProperty reads it
 * as PresentationGroupIdentifier.
 */
using System;

namespace Torrimex.iBolt.Common.Presentation
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class PresentationGroupAttribute : Attribute
	{
		public PresentationGroupAttribute(string groupIdentifier)
		{
			Identifier = groupIdentifier;
		}

		public string Identifier
		{
			get;
			private set;
		}
	}
}
