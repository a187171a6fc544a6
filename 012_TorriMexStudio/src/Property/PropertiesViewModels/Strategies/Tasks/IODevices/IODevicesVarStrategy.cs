/*
 * Handles an I/O device's variable property as MgVarStrategy does, passing the container with
 * PropType.Var.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    public class IODevicesVarStrategy : MgVarStrategy
    {
        public IODevicesVarStrategy(IPropertyListContainer container,Task task)
            : base(container,PropType.Var)
        {
        }
    }
}
