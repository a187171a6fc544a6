/*
 * iOS preview factory: turns off vertical alignment and adds the iOS checkbox and tab controls to
 * the base table, so those types are no longer reported as unsupported.
 */
namespace TorriMex.Studio.Program.MobilePreview
{
    internal class PreviewiOSControlFactory : PreviewControlFactory
    {
        public PreviewiOSControlFactory() : base()
        {
            // Set in the constructor so it is in place before any control is created.
            SupportsVerticalAlignment = false;
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientCheckbox, controlData => new Controls.PreviewCheckBox.PreviewiOSCheckBox(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientTab, controlData => new Controls.PreviewTab.PreviewiOSTabControl(controlData));
        }

        /// <summary>
        /// Every form from this factory is the iOS logical form, sized to the device.
        /// </summary>
        public override Controls.PreviewForm.PreviewLogicalForm CreatePreviewLogicalForm(Forms.FormData formData, System.Drawing.Size deviceSize)
        {
            return new Controls.PreviewForm.PreviewLogicaliOSForm(formData, deviceSize);
        }
    }
}
