/*
 * Hypertext button preview that draws like a push button but with an underlined copy of the base
 * font.
 */
using System.Drawing;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton
{
	internal class PreviewHyperTextButton : PreviewButton
	{
		protected override Font Font
		{
			get { return new Font(base.Font, FontStyle.Underline); }
		}

		public PreviewHyperTextButton(ControlData controlData) : base(controlData)
		{
		}
	}
}
