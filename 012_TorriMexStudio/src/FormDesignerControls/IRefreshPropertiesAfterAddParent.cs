/*
 * Single callback to refresh properties after a parent is added.
 */
namespace TorriMex.Studio.FormDesignerControls
{
	public interface IRefreshPropertiesAfterAddParent
	{
		void RefreshPropertiesAfterAddParent();
	}
}
