/*
 * Keeps an I/O device's printer property read-only at all times, whatever the grid's default says.
 */
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    public class IODevicesPrinterStrategy : IODevicesStrategyBase,IPropertyReadOnly
    {
        #region Constructor
        
        public IODevicesPrinterStrategy(IODevice ioDevice)
            : base(ioDevice) { }
        #endregion

        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // No device state is consulted, so nothing can unlock it.
            return true;
        }

        #endregion

     
    }
}
