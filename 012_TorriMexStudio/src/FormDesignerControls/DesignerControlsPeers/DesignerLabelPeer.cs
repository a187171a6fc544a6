/*
 * Label peer. Its font setter applies the orientation of the chosen font item and repaints only
 * when that orientation changes. Transparency requests are ignored. After the label gets a parent,
 * a label whose model has no Font property takes its font description from the parent's font.
 */
using System.Windows.Forms;
using com.torrimex.controls;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using com.torrimex.controls.designers;
using com.torrimex.util;
using Controls.com.torrimex;
using Controls.com.torrimex.support;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerLabelPeer : DesignerStaticControlPeer, IRefreshPropertiesAfterAddParent
    {
        public DesignerLabelPeer(IDesignerComponent control) : base(control) { }

        protected override void SetFontProperty(object value)
        {
            // The boxed long is unboxed before being narrowed. The index is 1-based, so a value of
            // 1 reads the first font item.
            int iIndex = (int)(long)value;
            FontItem fontItem = StudioEnvironment.ApplicationFontItemCollection[iIndex - 1];
            // The orientation is compared before it is overwritten, so fontOrientationChanged
            // reflects the value the control had before this call.
            bool fontOrientationChanged = ((IFontOrientation)Control).FontOrientation != fontItem.Orientation;
            ((IFontOrientation)Control).FontOrientation = fontItem.Orientation;
            SetFontDescription(fontItem);
            // A repaint is forced only when the orientation differs from the previous one.
            if (fontOrientationChanged)
            {
                Control.Invalidate();
            }
        }

        protected override void SetTransparent(bool isTransparent)
        {
            //Do Nothing
        }

        public void RefreshPropertiesAfterAddParent()
        {
            //if the font is inherited from the parent, then set the FontDescription
            if (!PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.Font))
            {
                ((DesignerLabel)Control).FontDescription = new FontDescription(((DesignerLabel)Control).Parent.Font);
            }
        }
    }
}
