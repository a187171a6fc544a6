/*
 * Configures log4net once per process from log4net.config.xml in the executing assembly's folder
 * and logs the path it used. ConfigureAndWatch also reloads the configuration whenever that file
 * changes.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Config;

namespace Studio.VSIntegration.Logging
{
    static class LogInitializer
    {
        private static bool isInitialized = false;

        public static void InitializeLog()
        {
            // Later calls return at once, so the file watch is set up only once.
            if (isInitialized)
            {
                return;
            }
            // read config
            string currentAssemblyDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string configFilePath = Path.Combine(currentAssemblyDirPath, "log4net.config.xml");
            XmlConfigurator.ConfigureAndWatch(new FileInfo(configFilePath));
            var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Initialized log from config file: " + configFilePath);
            isInitialized = true;
        }        

    }
}
