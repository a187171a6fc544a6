/*
 * Builds a dictionary of default component properties by reflection. PropertiesDictionary creates
 * one PropertiesDictionaryData, whose constructor sets the defaults, and caches that type's public
 * property list. Each GetPropertiesDictionary call then wraps every property's type name and
 * current value in a PropertyAdaptorValue keyed by the property name. The properties have private
 * setters and are assigned only in the constructor, so the dictionary reports fixed defaults.
 */
using System.Collections.Generic;

namespace Torrimex.iBolt.Common
{
    public class PropertiesDictionary
    {
        #region Data members

        /// <summary>
        /// Read once in the constructor from the data object's runtime type and reused by every
        /// call.
        /// </summary>
        private System.Reflection.PropertyInfo[] propertiesInfo;
        private PropertiesDictionaryData propertiesData;

        #endregion
        
        #region Class handling

        /// <summary>
        /// Constructor.
        /// </summary>
        public PropertiesDictionary()
        {
            propertiesData = new PropertiesDictionaryData();
            propertiesInfo = propertiesData.GetType().GetProperties();
        }
        #endregion

        /// <summary>
        /// Returen reference to Dictionary collection
        /// </summary>
        /// <returns> Dictionary obj</returns>
        public Dictionary<string, PropertyAdaptorValue> GetPropertiesDictionary()
        {
            // A new dictionary is built on each call, so a caller may change it freely. Reference
            // values inside it, such as the groups list, are still the same objects every time.
            var dictionary = new Dictionary<string, PropertyAdaptorValue>();

            PropertyAdaptorValue pValue = null;

            if (propertiesInfo != null)
            {
                foreach (var item in propertiesInfo)
                {
                    // The type name is the full name, for example System.Boolean for TwoPhase with
                    // value true. The value is read from the single shared data object.
                    pValue = new PropertyAdaptorValue(item.PropertyType.FullName,
                                                      item.GetValue(propertiesData, null));
                    if (pValue != null)
                    {
                        // Keys are the property names exactly as declared, for example
                        // "object_ConfigInfo_TriggerType".
                        dictionary.Add(item.Name, pValue);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return dictionary;
        }
    }

    public class PropertiesDictionaryData
    {
        /// <summary>
        /// Properties not assigned here keep their type defaults: GUID, Name, AdaptorClassName,
        /// HelpKey and the invoke path are null; ID, the internal group ID and the class type
        /// numbers are 0; InternalItem is false; and both enums hold their zero value.
        /// </summary>
        public PropertiesDictionaryData()
        {
            Description = string.Empty;
            TwoPhase = true;
            DefInterface = string.Empty;
            DefResSerType = 0;
            NameSpace = string.Empty;
            DataNameSpace = string.Empty;
            TriggerDataNameSpace = string.Empty;
            TriggerNameSpace = string.Empty;
            TriggerHelpKey = string.Empty;
            StepConfigurationHelpKey = string.Empty;
            List_Groups_Name = new List<iBComponentGroup>();
            object_ConfigInfo_ConfigRequireResource = true;
            object_ConfigInfo_ConfigRequireService = true;
            object_ConfigInfo_CheckerRequireResource = true;
            object_ConfigInfo_TriggerType = TriggerTypes.External;
            object_ConfigInfo_DDAMInfo_MultiXSD = false;
            object_ConfigInfo_DDAMInfo_DDAMProg = false;
            object_ConfigInfo_DDAMInfo_DXMLProg = false;
            AdaptorLicenseName = string.Empty;
            AdaptorLicenseDescription = string.Empty;
        }

        #region Properties

        /// <summary>
        /// Private setters mean outside code cannot change these, so every dictionary holds the
        /// values the constructor left.
        /// </summary>
        public string GUID { get; private set; }
        public double ID { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool TwoPhase { get; private set; }
        public ComponentSupportedInterface SupportedInterface { get; private set; }
        public string DefInterface { get; private set; }
        public int DefResSerType { get; private set; }
        public ComponentSupportedUse StpTrgBoth { get; private set; }
        public string NameSpace { get; private set; }
        public string DataNameSpace { get; private set; }
        public string AdaptorClassName { get; private set; }
        public bool InternalItem { get; private set; }
        public string TriggerDataNameSpace { get; private set; }
        public string TriggerNameSpace { get; private set; }
        public List<iBComponentGroup> List_Groups_Name { get; private set; }
        public int List_ConfigInfo_InternalGroups_ID { get; private set; }
        public string HelpKey { get; private set; }
        public string TriggerHelpKey { get; private set; }
        public string StepConfigurationHelpKey { get; private set; }
        public string object_ConfigInfo_InvokePath { get; private set; }
        public bool object_ConfigInfo_ConfigRequireResource { get; private set; }
        public bool object_ConfigInfo_ConfigRequireService { get; private set; }
        public bool object_ConfigInfo_CheckerRequireResource { get; private set; }
        public TriggerTypes object_ConfigInfo_TriggerType { get; private set; }
        public int object_ConfigInfo_ClassType_ID { get; private set; }
        public int object_ConfigInfo_ClassType_Type { get; private set; }
        public int object_ConfigInfo_ClassType_GeneratorType { get; private set; }
        public bool object_ConfigInfo_DDAMInfo_MultiXSD { get; private set; }
        public bool object_ConfigInfo_DDAMInfo_DDAMProg { get; private set; }
        public bool object_ConfigInfo_DDAMInfo_DXMLProg { get; private set; }
        public string AdaptorLicenseName { get; private set; }
        public string AdaptorLicenseDescription { get; private set; }

        #endregion
    }

    /// <summary>
    /// Pairs a type name with a boxed value in public fields. The parameterless constructor leaves
    /// both fields null.
    /// </summary>
    public class PropertyAdaptorValue
    {
        #region Data members
        public string dataType;
        public object parameterValue;
        #endregion

        #region Class handling
        /// <summary>
        /// C'tor - initide data by paramaters
        /// </summary>
        public PropertyAdaptorValue()
        {
        }

        public PropertyAdaptorValue(string dataType, object parameterValue)
        {
            this.dataType = dataType;
            this.parameterValue = parameterValue;
        }
        #endregion
    }

}
