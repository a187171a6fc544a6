/*
 * Unlocks an I/O device's PDF security settings only when its PDF yes/no expression is true.
 * Otherwise they are read-only, and the grid's default is ignored.
 */
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    class IODevicesPdfSecurityStrategy : IODevicesStrategyBase,IPropertyReadOnly
    {
        public IODevicesPdfSecurityStrategy(IODevice ioDevice)
            : base(ioDevice)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ioDevice.PdfYNExp.TrueFalse)
            {
                return false;
            }

            return true;
        }
    }
}
