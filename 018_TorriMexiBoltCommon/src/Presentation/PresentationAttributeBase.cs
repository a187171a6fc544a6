/*
 * Common base for presentation attributes, holding their group. AppliesToGroup accepts any group
 * when the stored group is "*", and otherwise needs an exact, case-sensitive match.
 */
using System;

namespace Torrimex.iBolt.Common.Presentation
{
	public abstract class PresentationAttributeBase : Attribute
	{
		readonly string presentationGroup;

		public string PresentationGroup { get { return presentationGroup; } }

		protected PresentationAttributeBase(string presentationGroup)
		{
			this.presentationGroup = presentationGroup;
		}

		public bool AppliesToGroup(string testPresentationGroup)
		{
			return (this.presentationGroup == "*") || (this.presentationGroup == testPresentationGroup);
		}
	}
}
