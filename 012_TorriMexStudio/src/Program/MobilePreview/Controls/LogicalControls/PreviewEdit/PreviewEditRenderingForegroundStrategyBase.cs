/*
 * Keeps an edit control and its precomputed text, and paints that text through the control's
 * PrintText. Nothing is drawn when the text is null or empty.
 */
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls.PreviewEdit
{
    public class PreviewEditRenderingForegroundStrategyBase
	{
		/// <summary>
		/// Painting casts this field to PreviewLogicalControl, so the object passed in must be one
		/// at runtime.
		/// </summary>
		private readonly IPreviewControl editControl;
		private readonly string controlText;

        public virtual void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
		{
			if (!string.IsNullOrEmpty(controlText))
				((PreviewLogicalControl)editControl).PrintText(graphics, rect, fgColor, controlText);
		}

		public PreviewEditRenderingForegroundStrategyBase(IPreviewControl editControl, string controlText)
		{
			this.editControl = editControl;
			this.controlText = controlText;
		}
	}
}
