/*
 * Previews a push button. Its text is the property list's Format value, it always reports the
 * combined 3D style flags, and the constructor copies the gradient style from the property list.
 */
using TorriMex.Studio.Program.Forms;
using com.torrimex.support;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using com.torrimex.util;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton
{
	internal class PreviewButton : PreviewLogicalControl
	{
		protected override string ControlText
		{
			get { return propList.Format; }
		}

		protected override ControlStyle Style
		{
			get { return ControlStyle.STYLE3D | ControlStyle.STYLE3D_VAL3D; }
		}

		public PreviewButton(ControlData controlData)
			: base(controlData)
		{
			GradientStyle = propList.GradientStyle;
		}
	}
}
