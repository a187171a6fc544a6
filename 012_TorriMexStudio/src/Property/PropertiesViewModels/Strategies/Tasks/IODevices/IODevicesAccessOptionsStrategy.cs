/*
 * Limits an I/O device's access choices to the options the device reports.
 */
using System.Collections;
using System.Linq;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    class IODevicesAccessOptionsStrategy : IODevicesStrategyBase, IPropertyEnumSubset
    {
        #region Ctor
        
        public IODevicesAccessOptionsStrategy(IODevice ioDevice)
            : base(ioDevice) { }
        #endregion

        #region Implementation of IPropertyEnumSubset

        public IList GetEnumSubset()
        {
            // Each option contributes its Val, boxed to object so the grid gets a non-generic
            // IList. An empty option list yields an empty choice list.
            return ioDevice.AccessOptions.Select(n => n.Val).Cast<object>().ToList();            
        }

        #endregion
    }
}
