/*
 * Decides right-to-left layout from IsHebrew of a property list: a column uses its parent
 * control's list, and every other control uses its own list.
 */
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
	public static class DesignerComponentTextUIEditorUserCommonUtil
	{
		public static bool IsRightToLeft( IDesignerComponent designerControl )
		{
			if( designerControl.DesignerComponentPeer.ControlData.IsColumn )
				return designerControl.DesignerComponentPeer.ParentControlData.PropList.IsHebrew();
			return designerControl.DesignerComponentPeer.PropertyListContainer.PropList.IsHebrew();
		}
	}
}
