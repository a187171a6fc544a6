/*
 * Sets up a label preview from its property list: multiline, gradient style, word wrap always on,
 * and the font orientation when a font item is found.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    class PreviewLabel:PreviewLogicalControl
	{
		public PreviewLabel(ControlData controlData)
            :base(controlData)
		{
			var propList = controlData.PropList;
			Multiline = propList.Multiline;
			WordWrap = true;
		    GradientStyle = propList.GradientStyle;

		    // GetFontItem returns null only when the application font table has no items.
		    if (GetFontItem() != null)
		    {
		        FontOrientation = GetFontItem().Orientation;
		    }
		}
	}
}
