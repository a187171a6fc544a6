/*
 * Supplies a VerticalBar to the frame preview through IElementBuilder. Build makes the bar at the
 * requested height and applies the image set. GetFormSizeChange reports that the bar adds the
 * border image's width to the form and nothing to its height. ElementImageDefinitions must be set
 * before either method is called.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
	internal class VerticalBarBuilder : IElementBuilder
	{
		internal VerticalElementImageDefinitions ElementImageDefinitions { get; set; }

		#region IElementBuilder Members

		public Point GetFormSizeChange()
		{
			return new Point(ElementImageDefinitions.BorderImage.Width, 0);
		}

		public Control Build(Size size)
		{
			// Height is set before the images so that the layout forced by SetImageDefinitions
			// centres the pieces for the final height.
			VerticalBar control = new VerticalBar { Height = size.Height };
			control.SetImageDefinitions(ElementImageDefinitions);
			return control;
		}

		public DockingStrategy DockingStrategy { get; set; }

		#endregion
	}

	public class VerticalElementImageDefinitions
	{
		#region Public Properties
		public Image TopCornerImage { get; set; }

		public Image MiddleBorderImage { get; set; }

		public Image BottomCornerImage { get; set; }

		public Image BorderImage { get; set; }

		#endregion

	}
}
