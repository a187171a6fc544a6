/*
 * Row-editing buttons are supported only for web-client tables. Each link from Control through its
 * peer to ControlData is checked for null first, and any null link gives false.
 */
using com.torrimex.controls;
namespace TorriMex.Studio.FormDesignerControls.ControlDesigners
{
	class StudioTablePanelDesigner : com.torrimex.controls.TablePanelDesigner
	{
        public override bool IsSupportRowEditingButtons()
        {
            if ((IDesignerComponent)Control != null &&
                ((IDesignerComponent)Control).DesignerComponentPeer != null &&
                ((IDesignerComponent)Control).DesignerComponentPeer.ControlData != null &&
                ((IDesignerComponent)Control).DesignerComponentPeer.ControlData.IsWebClientTable)
                return true;
            return false;
        }
	}
}
