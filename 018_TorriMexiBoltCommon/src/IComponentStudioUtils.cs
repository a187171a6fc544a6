using System.Collections.Generic;
using EnvironmentEditorLib.EnvironmentData;
using Torrimex.iBolt.Common.Interfaces;
using Torrimex.iBolt.Common.StudioError;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// A ShowExpressionEditor call with only the expression binds to the first overload, because
    /// the second requires includeFlowContextVars. IsReference takes its result by ref, so it may
    /// replace the caller's instance. TextSearch takes its result by value, so it can only change
    /// the object passed in. GetMagicINIParameterByPath takes the same section-and-key pair as
    /// IEnvironmentEditorData.GetValue.
    /// </summary>
    public interface IComponentStudioUtils
    {
        /// <summary>
        /// Has a setter in the contract, so any holder of this interface can change the design-mode
        /// flag.
        /// </summary>
        bool IsStudioInDesignMode { get; set; }

        /// <summary>
        /// Show expression editor
        /// </summary>
        void ShowExpressionEditor(iBExpressionExt expression, bool isTrigger = false, string componentName = "", string groupName = "", string lableName = "");
        /// <summary>
        /// Show expression editor
        /// </summary>
        void ShowExpressionEditor(iBExpressionExt expression, bool includeFlowContextVars, bool isTrigger = false, string componentName = "", string groupName = "", string lableName = "");

        /// <summary>
        /// Show picklist (currently resources picklist)
        /// </summary>
        void ShowPickList(iBExpressionExt expression, PickListFilterExt picklistFilter);

        /// <summary>
        /// Get specific object's expression display
        /// </summary>
        /// <param name="expression">expression to parse</param>
        /// <param name="isPickList">flag indicating that this is a resource pickList expression</param>
        /// <returns>display value</returns>
        string GetExpressionDisplay(string expression, bool isPickList = false);

        /// <summary>
        /// Set specific object's development expression - update the package if find a renamed object
        /// </summary>
        /// <param name="expression">expression to set</param>
        /// <returns>True if expression is valid</returns>
        string SetDevelopmentExpression(string expression, iBExpressionExt iBExpression = null, bool isPickList = false);

        /// <summary>
        /// Get list of environment elements based on the specified DataFileType
        /// </summary>
        /// <param name="repoType">Data File Type</param>
        /// <param name="elementTypeId">element type Id</param>
        /// <returns>List of environment elements</returns>
        List<IEnvironmentElement> GetEnvElemetsByPath(EnvironmentDataFileType repoType, int elementTypeId);

        /// <summary>
        /// Get data of a resource elem, across all environments
        /// If there's a difference in one of the env's, return "MixedValues" as the val for that property's key 
        /// </summary>
        /// <param name="resourceName">resource Name</param>
        /// <returns>dictionary with property name as key and value</returns>
        Dictionary<string, string> GetResourceDataByName(string resourceName);

        /// <summary>
        /// Get data of a service elem, across all environments
        /// If there's a difference in one of the env's, return "MixedValues" as the val for that property's key 
        /// </summary>
        /// <param name="serviceName">service Name</param>
        /// <returns>dictionary with property name as key and value</returns>
        Dictionary<string, string> GetServiceDataByName(string serviceName);

        /// <summary>
        /// Get value based on specific Section and node
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="key">key for the section</param>
        /// <returns> value of the key</returns>
        string GetMagicINIParameterByPath(string sectionName, string key);

        /// <summary>
        /// Show File Dialog
        /// </summary>
        /// <param name="basePath"> base path</param>
        /// <param name="fileName">file name</param>
        /// <param name="filter">File type filter</param>
        string ShowFileDialog(string basePath, string fileName, string filter);

        /// <summary>
        /// Validate an object and return the errors collection
        /// </summary>
        /// <param name="errorTaskToUse">current instance of StudioErrorTask</param>
        /// <param name="expression">Current iBExpression</param>
        /// <returns>The errors collection</returns>
        List<StudioErrorTask> ValidateObj(StudioErrorTask errorTaskToUse, iBExpressionExt expression);

        /// <summary>
        /// Check if an object is reference
        /// </summary>
        bool IsReference(ref Torrimex.iBolt.Common.FindReference.FindReferenceResult findRefResult, string tag, iBExpressionExt expression);

        /// <summary>
        /// Check if an object is found in the search
        /// </summary>
        bool TextSearch(Torrimex.iBolt.Common.TextSearch.TextSearchResult txtSearchResult, Torrimex.iBolt.Common.TextSearch.TextSearchData txtSearchData, iBExpressionExt expression);

        /// <summary>
        /// Takes the extended element type, the one that exposes the Properties collection.
        /// </summary>
        Dictionary<string, string> GetResourceProperties(EnvironmentEditorLib.EnvironmentData.IEnvironmentElementEx resourceData);

        /// <summary>
        /// Trigger variant that takes an existing string dictionary instead of an element.
        /// </summary>
        Dictionary<string, string> GetResourcePropertiesForTrigger(Dictionary<string, string> resourceData);

        /// <summary>
        /// The database resource is looked up by its name only.
        /// </summary>
        Torrimex.iBolt.Common.Utilities.DatabaseResourceManager GetDataBaseResourceManager(string dbResourceName);

        /// <summary>
        /// Same signature as IEnvironmentEditorData.GetResolvedVariable.
        /// </summary>
        string GetResolvedVariable(string key);
        /// <summary>
        /// Callers receive only the IWaitDialog contract, never a concrete dialog type.
        /// </summary>
        IWaitDialog GetWaitDialog();

    }
}
