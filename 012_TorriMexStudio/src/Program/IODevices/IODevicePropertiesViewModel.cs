/*
 * Property view model for one IO device. It fills the inherited strategy table with one strategy
 * per property type and names the object by its localized media type. Every property is read-only
 * when the device does not belong to the current task.
 */
namespace TorriMex.Studio.Program.IODevices
{
    using Property.PropertiesViewModels;
    using Property;
    using Property.PropertiesViewModels.Strategies.Tasks.IODevices;

    public class IODevicePropertiesViewModel : PropertiesViewModel
    {
        IODevice ioDevice;

        public IODevicePropertiesViewModel(IODevice device) : base(device)
        {
            ioDevice = device;
            Task task = device.Task;

            // Each of the six PDF security properties gets its own strategy instance, all bound to
            // the same device.
            strategies[PropType.DocumentOpenPassword] = new IODevicesPdfSecurityStrategy(ioDevice);
            strategies[PropType.ChangePermissionPassword] = new IODevicesPdfSecurityStrategy(ioDevice);
            strategies[PropType.AllowPrinting] = new IODevicesPdfSecurityStrategy(ioDevice);
            strategies[PropType.AllowContentCopying] = new IODevicesPdfSecurityStrategy(ioDevice);
            strategies[PropType.AllowChanges] = new IODevicesPdfSecurityStrategy(ioDevice);
            strategies[PropType.AllowPageLayout] = new IODevicesPdfSecurityStrategy(ioDevice);
            strategies[PropType.MediaAccess] = new IODevicesAccessOptionsStrategy(ioDevice);
            strategies[PropType.PaperSize] = new IODevicesPaperSizeStrategy(ioDevice);
            strategies[PropType.MediaFormat] = new IODevicesFormatOptionsStrategy(ioDevice);
            strategies[PropType.Pdf] = new IODevicesPdfStrategy(ioDevice);
            // Only the variable strategy and the header and footer form strategies also receive
            // the owning task; the form strategy is told which of the two form slots it serves.
            strategies[PropType.Var] = new IODevicesVarStrategy(ioDevice, task);
            strategies[PropType.FooterForm] = new IODeviceFormStrategy(ioDevice, PropType.FooterForm, task);
            strategies[PropType.HeaderForm] = new IODeviceFormStrategy(ioDevice, PropType.HeaderForm, task);
            strategies[PropType.Printer] = new IODevicesPrinterStrategy(ioDevice);
            strategies[PropType.FlipLines] = new IODeviceFlipLinesStrategy(ioDevice);
            strategies[PropType.Copies] = new IODeviceCopiesStrategy(ioDevice);
            strategies[PropType.VisualToLogicalTranslation] = new IODevicesVisualToLogicalTranslationStrategy(ioDevice);
        }

        public override string GetClassName()
        {
            // The name of the media type enum value is used as a default localization key, so the
            // title reads as the localized media type followed by the Io_s resource text.
            string mediaTypeString = Utils.Localization.GetStringByDefaultKey(ioDevice.MediaType.ToString());
            return string.Format("{0} {1}", mediaTypeString, Studio.Properties.Resources.Io_s);
        }

        public override bool IsPropertyReadOnly(object propType)
        {
            // Outside the current task, the base rules are never consulted.
            if (!BelongsToCurrentTask)
            {
                return true;
            }

            return base.IsPropertyReadOnly(propType);
        }
    }
}
