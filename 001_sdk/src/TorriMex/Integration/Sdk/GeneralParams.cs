using System.Collections.Generic;

namespace TorriMex.Integration.Sdk
{
    /// <summary>
    /// The step parameters of a flow run: besides the payload and the user properties, the
    /// settings of the resource the step uses and of the environment it runs in.
    /// </summary>
    public class GeneralParams : Step.StepGeneralParams
    {
        public GeneralParams()
        {
            ResourceObject = new Dictionary<string, string>();
            EnviromentSettings = new Dictionary<string, object>();
        }

        public Dictionary<string, string> ResourceObject { get; private set; }

        public Dictionary<string, object> EnviromentSettings { get; private set; }
    }
}
