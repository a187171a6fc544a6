/*
 * Gives I/O device strategies the property list and the device itself. The constructor casts the
 * container to IODevice, so the container must be one.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.IODevices;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
  public class IODevicesStrategyBase
    {
        protected MagicPropListBase list;
        protected IODevice ioDevice;


        public IODevicesStrategyBase(IPropertyListContainer propertyListContainer)
        {
            list = propertyListContainer.PropList;
            ioDevice = (IODevice)propertyListContainer;
        }
    }
}
