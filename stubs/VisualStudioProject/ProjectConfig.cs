// Stand-in for the Visual Studio project framework: the project's build configurations.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// One configuration (Debug, Release ...) of a project.
    /// </summary>
    [ComVisible(true)]
    public class ProjectConfig : IVsCfg
    {
        internal ProjectConfig(ProjectNode project, string configName)
        {
            ProjectMgr = project;
            ConfigName = configName;
        }

        public ProjectNode ProjectMgr { get; private set; }

        public string ConfigName { get; private set; }

        public int get_DisplayName(out string pbstrDisplayName)
        {
            pbstrDisplayName = ConfigName;
            return VSConstants.S_OK;
        }

        public int get_IsDebugOnly(out int pfIsDebugOnly)
        {
            pfIsDebugOnly = 0;
            return VSConstants.S_OK;
        }

        public int get_IsReleaseOnly(out int pfIsReleaseOnly)
        {
            pfIsReleaseOnly = 0;
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// The configurations the project file names in its Configuration conditions (Debug when it
    /// names none).
    /// </summary>
    internal class ConfigProvider : IVsCfgProvider
    {
        private readonly ProjectNode project;
        private readonly Dictionary<string, ProjectConfig> configs = new Dictionary<string, ProjectConfig>();

        public ConfigProvider(ProjectNode project)
        {
            this.project = project;
        }

        private List<string> ConfigNames
        {
            get
            {
                List<string> names;
                if (project.BuildProject != null && project.BuildProject.ConditionedProperties.TryGetValue("Configuration", out names) && names.Count > 0)
                {
                    return names.Distinct().ToList();
                }
                return new List<string> { "Debug" };
            }
        }

        /// <summary>
        /// With celt 0 only the count is returned in pcActual.
        /// </summary>
        public int GetCfgs(uint celt, IVsCfg[] a, uint[] pcActual, uint[] prgfFlags)
        {
            List<string> names = ConfigNames;
            if (celt == 0 || a == null)
            {
                if (pcActual != null && pcActual.Length > 0)
                {
                    pcActual[0] = (uint)names.Count;
                }
                return VSConstants.S_OK;
            }
            uint count = 0;
            foreach (string name in names.Take((int)celt))
            {
                ProjectConfig config;
                if (!configs.TryGetValue(name, out config))
                {
                    config = new ProjectConfig(project, name);
                    configs.Add(name, config);
                }
                a[count++] = config;
            }
            if (pcActual != null && pcActual.Length > 0)
            {
                pcActual[0] = count;
            }
            return VSConstants.S_OK;
        }
    }
}
