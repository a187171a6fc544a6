namespace Torrimex.iBolt.Common.DataTypes
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using Torrimex.iBolt.Common.Utilities;
    using Torrimex.iBolt.Common;

    /// <summary>
    /// Exposes one ResourceManager built lazily from this assembly, languages.dll beside it and the
    /// add-on UI library folders.
    /// </summary>
    public class ComponentResources
    {
        #region Static Fields

        /// <summary>
        /// The _resource manager.
        /// </summary>
        private static ResourceManager _resourceManager;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                // Built on first use and cached; the check is not locked, so two threads may each
                // build one and the last stored wins.
                return _resourceManager
                       ??
                       (_resourceManager =
                        ResourceManagerComposer.Create(
                            new AssemblyCatalog(Assembly.GetExecutingAssembly()),
                            new AssemblyCatalog(GetLocalAssemblyPath("languages.dll")),
                            GetAddonFolderCatalog()));
            }
        }

        /// <summary>
        /// Returns a catalog with all the dlls located in the addons/adaptors/ ui/{AddOnId}/lib.
        /// </summary>
        /// <returns></returns>
        private static AggregateCatalog GetAddonFolderCatalog()
        {
            var aggregatedCatalog = new AggregateCatalog();

            // Without an add-on folder path the catalog is empty and the other sources still
            // apply.
            if (string.IsNullOrEmpty(Utils.GetAddOnAdaptorsFolderPath()))
            {
                return aggregatedCatalog;
            }

            // Only subfolders that have a ui\lib directory are scanned.
            var uiLibFolders =
                Directory.EnumerateDirectories(Utils.GetAddOnAdaptorsFolderPath()).Select(
                    addOnFolder => Path.Combine(addOnFolder, @"ui\lib")).Where(Directory.Exists);

            SafeGetDirectoryCatalog(uiLibFolders.ToArray(), aggregatedCatalog);
            return aggregatedCatalog;
        }

        private static void SafeGetDirectoryCatalog(string[] directories, AggregateCatalog catalog)
        {
            foreach (var folder in directories)
            {
                try
                {
                    // Might throw an exception if there is a Dll that is not in .net Dll format.
                    var addonFolderCatalog = new DirectoryCatalog(folder, "*.dll");
                    // If we have none ComposablePart Dlls in the addon folder the catalog.Parts will throw a ReflectionTypeLoadException for one of the dlls
                    if (addonFolderCatalog.Parts.ToList().Any())
                    {
                        catalog.Catalogs.Add(addonFolderCatalog);
                    }
                }
                catch (ReflectionTypeLoadException)
                {
                }
                catch (BadImageFormatException)
                {
                }

                
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the local assembly path.
        /// </summary>
        /// <param name="assemblyName">
        /// Name of the assembly.
        /// </param>
        /// <returns>
        /// The path <see cref="string"/>
        /// </returns>
        private static string GetLocalAssemblyPath(string assemblyName)
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // GetDirectoryName gives null for a root path; an empty path is then returned.
            if (path == null)
            {
                return string.Empty;
            }

            return Path.Combine(path, assemblyName);
        }

        #endregion
    }
}
