/*
 * Handles an I/O device's form property exactly as TaskElementReferenceStrategy does, passing the
 * container, property type and task straight to it.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    public class IODeviceFormStrategy:TaskElementReferenceStrategy
    {
        public IODeviceFormStrategy(IPropertyListContainer container,PropType propType,Task task)
            : base(container, propType, task)
        {
        }
    }
}
