// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the resources of the GUI layer, looked up by name before the engine's own.
namespace MgResources.Properties
{
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("MgResources.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}
	}
}
