/*
 * Limits an I/O device's paper size choices to the list the device itself returns.
 */
using System.Collections;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    class IODevicesPaperSizeStrategy : IODevicesStrategyBase, IPropertyEnumSubset
    {
        #region Ctor

       
        public IODevicesPaperSizeStrategy(IODevice ioDevice)
            : base(ioDevice)
        {
        }
        #endregion

        #region Implementation of IPropertyEnumSubset
        
        public IList GetEnumSubset()
        {
          // The device's list is handed to the grid without any filtering here.
          return  ioDevice.GetPaperSize();
        }
        #endregion
    }
}
