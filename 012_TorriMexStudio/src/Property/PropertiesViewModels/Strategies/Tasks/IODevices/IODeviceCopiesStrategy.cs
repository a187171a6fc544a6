/*
 * Shows an I/O device's copies count through the project's Int16Converter.
 */
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    class IODeviceCopiesStrategy : IODevicesStrategyBase,IPropertyDisplay
    {
        public IODeviceCopiesStrategy(IODevice ioDevice)
            : base(ioDevice)
        { }

        public TypeConverter GetConverter()
        {
            // Qualified with DisplayConverters because System.ComponentModel, which is also
            // imported, has its own Int16Converter.
            return new DisplayConverters.Int16Converter();
        }
    }
}
