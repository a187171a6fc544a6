/*
 * Abstract base whose single member turns a component's packed settings into an IComponentSettings
 * object.
 */
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Interfaces;

namespace Torrimex.iBolt.Common
{
    public abstract class FlowComponentBase
    {
        public abstract IComponentSettings GetComponentSettings(ComponentConfigUtils configUtils, object packedSettings);
    }
}
