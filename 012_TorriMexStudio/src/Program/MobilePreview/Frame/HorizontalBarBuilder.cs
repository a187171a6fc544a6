/*
 * Supplies a HorizontalBar to the frame preview through IElementBuilder. Build makes the bar at
 * the requested width and applies the image set. GetFormSizeChange reports that the bar adds the
 * border image's height to the form and nothing to its width. ElementImageDefinitions must be set
 * before either method is called.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
	internal class HorizontalBarBuilder : IElementBuilder
	{
		internal HorizontalBarImageDefinitions ElementImageDefinitions { get; set; }

		#region IElementBuilder Members

		public Point GetFormSizeChange()
		{
			return new Point(0, ElementImageDefinitions.BorderImage.Height);
		}

		public Control Build(Size size)
		{
			// Width is set before the images so that the layout forced by SetImageDefinitions
			// centres the pieces for the final width.
			HorizontalBar control = new HorizontalBar { Width = size.Width };
			control.SetImageDefinitions(ElementImageDefinitions);
			return control;
		}

		public DockingStrategy DockingStrategy { get; set; }

		#endregion
	}

	public class HorizontalBarImageDefinitions
	{
		#region Public Properties
		public Image LeftCornerImage { get; set; }

		public Image MiddleBorderImage { get; set; }

		public Image RightCornerImage { get; set; }

		public Image BorderImage { get; set; }

		#endregion
	}
}
