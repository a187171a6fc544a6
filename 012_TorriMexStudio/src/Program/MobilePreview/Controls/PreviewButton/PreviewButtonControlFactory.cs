/*
 * Picks the preview button subclass that matches the button style stored in the control's property
 * list.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using com.torrimex.util;


namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton
{
	internal class PreviewButtonControlFactory
	{
		public PreviewButtonControlFactory()
		{
		}

		internal PreviewButton Create(ControlData controlData)
		{
			PreviewButton button = null;

			switch (controlData.PropList.ButtonStyle)
			{
				case CtrlButtonTypeGui.PUSH_BUTTON:
					button = new PreviewButton(controlData);
					break;
				case CtrlButtonTypeGui.HYPER_TEXT:
					button = new PreviewHyperTextButton(controlData);
					break;
				case CtrlButtonTypeGui.FROM_IMAGE:
					button = new PreviewImageButton(controlData);
					break;
			}

			// A ButtonStyle other than the three cases above leaves button null, so callers get
			// null back.
			return button;
		}
	}
}
