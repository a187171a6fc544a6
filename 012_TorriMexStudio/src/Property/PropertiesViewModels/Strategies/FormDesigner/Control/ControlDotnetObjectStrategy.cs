/*
 * Handles the dotnet object property as a ControlDataStrategy bound to PropType.DotnetObject. Its
 * IsReadOnly override keeps the property editable in every case, replacing the base rule.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDotnetObjectStrategy : ControlDataStrategy
    {
        public ControlDotnetObjectStrategy(IPropertyListContainer propertyListContainer, ControlPropertiesViewModel pvm)
            : base(propertyListContainer, pvm, PropType.DotnetObject)
        {
        }

        public override bool IsReadOnly(bool defaultReadOnly)
        {
            return false;
        }
    }
}
