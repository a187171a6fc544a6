/*
 * Wraps a list of web module items, stored by reference in a public field that the constructor
 * sets.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    using System.Collections.Generic;
    using TorriMex.Studio.Program.WebClientGenerator;

    public class GenerationData
    {
        public List<PrepareAngularConfigFile.WebModuleItem> modules;
        public GenerationData(List<PrepareAngularConfigFile.WebModuleItem> setModules)
        {
            modules = setModules;
        }
    }
}
