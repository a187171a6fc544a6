/*
 * Returns an empty glyph collection for every selection type, so no selection glyphs are drawn for
 * the table.
 */
using com.torrimex.controls;
using System.Windows.Forms.Design.Behavior;
namespace TorriMex.Studio.FormDesignerControls.ControlDesigners
{
	class StudioTableControlDesigner : TableControlDesigner
	{
		public override GlyphCollection GetGlyphs(GlyphSelectionType selectionType)
		{
			return new GlyphCollection();
		}
	}
}
