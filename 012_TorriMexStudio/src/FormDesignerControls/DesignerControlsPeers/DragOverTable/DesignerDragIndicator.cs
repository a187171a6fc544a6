/*
 * Drag feedback indicator filled with the system highlight color at alpha 75 of 255.
 * INSERT_INDICATOR_WIDTH is the pixel width of the bar drawn for column insertions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable
{
	internal class DesignerDragIndicator : DesignerIndicator
	{
		#region members

		internal const int INSERT_INDICATOR_WIDTH = 8;
		internal static Color InsertAttachColumnColor = Color.FromArgb(75,SystemColors.Highlight);

		#endregion // members
		internal DesignerDragIndicator()
			: base()
		{
			BackColor = InsertAttachColumnColor;
		}
	}
}
