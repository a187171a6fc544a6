/*
 * Contract for the editor's data: the project path, the current element, lookup by section and
 * key, lookup of an element by category and name, and two variable resolvers.
 */
using EnvironmentEditorLib.DataFileHelpers;
using EnvironmentEditorLib.EnvironmentData;
namespace EnvironmentEditorLib
{
   public interface IEnvironmentEditorData
    {
       string ProjectPath { get; set; }
       string GetValue(string sectionName, string key);
       IEnvironmentElementEx CurrentElement { get; set; }
       IEnvironmentElement GetEnvironmentElementByElementName(string categoryName, string elementName);
       string GetResolvedVariable(string key);

       string GetResolvedVariableWithNoReplace(string key);
    }
}
