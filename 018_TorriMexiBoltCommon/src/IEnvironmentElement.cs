using System;
using Torrimex.iBolt.Common;
using EnvironmentEditorLib.EnvironmentData;

namespace Torrimex.iBolt.Common
{
    #region classes

    /// <summary>
    /// Describes one output of a component configuration. Subclasses add nothing shown here, and
    /// ComponentSettings is typed as object, so its consumer must know the concrete type.
    /// </summary>
    public abstract class ComponentConfigResult
    {
        /// <summary>
        /// Name of the output variable
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Schema of the result
        /// </summary>
        public ResultSchemaType SchemaType { get; set; }

        /// <summary>
        /// Destination of the result- whether always used or just for the Error Handling component
        /// </summary>
        public ResultDataDestination DataDestination { get; set; }

        public iBExpressionExt DataDestinationExp { get; set; }
   
        /// <summary>
        /// Encoding to use for the result
        /// </summary>
        public string Encoding { get; set; }

        /// <summary>
        /// Component implementation-specific settings (at minimum, one setting of how to generate the result)
        /// </summary>
        public Object ComponentSettings { get; set; }
    }

    /// <summary>
    /// Plain property bag handed to a component during configuration. No member is filled or
    /// checked here, so any of them may be null.
    /// </summary>
    public class ComponentConfigUtils
    {
        #region Paths Information
        public String iBoltRootPath { get; set; }
        public String ProjectPath { get; set; }
        public String IFCLibPath { get; set; }
        public String RuntimeFolderPath { get; set; }
        #endregion
        //This is the reference to Studio itself- the caller of the activation process, so this can call back to Studio
        public IComponentStudioUtils StudioUtilsRef { get; set; }
        public IEnvironmentElement ResourceData { get; set; }
        public string BpId { get; set; }
        public string FlowId { get; set; }
        public string StepId { get; set; }
        public string XSDRelativePath { get; set; }
        /// <summary>
        /// pointer to .net struct that represent the blob data
        /// </summary>
        public object ActivationBLOB_dotNet { get; set; }
    }
    #endregion
}
