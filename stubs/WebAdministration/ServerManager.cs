// Stand-in for Microsoft.Web.Administration.ServerManager (IIS 7), which is not served here and
// whose server can't be had. The server's configuration is an applicationHost.config XML file:
// the environment variable IIS_APPHOST_CONFIG gives its path, else the sample applicationHost.config
// in the program's folder is used. CommitChanges writes the file back.
using System;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager
    {
        private const string CONFIG_PATH_SETTING = "IIS_APPHOST_CONFIG";

        private readonly string configPath;
        private readonly XDocument document;

        public ServerManager()
        {
            configPath = Environment.GetEnvironmentVariable(CONFIG_PATH_SETTING);
            if (string.IsNullOrEmpty(configPath))
            {
                configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationHost.config");
            }
            document = XDocument.Load(configPath);
        }

        public ApplicationPoolCollection ApplicationPools
        {
            get { return new ApplicationPoolCollection(Configuration.GetOrAdd(document.Root, "system.applicationHost/applicationPools")); }
        }

        public SiteCollection Sites
        {
            get { return new SiteCollection(Configuration.GetOrAdd(document.Root, "system.applicationHost/sites")); }
        }

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration(document);
        }

        public void CommitChanges()
        {
            document.Save(configPath);
        }
    }
}
