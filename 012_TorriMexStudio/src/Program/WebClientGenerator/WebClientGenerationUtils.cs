/*
 * Tells whether the Angular workspace in webProjectFolder already defines a project named
 * webProjectName, by parsing angular.json. Returns false when the file is absent or has no
 * "projects" key.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using TorriMex.Studio.Utils;



namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class WebClientGenerationUtils
    {
        public static bool IsApplicationGenerated(string webProjectFolder, string webProjectName)
        {
            string angularCliFile = webProjectFolder + @"\angular.json";
            if (File.Exists(angularCliFile))
            {
                Dictionary<string, object> config;
                config = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(angularCliFile));
                if (config.ContainsKey("projects"))
                {
                    // JavaScriptSerializer gives JSON objects as Dictionary<string, object>, so
                    // the cast reads the projects map.
                    return ((Dictionary<string, object>)config["projects"]).ContainsKey(webProjectName);
                }
            }
            return false;
        }
    }
}
