// Stand-in for System.GACManagedAccess, the managed wrapper of the Windows Fusion GAC API
// (IAssemblyCacheEnum, IAssemblyCache.QueryAssemblyInfo). Windows' API is not here: this walks
// Mono's GAC folder instead (<gac>/<Name>/<Version>_<Culture>_<PublicKeyToken>/<Name>.dll).
// Only the members that SeldaNex calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.GACManagedAccess
{
    internal static class MonoGac
    {
        /// <summary>
        /// Mono's GAC sits beside its profile folder: /usr/lib/mono/4.5/mscorlib.dll gives /usr/lib/mono/gac.
        /// </summary>
        internal static String Folder
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(Object).Assembly.Location)), "gac"); }
        }
    }

    /// <summary>
    /// Enumerates the display names of the assemblies in the GAC, all of them or those of one simple name.
    /// </summary>
    public class AssemblyCacheEnum
    {
        private readonly Queue<String> names = new Queue<String>();

        public AssemblyCacheEnum(String assemblyName)
        {
            String gac = MonoGac.Folder;
            if (!Directory.Exists(gac))
            {
                return;
            }
            String[] nameFolders = assemblyName == null ? Directory.GetDirectories(gac) : new String[] { Path.Combine(gac, assemblyName) };
            Array.Sort(nameFolders, StringComparer.OrdinalIgnoreCase);
            foreach (String nameFolder in nameFolders)
            {
                if (!Directory.Exists(nameFolder))
                {
                    continue;
                }
                String name = Path.GetFileName(nameFolder);
                foreach (String versionFolder in Directory.GetDirectories(nameFolder))
                {
                    String[] parts = Path.GetFileName(versionFolder).Split('_');
                    if (parts.Length == 3 && File.Exists(Path.Combine(versionFolder, name + ".dll")))
                    {
                        names.Enqueue(String.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}", name, parts[0], parts[1].Length == 0 ? "neutral" : parts[1], parts[2]));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next display name, or null at the end.
        /// </summary>
        public String GetNextAssembly()
        {
            return names.Count > 0 ? names.Dequeue() : null;
        }
    }

    public static class AssemblyCache
    {
        /// <summary>
        /// Returns the path of the GAC file of a display name ("Name, Version=..., Culture=..., PublicKeyToken=...").
        /// </summary>
        public static String QueryAssemblyInfo(String assemblyName)
        {
            String[] fields = assemblyName.Split(',');
            String name = fields[0].Trim();
            String version = "", culture = "", token = "";
            for (int i = 1; i < fields.Length; i++)
            {
                String[] pair = fields[i].Split('=');
                if (pair.Length != 2)
                {
                    continue;
                }
                String key = pair[0].Trim(), value = pair[1].Trim();
                if (key == "Version")
                {
                    version = value;
                }
                else if (key == "Culture")
                {
                    culture = value == "neutral" ? "" : value;
                }
                else if (key == "PublicKeyToken")
                {
                    token = value;
                }
            }
            String path = Path.Combine(Path.Combine(Path.Combine(MonoGac.Folder, name), version + "_" + culture + "_" + token), name + ".dll");
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(assemblyName + " is not in the GAC", path);
            }
            return path;
        }
    }
}
