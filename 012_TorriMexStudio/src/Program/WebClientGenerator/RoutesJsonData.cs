/*
 * Collects route data per web module, keyed by module name, and writes it to routes.json. The
 * constructor seeds the default module under the empty key, and addItemToWebModulesTable creates
 * or extends a module's entry. SerializeRouteMapForModules first prunes the table through
 * fillerRoutes and then serializes the remaining values, so pruned entries stay removed from this
 * instance.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class RoutesJsonData
    {
        public Dictionary<string, TaskJsonViewsGenerator> webRoutesTable = new Dictionary<string, TaskJsonViewsGenerator>();

        public RoutesJsonData()
        { 
            addItemToWebModulesTable("", null);
        }

        public TaskJsonViewsGenerator getDefaultModule()
        {
            TaskJsonViewsGenerator defaultModule = null;
            webRoutesTable.TryGetValue("", out defaultModule);
            return defaultModule;
        }
 
        public TaskJsonViewsGenerator addItemToWebModulesTable(string itemModuleName, List<RouteInfoForJson> newRoutesArray)
        {
            TaskJsonViewsGenerator webModuleInfo = null;
           
            // A new module takes newRoutesArray as given. An existing module gains only the routes
            // it does not already contain, as judged by Contains.
            if (!webRoutesTable.TryGetValue(itemModuleName, out webModuleInfo))
            {
                webModuleInfo = new TaskJsonViewsGenerator(itemModuleName, newRoutesArray);
                webRoutesTable[itemModuleName] = webModuleInfo;
            }
            else
            if( newRoutesArray != null )
            {
                foreach( var item in newRoutesArray )
                if (!webModuleInfo.routesArray.Contains(item))
                    webModuleInfo.routesArray.Add(item);
            }
            return webModuleInfo;
        }

        private void fillerRoutes(int RouteItemId)
        {
            List<string> keysToRemove = new List<string>();
            // -2 keeps only the default module and -1 keeps everything. Any other value is taken
            // as a folder isn whose web module alone is kept, and an unknown folder removes
            // nothing. In that last case the default module is also removed unless its name
            // matches.
            if (RouteItemId == -2)//all the projects
            {
                foreach (var item in webRoutesTable.Values)
                {
                    if (!item.isDefaultModule())// need to preserve the default module
                    {
                        keysToRemove.Add(item.module_name);
                    }
                }
            }
            else 
            if (RouteItemId != -1)
            {
                var folder = (Folder)ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.ByIsn(RouteItemId);
                if (folder != null)
                {
                    foreach (var item in webRoutesTable.Values)
                    {
                        if (!item.module_name.Equals(folder.CalcWebModuleName()))
                        {
                            keysToRemove.Add(item.module_name);
                        }
                    }
                }
                
            }

            // Keys are collected first and removed afterwards because a Dictionary cannot change
            // while its Values are being enumerated.
            foreach (var key in keysToRemove)
            webRoutesTable.Remove(key);
        
        }
        
        public void SerializeRouteMapForModules(int RouteItemId, string inputDir)
        {
           fillerRoutes(RouteItemId);
           JavaScriptSerializer js = new JavaScriptSerializer();
           var myList = new List<TaskJsonViewsGenerator>(webRoutesTable.Values);
           string myJson = js.Serialize(myList);
           WriteJsonToFile.WriteJsonDataToJsonFile(inputDir + @"\routes.json", myJson);
        }

    }
}
