/*
 * Result holders carrying a configuration blob string. DDAMSBOConfigResult adds StepIddPath to it.
 */
namespace Torrimex.iBolt.Common
{
    public class DDAMSBOConfigResult : DDAMConfigResultBase
    {
        public string StepIddPath { get; set; }
    }

    public class DDAMConfigResultBase
    {
        public string DDAMConfigBLOB { get; set; }
    }
}
