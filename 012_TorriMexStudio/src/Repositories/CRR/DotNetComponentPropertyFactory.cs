/*
 * Property factory for .NET component details. Its constructor fills the base class's
 * propertyDescriptions table, which links each PropType to the name of the property holding its
 * value.
 */
using System.ComponentModel;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.CRR
{
	public class DotnetComponentPropertyFactory :
		PropertyWithBindingFactory
	{
		public DotnetComponentPropertyFactory(DotNetCompPropDetails dotnetCompProp)
			: base(dotnetCompProp)
		{
			// The table is filled in the constructor, so every description exists as soon as the
			// factory is created.
			InitPropertyDescriptions();
		}

		private void InitPropertyDescriptions()
		{
			// Each entry is stored under its PropType key, and assigning it again for the same key
			// replaces the entry.
			this.propertyDescriptions[PropType.Culture] = new PropertyDescription
			{
				ValuePropertyName = "Culture",
			};

			this.propertyDescriptions[PropType.Description] = new PropertyDescription
			{
				ValuePropertyName = "Description",
			};

			this.propertyDescriptions[PropType.Identity] = new PropertyDescription
			{
				ValuePropertyName = "Identity",
			};

			this.propertyDescriptions[PropType.Path] = new PropertyDescription
			{
				ValuePropertyName = "Path",
			};

			// The name string is used exactly as written, so RuntimeVersion is tied to
			// "RunTimeVersion" with a capital T.
			this.propertyDescriptions[PropType.RuntimeVersion] = new PropertyDescription
			{
				ValuePropertyName = "RunTimeVersion",
			};

			this.propertyDescriptions[PropType.Version] = new PropertyDescription
			{
				ValuePropertyName = "Version",
			};

			this.propertyDescriptions[PropType.Resolved] = new PropertyDescription
			{
				ValuePropertyName = "Resolved",
			};

			this.propertyDescriptions[PropType.SpecificVersion] = new PropertyDescription
			{
				ValuePropertyName = "SpecificVersion",
			};

			this.propertyDescriptions[PropType.StrongName] = new PropertyDescription
			{
				ValuePropertyName = "StrongName",
			};
		}
	}
}
