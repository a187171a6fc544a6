/*
 * Resets an I/O device's paper size to the default whenever its PDF setting actually changes.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    public class IODevicesPdfStrategy : IODevicesStrategyBase, ISetPropertyData
    {
        public IODevicesPdfStrategy(IODevice ioDevice)
            : base(ioDevice)
        {
        }
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Equals is called on oldValue, so it must not be null. Setting the same value again
            // leaves the paper size alone.
            if (!oldValue.Equals(newValue))
            {
                ioDevice.PaperSize = PaperSize.Default;
            }
        }
    }
}
