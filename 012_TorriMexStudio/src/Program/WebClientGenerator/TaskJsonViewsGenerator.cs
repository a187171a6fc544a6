/*
 * Holds a module name and its list of routes, replacing a null list with an empty one so
 * routesArray is never null after construction.
 */
using System.Collections.Generic;

namespace TorriMex.Studio.Program.WebClientGenerator
{

    public class TaskJsonViewsGenerator
    {
        public string module_name;
        public List<RouteInfoForJson> routesArray;
        
        public TaskJsonViewsGenerator(string moduleName, List<RouteInfoForJson> newRoutesArray)
        {
            this.module_name = moduleName;
            if (newRoutesArray == null)
            {
                this.routesArray = new List<RouteInfoForJson>();
            }
            else
            {
                this.routesArray = newRoutesArray;
            }
        }
        /// <summary>
        /// True for null, "" or whitespace such as "  ", which all mark the default module.
        /// </summary>
        public bool isDefaultModule()
        {
            return (string.IsNullOrEmpty(module_name) || string.IsNullOrWhiteSpace(module_name));
        }
    }
}
