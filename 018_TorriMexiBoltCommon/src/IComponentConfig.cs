/*
 * Contract for a component's configuration UI. ShowConfiguration returns an iBoltConfigRC, passes
 * its result back through a ref argument, and treats error navigation as optional.
 */
namespace Torrimex.iBolt.Common
{
    public interface IComponentConfig
    {
        bool IsTrigger { get; set; }
        int ViewDynamicConfiguration(object dynamicBlob);
        iBoltConfigRC ShowConfiguration(ref ComponentConfigResult configurationResult, ComponentConfigUtils ConfigurationUtils, Torrimex.iBolt.Common.ObjectStruct dynamicSettings, Torrimex.iBolt.Common.StudioError.NavigateArgs NavigateToError = null);
    }
}
