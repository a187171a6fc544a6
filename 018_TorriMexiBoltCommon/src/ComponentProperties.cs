/*
 * Holds a component adaptor's descriptive metadata in protected fields and returns each field,
 * boxed as object, from a matching ComponentSet_ getter. A derived class supplies the values by
 * implementing the abstract Set methods and may override the virtual ones, most of which reassign
 * the defaults the field initializers already give. Nothing in this class calls any Set method, so
 * until a derived class runs them, each getter returns the initializer value, or null, zero or
 * false for a field without one. The getter name suffixes match the property names of
 * PropertiesDictionaryData.
 */
using System.Collections.Generic;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Load all component property data.
    /// </summary>
    public abstract class ComponentProperties
    {
        #region Properties

        #region Ctor

        protected ComponentProperties()
        {
        }

        #endregion

        /// <summary>
        /// Default value is string.Empty.
        /// </summary>
        protected string AdaptorDescription = string.Empty;
        /// <summary>
        /// Default value is true.
        /// </summary>
        protected bool AdaptorTwoPhase = true;
        /// <summary>
        /// Default value is string.Empty.
        /// </summary>
        protected string AdaptorDefInterface = string.Empty;


        /// <summary>
        /// These start as empty strings rather than null, and their virtual setters assign empty
        /// strings again, so the getters return empty text unless an override sets something else.
        /// </summary>
        protected string AdaptorNameSpace = string.Empty;
        protected string AdaptorDataNameSpace = string.Empty;

        /// <summary>
        /// No initializers: class name, GUID and name stay null and the ID stays 0 until the
        /// abstract setters assign them.
        /// </summary>
        protected string AdaptorClassName;
        protected string AdaptorGUID;
        protected double AdaptorID;
        protected string AdaptorName;

        /// <summary>
        /// Enum fields without initializers hold the value whose underlying number is 0 until their
        /// abstract setters run.
        /// </summary>
        protected ComponentSupportedUse AdaptorStepTrigger;
        protected ComponentSupportedInterface AdaptorSupportedInterfaces;
        protected string AdaptorInvokePath;
        protected string AdaptorTriggerDataNameSpace = string.Empty;
        protected string AdaptorTriggerNameSpace = string.Empty;

        /// <summary>
        /// Null until SetAdaptorGroups runs. The base version of that setter replaces it with an
        /// empty list, so an override that skips the base call must assign its own list, or the
        /// groups getter returns null.
        /// </summary>
        protected List<iBComponentGroup> AdaptorGroups;
        protected int AdaptorInternalGroupID;

        /// <summary>
        /// These three flags and the trigger type start with the same values their virtual setters
        /// assign, so a subclass that does not override those setters keeps these defaults either
        /// way.
        /// </summary>
        protected bool AdaptorConfigRequireResource = true;
        protected bool AdaptorConfigRequireService = true;
        protected bool AdaptorCheckerRequireResource = true;
        protected TriggerTypes AdaptorTriggerType = TriggerTypes.External;
        /// <summary>
        /// No initializers, so these are 0 or false until set. The virtual setters for
        /// DefResSerType, MultiXSD, DDAMProg and DXMLProg assign those same values, while the class
        /// type numbers depend on the abstract setters.
        /// </summary>
        protected int AdaptorDefResSerType;
        protected bool AdaptorMultiXSD;
        protected bool AdaptorDDAMProg;
        protected bool AdaptorDXMLProg;
        protected int AdaptorClassTypeGeneratorType;
        protected int AdaptorClassTypeID;
        protected int AdaptorClassTypeType;

        protected string AdaptorHelpKey;
        protected string AdaptorTriggerHelpKey;
        protected string AdaptorStepConfigurationHelpKey;

        protected string AdaptorLicenseName = string.Empty;
        protected string AdaptorLicenseDescription = string.Empty;

        /// <summary>
        /// The getters read only the fields, so an implementation that leaves its field unassigned
        /// makes the matching getter return null or 0.
        /// </summary>
        protected abstract void SetAdaptorClassName();
        protected abstract void SetAdaptorGUID();
        protected abstract void SetAdaptorID();
        protected abstract void SetAdaptorName();

        protected abstract void SetAdaptorStepTrigger();
        /// <summary>
        /// The interfaces the current component, 
        /// can be used as substitute for a source or target.
        /// </summary>
        protected abstract void SetAdaptorSupportedInterfaces();
        protected abstract void SetAdaptorInvokePath();
        /// <summary>
        /// Virtual with a real body: an override can call the base to get a fresh empty list and
        /// then add groups to it.
        /// </summary>
        protected virtual void SetAdaptorGroups()
        {
            AdaptorGroups = new List<iBComponentGroup>();
        }
        protected abstract void SetAdaptorInternalGroupID();
        /// <summary>
        /// Default value is string.Empty.
        /// </summary>
        protected virtual void SetAdaptorDescription() { }
        /// <summary>
        /// Default value is true.
        /// </summary>
        protected virtual void SetAdaptorTwoPhase() { AdaptorTwoPhase = true; }
        /// <summary>
        /// Default value is string.Empty.
        /// </summary>
        protected virtual void SetAdaptorDefInterface() { AdaptorDefInterface = string.Empty; }
        /// <summary>
        /// Overriding one of these changes the reported value only once the setter has actually
        /// been called, because the getters read the fields and not the setters.
        /// </summary>
        protected virtual void SetAdaptorDefResSerType() { AdaptorDefResSerType = 0; }
        protected virtual void SetAdaptorNameSpace() { AdaptorNameSpace = string.Empty; }
        protected virtual void SetAdaptorDataNameSpace() { AdaptorDataNameSpace = string.Empty; }
        protected virtual void SetAdaptorConfigRequireResource() { AdaptorConfigRequireResource = true; }
        protected virtual void SetAdaptorConfigRequireService() { AdaptorConfigRequireService = true; }
        protected virtual void SetAdaptorCheckerRequireResource() { AdaptorCheckerRequireResource = true; }
        protected virtual void SetAdaptorTriggerType() { AdaptorTriggerType = TriggerTypes.External; }
        protected abstract void SetAdaptorClassTypeGeneratorType();
        protected abstract void SetAdaptorClassTypeID();
        protected abstract void SetAdaptorClassTypeType();
        protected virtual void SetAdaptorMultiXSD() { AdaptorMultiXSD = false; }
        protected virtual void SetAdaptorDDAMProg() { AdaptorDDAMProg = false; }
        protected virtual void SetAdaptorDXMLProg() { AdaptorDXMLProg = false; }

        protected abstract void SetAdaptorHelpKey();
        /// <summary>
        /// Empty bodies that assign nothing, so both help keys stay null unless overridden. Their
        /// getters turn null into string.Empty, while the plain HelpKey getter returns null as it
        /// is.
        /// </summary>
        protected virtual void SetAdaptorTriggerHelpKey() { }
        protected virtual void SetAdaptorStepConfigurationHelpKey() { }

        protected virtual void SetAdaptorLicenseName() { AdaptorLicenseName = string.Empty; }
        protected virtual void SetAdaptorLicenseDescription() { AdaptorLicenseDescription = string.Empty; }

        #endregion

        #region Methods


        /// <summary>
        /// Value-type fields such as the ID, flags and enums come back boxed from these getters, so
        /// callers must unbox to the exact field type, for example double for the ID.
        /// </summary>
        protected object ComponentSet_GUID()
        {
            return AdaptorGUID;
        }

        protected object ComponentSet_ID()
        {
            return AdaptorID;
        }

        protected object ComponentSet_Name()
        {
            return AdaptorName;
        }

        protected object ComponentSet_Description()
        {
            return AdaptorDescription;
        }

        protected object ComponentSet_TwoPhase()
        {
            return AdaptorTwoPhase;
        }

        protected object ComponentSet_SupportedInterface()
        {
            return AdaptorSupportedInterfaces;
        }

        protected object ComponentSet_DefInterface()
        {
            return AdaptorDefInterface;
        }

        protected object ComponentSet_DefResSerType()
        {
            return AdaptorDefResSerType;
        }

        protected object ComponentSet_StpTrgBoth()
        {
            return AdaptorStepTrigger;
        }

        protected object ComponentSet_NameSpace()
        {
            return AdaptorNameSpace;
        }

        protected object ComponentSet_DataNameSpace()
        {
            return AdaptorDataNameSpace;
        }

        protected object ComponentSet_AdaptorClassName()
        {
            return AdaptorClassName;
        }

        protected object ComponentSet_InternalItem()
        {
            // An ID above 1000 reports false and any other ID reports true. This includes the
            // default 0 when SetAdaptorID has not run. For example, 1000 gives true and 1000.5
            // gives false.
            return AdaptorID > 1000 ? false : true;
        }

        protected object ComponentSet_TriggerDataNameSpace()
        {
            return AdaptorTriggerDataNameSpace;
        }

        protected object ComponentSet_TriggerNameSpace()
        {
            return AdaptorTriggerNameSpace;
        }

        protected object ComponentSet_HelpKey()
        {
            return AdaptorHelpKey;
        }

        protected object ComponentSet_TriggerHelpKey()
        {
            // Maps null to string.Empty so callers get a non-null string even when
            // SetAdaptorTriggerHelpKey was never overridden.
            return AdaptorTriggerHelpKey != null ? AdaptorTriggerHelpKey : string.Empty;
        }

        protected object ComponentSet_StepConfigurationHelpKey()
        {
            return AdaptorStepConfigurationHelpKey != null ? AdaptorStepConfigurationHelpKey : string.Empty;
        }

        protected object ComponentSet_List_Groups_Name()
        {
            // Returns the list itself rather than a copy, so a caller that adds to it changes the
            // component's groups. It is null if SetAdaptorGroups has not run.
            return AdaptorGroups;
        }

        protected object ComponentSet_List_ConfigInfo_InternalGroups_ID()
        {
            return AdaptorInternalGroupID;
        }

        protected object ComponentSet_object_ConfigInfo_InvokePath()
        {
            return AdaptorInvokePath;
        }

        protected object ComponentSet_object_ConfigInfo_ConfigRequireResource()
        {
            return AdaptorConfigRequireResource;
        }

        protected object ComponentSet_object_ConfigInfo_ConfigRequireService()
        {
            return AdaptorConfigRequireService;
        }

        protected object ComponentSet_object_ConfigInfo_CheckerRequireResource()
        {
            return AdaptorCheckerRequireResource;
        }

        protected object ComponentSet_object_ConfigInfo_TriggerType()
        {
            return AdaptorTriggerType;
        }

        protected object ComponentSet_object_ConfigInfo_ClassType_ID()
        {
            return AdaptorClassTypeID;
        }

        protected object ComponentSet_object_ConfigInfo_ClassType_Type()
        {
            return AdaptorClassTypeType;
        }

        protected object ComponentSet_object_ConfigInfo_ClassType_GeneratorType()
        {
            return AdaptorClassTypeGeneratorType;
        }

        protected object ComponentSet_object_ConfigInfo_DDAMInfo_MultiXSD()
        {
            return AdaptorMultiXSD;
        }

        protected object ComponentSet_object_ConfigInfo_DDAMInfo_DDAMProg()
        {
            return AdaptorDDAMProg;
        }

        protected object ComponentSet_object_ConfigInfo_DDAMInfo_DXMLProg()
        {
            return AdaptorDXMLProg;
        }

        /// <summary>
        /// License fields start empty and their virtual setters reset them to empty, so a component
        /// that overrides neither setter reports empty strings here.
        /// </summary>
        protected object ComponentSet_AdaptorLicenseName()
        {
            return AdaptorLicenseName;
        }

        protected object ComponentSet_AdaptorLicenseDescription()
        {
            return AdaptorLicenseDescription;
        }

        #endregion
    }
}
