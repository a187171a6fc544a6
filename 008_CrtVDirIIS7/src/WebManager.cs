using Microsoft.Web.Administration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace CrtVDir_IIS7
{
    /// <summary>
    /// Wraps one ServerManager for the process; every public operation edits it in memory and then
    /// calls CommitChanges to write the configuration.
    /// </summary>
    class WebManager
    {
        private const string DEF_WEB_SITE = "Default Web Site";
        private const string FORWARDSLASH = "/";

        private ServerManager serverManager;
        /// <summary>
        /// Holds the applicationHost configuration from the same ServerManager, so the handler and
        /// ISAPI/CGI edits made through it are saved by serverManager.CommitChanges.
        /// </summary>
        private Configuration appHostConfig;

        /// <summary>
        /// Constructor to initialize current object.
        /// </summary>
        public WebManager()
        {
            serverManager = new ServerManager();

            if (serverManager == null)
            {
                throw new ApplicationException("Exception in getting the Server Manager");
            }

            // Handler access policies and ISAPI/CGI restrictions are read and written here, not
            // through the site objects.
            appHostConfig = serverManager.GetApplicationHostConfiguration();

            if (appHostConfig == null)
            {
                throw new ApplicationException("Exception in getting the Application Host Configuration");
            }
        }

        /// <summary>
        /// Enables 32 Bit Application support for application pool
        /// </summary>
        /// <param name="poolName"></param>
        /// <param name="enable32BitAppOnWin64"></param>
        internal bool SetApplicationPool32BitSupport(string poolName, bool enable32BitAppOnWin64)
        {
            // Returns false instead of throwing when no pool has that name, and nothing is
            // committed in that case.
            ApplicationPool pool = FindApplicationPool(poolName);
            bool isSuccessful = false;
            if (pool != null)
            {
                pool.Enable32BitAppOnWin64 = enable32BitAppOnWin64;
                serverManager.CommitChanges();
                isSuccessful = true;
            }
            return isSuccessful;
        }

        /// <summary>
        /// Finds application pool by name
        /// </summary>
        /// <param name="poolName"></param>
        private ApplicationPool FindApplicationPool(string poolName)
        {
            ApplicationPool applicationPool = null;
            // The name match is exact and case-sensitive, so "MyPool" does not match "mypool".
            // Returns null when there is no match.
            foreach (ApplicationPool pool in serverManager.ApplicationPools)
            {
                if (pool.Name.Equals(poolName))
                {
                    applicationPool = pool;
                    break;
                }
            }
            return applicationPool;
        }

        /// <summary>
        /// creates application pool
        /// </summary>
        /// <param name="poolName"></param>
        /// <param name="frameworkVersion"></param>
        /// <param name="enable32BitApplications"></param>
        internal void CreateApplicationPool(string poolName, string frameworkVersion, bool enable32BitApplications)
        {
            // A pool that already exists is reused and has its runtime version and 32-bit flag
            // overwritten, so running this twice does not fail.
            ApplicationPool appPool = FindApplicationPool(poolName);
            if (appPool == null)
            {
                appPool = serverManager.ApplicationPools.Add(poolName);
            }

            // The runtime version is applied before the single commit below, so the pool is never
            // saved halfway configured.
            SetApplicationPoolManagedRuntimeVersion(appPool, frameworkVersion);
            appPool.Enable32BitAppOnWin64 = enable32BitApplications;
            serverManager.CommitChanges();
        }

        /// <summary>
        /// Removes application pool
        /// </summary>
        /// <param name="poolName"></param>
        internal void RemoveApplicationPool(string poolName)
        {
            ApplicationPool appPool = FindApplicationPool(poolName);
            // FindApplicationPool returns null for an unknown name, and that null is passed
            // straight to Remove.
            serverManager.ApplicationPools.Remove(appPool);
            serverManager.CommitChanges();
        }

        /// <summary>
        /// Removes application
        /// </summary>
        /// <param name="name"></param>
        /// <param name="websiteName"></param>
        internal void RemoveApplication(string name, string websiteName)
        {
            // Application paths in a site start with a slash, so "Shop" is looked up as "/Shop".
            name = FORWARDSLASH + name;
            // An empty or missing site name falls back to the default site.
            if (string.IsNullOrEmpty(websiteName))
            {
                websiteName = DEF_WEB_SITE;
            }
            Site site = serverManager.Sites[websiteName];
            if (site != null)
            {
                Application app = site.Applications[name];
                if (app != null)
                {
                    site.Applications.Remove(app);
                }
                // Commits even when the application was not found; an unknown site commits
                // nothing.
                serverManager.CommitChanges();
            }
        }

        private void SetApplicationPoolManagedRuntimeVersion(ApplicationPool pool, string frameworkVersion)
        {
            // "None" and an empty value both become an empty ManagedRuntimeVersion, which gives a
            // pool with no managed code. Any other text is stored as given.
            if (string.IsNullOrEmpty(frameworkVersion) || frameworkVersion.Equals("None"))
            {
                pool.ManagedRuntimeVersion = "";
            }
            else
            {
                pool.ManagedRuntimeVersion = frameworkVersion;
            }
        }

        /// <summary>
        /// Set framework
        /// </summary>
        /// <param name="applicationpoolName"></param>
        /// <param name="frameworkVersion"></param>
        internal void SetApplicationPoolFrameworkVersion(string applicationpoolName, string frameworkVersion)
        {
            ApplicationPool appPool = FindApplicationPool(applicationpoolName);
            if (appPool != null)
            {
                SetApplicationPoolManagedRuntimeVersion(appPool, frameworkVersion);
                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Creates a new application
        /// </summary>
        /// <param name="applicationName"></param>
        /// <param name="path"></param>
        /// <param name="applicationPoolName"></param>
        internal void CreateApplication(string applicationName, string path, string applicationPoolName)
        {
           // Always adds under the default site, and Add is called without checking whether the
           // path already exists.
           Application app = serverManager.Sites[DEF_WEB_SITE].Applications.Add("/" + applicationName, path);
           // If no pool name is given, the application keeps the pool that Add assigned to it.
           if (!string.IsNullOrEmpty(applicationPoolName))
           {
              app.ApplicationPoolName = applicationPoolName;
           }
           serverManager.CommitChanges();
        }
        /// <summary>
        /// Creates or updates a virtual directory
        /// </summary>
        /// <param name="virDirAlias">Alias of the virtual directory</param>
        /// <param name="virDirPath">Physical path to map</param>
        /// <param name="permissions">Permissions to grant</param>
        protected internal void CreateVirtualRoot(string virDirAlias, string virDirPath, Int32 permissions)
        {
            if (virDirAlias != null)
            {
                VirtualDirectoryCollection virDirCol = null;
                VirtualDirectory virDir = null;

                // Aliases are stored with a leading slash, so "docs" and "/docs" refer to the same
                // directory.
                if (!virDirAlias.StartsWith(FORWARDSLASH))
                {
                    virDirAlias = virDirAlias.Insert(0, FORWARDSLASH);;
                }

                virDirCol = GetVirtualDirectoryCollection();
                virDir = GetVirtualDirectory(virDirCol, virDirAlias);
            
                if (virDir == null)
                {
                    //Create and virtual directory
                    virDirCol.Add(virDirAlias, virDirPath);
                }
                else
                {
                    // Update the physical path information
                    virDir.SetAttributeValue("physicalPath", virDirPath);
                }

                // The policy goes on the location "Default Web Site/<alias>" and is saved by the
                // same commit as the directory change.
                SetHandlerAccessPolicy(virDirAlias, permissions);

                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Deletes a virtual directory
        /// </summary>
        /// <param name="virDirAlias">Alias of the virtual directory to delete</param>
        protected internal void DeleteVirtualRoot(string virDirAlias)
        {
            if (virDirAlias != null)
            {
                VirtualDirectoryCollection virDirCol = null;
                VirtualDirectory virDir = null;

                if (!virDirAlias.StartsWith(FORWARDSLASH))
                {
                    virDirAlias = virDirAlias.Insert(0, FORWARDSLASH); ;
                }

                virDirCol = GetVirtualDirectoryCollection();
                virDir = GetVirtualDirectory(virDirCol, virDirAlias);

                if (virDir != null)
                {
                    virDirCol.Remove(virDir);
                }
                DeleteHandlerAccessPolicy(virDirAlias);
                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Creates or updates an ISAPI/CGI path information
        /// </summary>
        /// <param name="isapiCgiPath">The full ISAPI/CGI physical path</param>
        /// <param name="isapiCgiDesc">User friendly description for the extension</param>
        /// <param name="isapiCgiAllowed">Determines if ISAPI/CGI is allowed or not</param>
        protected internal void CreateIsapiCGIRestrictions(string isapiCgiPath, string isapiCgiDesc, bool isapiCgiAllowed)
        {

            // A null path or description does nothing. There is no default description.
            if (isapiCgiPath != null && isapiCgiDesc != null)
            {
                ConfigurationElementCollection section = null;
                ConfigurationElement element = null;

                // Get the ISAPI/CGI restrictions

                section = GetConfigurationElementCollection();

                // The lookup is an exact, case-sensitive match on the path, so a path spelled with
                // different case adds a second entry.
                element = GetConfigurationElement(section, isapiCgiPath);

                if (element == null)
                {
                    //Create and new element
                    element = section.CreateElement("add");
                    element.SetAttributeValue("path", isapiCgiPath);
                    section.Add(element);
                }
                else
                {
                    // Update the path information
                    element.SetAttributeValue("path", isapiCgiPath);
                }

                // Update the description and allowed/disallowed fields

                element.SetAttributeValue("description", isapiCgiDesc);

                // Stored as a boolean attribute. When the argument is omitted on the command line,
                // it is false.
                element.SetAttributeValue("allowed", isapiCgiAllowed);

                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Deletes an ISAPI/CGI extention restriction
        /// </summary>
        /// <param name="isapiCgiPath">Full path to the ISAPI/CGI module</param>
        protected internal void DeleteIsapiCGIRestrictions(string isapiCgiPath)
        {
            if (isapiCgiPath != null)
            {
                ConfigurationElementCollection section = null;
                ConfigurationElement element = null;

                // Get the ISAPI/CGI restrictions

                section = GetConfigurationElementCollection();

                element = GetConfigurationElement(section, isapiCgiPath);

                if (element != null)
                {
                    section.Remove(element);
                }
                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Returns 0 when the alias is free, -999 for a forbidden character, -888 if it exists with
        /// a different physical path, and -777 if it exists with the same path. Callers match these
        /// codes to the constants in CrtVDir_IIS7.
        /// </summary>
        protected internal int ValidateAliasName(string aliasname, string VirDirectoryPath, string TempDirPath)
        {
            // The character check runs before the null check below, so a null alias throws here
            // instead of reaching it.
            if (aliasname.Contains(FORWARDSLASH) || aliasname.Contains(@"\") || aliasname.Contains(@"?")
                || aliasname.Contains(@";") || aliasname.Contains(@":") || aliasname.Contains(@"@") || aliasname.Contains(@"&") || aliasname.Contains(@"=") || aliasname.Contains(@"+")
                ||aliasname.Contains(@"$") || aliasname.Contains(@",") || aliasname.Contains(@"|") || aliasname.Contains(@"""") || aliasname.Contains(@"<") || aliasname.Contains(@">") || aliasname.Contains(@"*"))
            {
                return -999;
            }
            if (aliasname != null)
            {
                VirtualDirectoryCollection virDirCol = null;
                VirtualDirectory virDir = null;
                if (!aliasname.StartsWith(FORWARDSLASH))
                {
                    aliasname = aliasname.Insert(0, FORWARDSLASH);
                }
                virDirCol = GetVirtualDirectoryCollection();
                virDir = GetVirtualDirectory(virDirCol, aliasname);
                if (virDir != null)
                {
                    string physicalPath = virDir.PhysicalPath;
                    // The path comparison ignores case, so "C:\Web" and "c:\web" count as the same
                    // directory.
                    bool sameVdirPath = physicalPath.Equals(VirDirectoryPath, StringComparison.InvariantCultureIgnoreCase);
                    if (!sameVdirPath)
                    {
                        // Appends UTF-16 text to the target file. An alias "docs" mapped to C:\A
                        // is written as "docs -> C:\A*", with "*" ending each record.
                        TextWriter textWriterOBJ = new StreamWriter(TempDirPath, true, ASCIIEncoding.Unicode);
                        if (aliasname.StartsWith(FORWARDSLASH))
                        {
                            aliasname = aliasname.Remove(0, 1);
                        }
                        textWriterOBJ.Write(aliasname + " -> " + physicalPath + "*");
                        textWriterOBJ.Close();
                        return -888;
                    }
                    else
                    {
                        // The target file is still created or opened for the same-path case, but
                        // nothing is written to it.
                        TextWriter textWriterOBJ = new StreamWriter(TempDirPath, true, ASCIIEncoding.Unicode);
                        textWriterOBJ.Close();
                        return -777;
                    }

                }
            }
            return 0;
        }


        /// <summary>
        /// Sets HandlerAccessPolicy for a given virtual directory depending on user specified permission
        /// </summary>
        /// <param name="virDirAlias">Virtual directory alias</param>
        /// <param name="permissions">User specified permission</param>
        private void SetHandlerAccessPolicy(string virDirAlias, Int32 permissions)
        {
            // Get the accesspolicy level based the permissions
            string accessPolicy = BuildAccessPolicyStr(permissions);
            
            // Builds the location path by plain concatenation: alias "/docs" becomes "Default Web
            // Site/docs", which is why callers must add the leading slash first.
            string siteName = DEF_WEB_SITE;
            siteName = siteName + virDirAlias;

            // Update the access poilocy level on the handler collection
            ConfigurationSection handlerSection = appHostConfig.GetSection("system.webServer/handlers", siteName);
            // Permissions with none of the known bits give an empty accessPolicy string.
            handlerSection.SetAttributeValue("accessPolicy", accessPolicy);
        }

        /// <summary>
        /// Reset access policy for a given virtual directory to its default value
        /// </summary>
        /// <param name="virDirAlias">Virtual directory alias</param>
        private void DeleteHandlerAccessPolicy(string virDirAlias)
        {
            string siteName = DEF_WEB_SITE;
            siteName = siteName + virDirAlias;

            // Delete accesspolicy attribute from location tag in applicationHost.config
            appHostConfig.RemoveLocationPath(siteName);
        }

        /// <summary>
        /// Builds the HandlerAccessPolicy string depending on the given permission
        /// HandlerPolicyStr to given permission
        /// 1  = Read                            -> Read
        /// 4  = Execute                         -> Execute
        /// 512 = Script                         -> Script
        /// Combined permissions give the matching policies separated by ", "
        /// </summary>
        /// <param name="permissions"></param>
        /// <returns>string handlerPolicy</returns>
        private string BuildAccessPolicyStr(Int32 permissions)
        {
            // Only bits 1, 4 and 512 are read, and other bits are ignored. For example, 517
            // (1+4+512) gives "Read, Execute, Script", and 0 gives "".
            string accessPolicy = "";
            
            // Determine access policy based on the permission bits
            if ((permissions & 1) != 0)
            {
                accessPolicy = accessPolicy + "Read, ";
            }

            if ((permissions & 4) != 0)
            {
                accessPolicy = accessPolicy + "Execute, ";
            }

            if ((permissions & 512) != 0)
            {
                accessPolicy = accessPolicy + "Script, ";
            }

            if (accessPolicy.Length > 0)
            {
                // Strips the trailing ", " left by the last flag that was appended.
                accessPolicy = accessPolicy.Substring(0, accessPolicy.Length - 2);
            }

            return accessPolicy;
        }

        /// <summary>
        /// Gets the ConfigurationElementCollection reference for ISAPI/CGI restriction section
        /// </summary>
        private ConfigurationElementCollection GetConfigurationElementCollection()
        {
            ConfigurationSection isapiCgiSection = appHostConfig.GetSection("system.webServer/security/isapiCgiRestriction");
            return isapiCgiSection.GetCollection();
        }

        /// <summary>
        /// Gets the reference to a ConfigurationElement for an ISAPI/CGI restriction
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="isapiCgiPath">The full path to ISAPI/CGI</param>
        /// <returns>ConfigurationElement object</returns>
        private ConfigurationElement GetConfigurationElement(ConfigurationElementCollection collection, string isapiCgiPath)
        {
            ConfigurationElement element = null;
            ConfigurationElement element_temp = null;
            string itemPath;

            int count;

            for (count = 0; count < collection.Count; count++)
            {
                element_temp = collection[count];

                // An entry without a path attribute makes ToString throw here.
                itemPath = element_temp.GetAttributeValue("path").ToString();

                // Compare the UNC path of the given ISAPI/CGI restriction with the paths in the list
                if (itemPath.Equals(isapiCgiPath))
                {
                    break;
                }
            }

            // If the loop ends without a break, count equals Count and null is returned.
            if (count < collection.Count)
            {
                element = collection[count];
            }

            return element;
        }

        /// <summary>
        /// Gets reference to Default Web Site's virtual directory collection
        /// </summary>
        /// <returns>VirtialDirectory Collection</returns>
        private VirtualDirectoryCollection GetVirtualDirectoryCollection()
        {
            VirtualDirectoryCollection virDirCol = null;

            // Get the Virtual Directory Collection reference for the Default Web Site

            Application app = serverManager.Sites[DEF_WEB_SITE].Applications[0];

            if (app == null)
            {
                throw new ApplicationException("Exception in getting the Default Web Site");
            }

            virDirCol = app.VirtualDirectories;

            return virDirCol;
        }

        /// <summary>
        /// Gets the reference for a VirtualDirectory based on the given alias
        /// </summary>
        /// <param name="virDirCol">The virtual directory collection to search</param>
        /// <param name="alias">The virtual directory alias</param>
        /// <returns>VirtialDirectory reference</returns>
        private VirtualDirectory GetVirtualDirectory(VirtualDirectoryCollection virDirCol, string alias)
        {
            VirtualDirectory virDir = null;
            VirtualDirectory virDir_temp = null;
            string itemPath;

            int count;

            for (count = 0; count < virDirCol.Count; count++)
            {
                virDir_temp = virDirCol[count];

                itemPath = virDir_temp.GetAttributeValue("path").ToString();

                // Campare the Virtual directory path exists
                if (itemPath.Equals(alias, StringComparison.InvariantCultureIgnoreCase))
                {
                    break;
                }
            }

            if (count < virDirCol.Count)
            {
                virDir = virDirCol[count];
            }

            return virDir;
        }

        /// <summary>
        /// Starts or Stops Default Web Site
        /// </summary>
        /// <param name="serverCommand">1 = Start, 2 = Stop</param>
        protected internal void ApplyServerCommand(Int32 serverCommand)
        {
            // Determine Default web site Id
            int defWebSiteId = 1;
            Site defWebSite = null;

            foreach (Site site in serverManager.Sites)
            {
                if (site.Id == defWebSiteId)
                {
                    defWebSite = site;
                    break;
                }
            }

            if (defWebSite != null)
            {
                // Only 1 (start) and 2 (stop) have an effect. Other values, or a missing site, do
                // nothing except commit.
                switch (serverCommand)
                {
                    case 1:
                        defWebSite.Start();
                        break;

                    case 2:
                        defWebSite.Stop();
                        break;
                }
            }

            serverManager.CommitChanges();
        }

        /// <summary>
        /// Set HandlerAccessPolicy for a given alias path
        /// </summary>
        /// <param name="directory">Virtual directory alias</param>
        /// <param name="permissions">User specified permission</param>
        protected internal void SetPermissions(string directory, Int32 permissions)
        {
            if (directory != null)
            {

                if (!directory.StartsWith(FORWARDSLASH))
                {
                    directory = directory.Insert(0, FORWARDSLASH); ;
                }

                SetHandlerAccessPolicy(directory, permissions);

                serverManager.CommitChanges();
            }
        }
    }
}
