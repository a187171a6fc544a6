/*
 * Limits an I/O device's format choices to the options the device reports.
 */
using System.Collections;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    class IODevicesFormatOptionsStrategy : IODevicesStrategyBase, IPropertyEnumSubset
    {
        #region Ctor

        public IODevicesFormatOptionsStrategy(IODevice ioDevice)
            : base(ioDevice)
        {
        }
        #endregion

        #region Implementation of IPropertyEnumSubset

        public IList GetEnumSubset()
        {
            // Each option's Val is boxed to object and gathered into a new list, so the grid's
            // IList holds only those values in the device's order.
            return ioDevice.FormatOptions.Select(n => n.Val).Cast<object>().ToList();
        }
        #endregion
    }
}
