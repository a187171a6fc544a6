/*
 * Fetches a long default value for a model and property type from the DLL wrapper, but only when
 * the environment is Japanese.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Property
{
    public partial class PropertyManager
    {
        public static long GetLocalDefValLong(ModelType modelType, PropType propType)
        {
            // Stays zero whenever the environment is not Japanese.
            long result = 0;
            if (StudioEnvironment.IsJapanese)
                result = StudioDllWrapper.Instance.GetLocalDefValLong((int)modelType, (int)propType);
            return result;
        }
    }
}
