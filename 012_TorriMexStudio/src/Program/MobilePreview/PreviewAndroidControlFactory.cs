/*
 * Supplies Android preview controls. It turns on vertical alignment support and registers
 * Android-specific constructors for the checkbox and tab models in the inherited dictionary.
 * Logical forms are created as the Android form type.
 */
using TorriMex.Studio.Program.Forms;
using System.Drawing;
using System.Drawing.Design;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;

namespace TorriMex.Studio.Program.MobilePreview
{
	public class PreviewAndroidControlFactory : PreviewControlFactory
	{
		public PreviewAndroidControlFactory()
		{
            SupportsVerticalAlignment = true;

			// overridden controls
			previewControlsDictionary.Add(ModelType.CtrlRichClientCheckbox, delegate (ControlData controlData) { return new PreviewAndroidCheckBox(controlData); });
			// Each entry maps a model type to a constructor taking the control's data.
			previewControlsDictionary.Add(ModelType.CtrlRichClientTab, delegate (ControlData controlData) { return new PreviewTabControl(controlData); });
		}

		/// <summary>
		/// The device size is passed through unchanged to the Android logical form.
		/// </summary>
		public override PreviewLogicalForm CreatePreviewLogicalForm(FormData formData, Size deviceSize)
		{
			return new PreviewLogicalAndriodForm(formData, deviceSize);
		}
	}
}
