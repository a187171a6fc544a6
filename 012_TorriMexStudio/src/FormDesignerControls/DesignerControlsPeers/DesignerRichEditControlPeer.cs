/*
 * Remaps 3D style values for one rich edit model type before the base setter applies them. It
 * reports location-before-create as false once a tab control parent has been seen.
 */
using com.torrimex.util;
using System.Windows;
using TorriMex.Studio.Property;
using static System.String;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	class DesignerRichEditControlPeer:DesignerControlPeer
	{
		bool setLocationBefore = true;
		public DesignerRichEditControlPeer(IDesignerComponent control) :base(control){
		}

		protected override bool SetLocationBeforeRealCreate => setLocationBefore;

		public override void SetStyle3DProperty(object value) {
			var val = (ControlStyle) value;
			if (ControlData.PropList.ModelType==ModelType.CtrlGui1RichEdit) {
				// Box becomes Edit and OutlineAndSlightlyRecessed becomes Box; the checks are
				// exclusive, so a value shifts once and never chains.
				if (val == ControlStyle.Box)
				{
					val=ControlStyle.Edit;
				}
				else if (val == ControlStyle.OutlineAndSlightlyRecessed)
				{
					val=ControlStyle.Box;
				}
			}
			base.SetStyle3DProperty(val);
		}

		public override void SetLocationBeforeCreatingControl(object parent) {
			// A tab control parent clears the flag read by SetLocationBeforeRealCreate; any other
			// parent sets it back to true.
			setLocationBefore = !(parent is DesignerTabControl);
			base.SetLocationBeforeCreatingControl(parent);
		}

	}
}
