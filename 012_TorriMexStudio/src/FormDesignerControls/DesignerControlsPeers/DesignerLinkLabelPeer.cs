/*
 * Colors a link label: positive color indexes go through the base peer, while zero or negative
 * indexes restore the link label's default foreground and background colors.
 */
using com.torrimex.controls;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers {
    internal class DesignerLinkLabelPeer : DesignerButtonBasePeer {
        public DesignerLinkLabelPeer(IDesignerComponent control) : base(control) {
        }

        private DesignerLinkLabel DesignerLinkLabel {
            get { return Control as DesignerLinkLabel; }
        }

		protected override void SetColorProperty(object value) { //a wrapper for the propertyDescriptor.SetValue 
            // The value is boxed as a long, so it must be unboxed to long before narrowing to int.
            if ((int)((long)value) > 0)
                base.SetColorProperty(value);
            else {
                ControlUtils.SetFGColor(Control, DesignerLinkLabel.DefaultForeGroundColor);
                ControlUtils.SetBGColor(Control, DesignerLinkLabel.DefaultBackGroundColor);
            }
		}
	}
}
