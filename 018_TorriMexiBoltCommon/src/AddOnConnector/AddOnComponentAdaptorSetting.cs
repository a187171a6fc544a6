/*
 * Models an add-on adaptor's settings as an XML-serializable object graph rooted at
 * AddOnAdaptorSettings. It holds identity and display data, step and trigger settings, a resource
 * definition and a service definition, and an error list. After deserialization, Initialize turns
 * the string EncryptionKey into bytes and copies them into whichever definitions are present, so
 * ResourceServiceDefinition.EncryptionKey is only set once Initialize has run.
 * ResourceServiceDefinition implements IEnvironmentArtifactTypeDefinition, so environment editor
 * code can read its name, help entries, property definitions and key through that interface.
 */
using System.Collections.Generic; 
using System.Text;
using Torrimex.iBolt.Common.APIManagement.AdapterInterfaces;
using System.Xml.Serialization;
using EnvironmentEditorLib.DataFileHelpers;

namespace Torrimex.iBolt.Common.AddOnConnector
{
    [System.Xml.Serialization.XmlRootAttribute("AddOnAdaptorSettings")]
     [System.SerializableAttribute()]
    public class AddOnComponentAdaptorSetting
    {
        public string Name { get; set; }
        private int _id; 
        public int Id { get { return _id; } set { _id = value; } }
        public string Description { get; set; }
        public string Version { get; set; }
        public string Icon { get; set; }
        public string Group { get; set; }
        public int DefaultInterface { get; set; }
        public string EncryptionKey { get; set; }
        public string LicenseFeature { get; set; }
        [XmlElement("StepDefinitions")]
        public StepSetting StepDefinitions { get; set; }
        [XmlElement("TriggerDefinitions")]
        public TriggerSetting TriggerDefinitions { get; set; }
        [XmlElement("ResourceDefinition")]
        public ResourceServiceDefinition ResourceDefinition { get; set; }
        [XmlElement("ServiceDefinition")]
        public ResourceServiceDefinition ServiceDefinition { get; set; }
        /// <summary>
        /// Left out of the XML and rebuilt from EncryptionKey on every read using Encoding.Default,
        /// whose code page depends on the platform, so non-ASCII keys can give different bytes on
        /// different machines. A null EncryptionKey makes GetBytes throw ArgumentNullException.
        /// </summary>
        [XmlIgnore]
        public byte[] encryptionKey
        {
            get
            {
                return System.Text.Encoding.Default.GetBytes(EncryptionKey);
            }
        }

        public string AdaptorDirectory { get; set; }

        /// <summary>
        /// Written as one Struct_ErrorsList element with an ErrorsListComp child for each entry.
        /// </summary>
        [XmlArray("Struct_ErrorsList")]
        [XmlArrayItem("ErrorsListComp")]
        public List<DAM_ParametersErrorsList> AddOnaAdaptorErrorCollection { get; set; }
        
        /// <summary>
        /// Call this after deserializing. Each definition that is present gets its own new byte
        /// array, which replaces any key read from XML. A null definition is skipped, so the
        /// getter, and its null check, only runs when at least one definition exists.
        /// </summary>
        public void Initialize()
        {
            if (ResourceDefinition != null)
            {
                ResourceDefinition.EncryptionKey = encryptionKey;
            }
            if (ServiceDefinition != null)
            {
                ServiceDefinition.EncryptionKey = encryptionKey;
            }
        }
    }

    /// <summary>
    /// One entry in the adaptor's error list: a code, a description and an exception message, each
    /// held in a plain backing field.
    /// </summary>
    public class DAM_ParametersErrorsList
    {
        private string errorCodeField;

        private string errorDescriptionField;

        private string javaExceptionField;

        public string ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }

        public string ErrorDescription
        {
            get
            {
                return this.errorDescriptionField;
            }
            set
            {
                this.errorDescriptionField = value;
            }
        }

        public string JavaExceptionMessage
        {
            get
            {
                return this.javaExceptionField;
            }
            set
            {
                this.javaExceptionField = value;
            }
        }
    }

    /// <summary>
    /// One type serves both the ResourceDefinition and ServiceDefinition elements. Its element name
    /// comes from the property that holds it, not from this class.
    /// </summary>
    [System.SerializableAttribute()]
    public class ResourceServiceDefinition : IEnvironmentArtifactTypeDefinition
    {
        public string RS_Type_Name { get; set; }
        public string RS_Type_Description { get; set; }
        /// <summary>
        /// XmlElement on a list writes each entry as its own repeated RS_HELP element, with no
        /// wrapper element around them.
        /// </summary>
        [XmlElement("RS_HELP")]
        public List<RS_Help> HelpersCollection { get; set; }
        [XmlElement("Property")]
        public List<EnvironmentEditorLib.DataFileHelpers.RS_Property_Definition> PropertiesDefinitionCollection { get; set; }
        /// <summary>
        /// XmlSerializer writes a byte array as base64 text, but Initialize overwrites whatever was
        /// read here.
        /// </summary>
        public byte[] EncryptionKey { get; set; }
        public string RS_Type_HelpKey { get; set; }
    }

    /// <summary>
    /// Step settings grouped by UI, runtime, DAM interface and data mapper. XmlRoot only applies
    /// when this type is serialized on its own; as a property, its element name comes from the
    /// XmlElement attribute.
    /// </summary>
    [XmlRootAttribute("StepDefinitions")]
    [System.SerializableAttribute()]
    public class StepSetting
    {
        //UI
        public AddOnUIType UIType  {get;set;}
        public string UIImplementationClass  {get;set;}
        public bool ConfigRequiresResServ {get;set;}

        //Runtime
        public AddOnTechnologyType RuntimeTechnologyType  {get;set;}
        public string RuntimeImplementationModule  {get;set;}
        public bool CheckerRequiresResServ {get;set;}
        //Do Auditing
        public bool DAMInterfaceSupported  {get;set;}
        public bool AdvancedSdk {get;set;}
        public AddOnTechnologyType DAMInterfaceTechnologyType  {get;set;}
        public string DAMInterfaceImplementationModule  {get;set;}
        public string DAMInterfaceImplementationClass  {get;set;}
        //Data Mapper
        public bool DataMapperInterfaceSupported  {get;set;}
    }

    /// <summary>
    /// Trigger settings: UI classes for the trigger and its service, then the runtime module and
    /// class. FlowInvocationBehavior is stored as a plain int.
    /// </summary>
    [XmlRootAttribute("TriggerDefinitions")]
    [System.SerializableAttribute()]
    public class TriggerSetting
    {
        public string TriggerType { get; set; }
        public AddOnUIType UIType {get;set;}

        public string UIImplementationClass  {get;set;}
        public string ServiceUIImplementationClass  {get;set;}
        public bool ConfigRequiresResServ {get;set;}

        //Runtime
        public AddOnTechnologyType RuntimeTechnologyType  {get;set;}
        public string RuntimeImplementationModule  {get;set;}
        public string RuntimeImplementationClass { get; set; }
        public bool CheckerRequiresResServ {get;set;}
        public int FlowInvocationBehavior { get; set; }
    }

}
