using System;
using System.IO;
using MgWCFHelper;

namespace MgWCFHelperExample
{
    /// <summary>
    /// Does the host's part: checks whether the client endpoint of source.config already stands in
    /// dest.config, then merges it in. Usage: MgWCFHelperExample.exe [source.config dest.config]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string source = args.Length == 2 ? args[0] : Path.Combine(dir, "source.config");
            string dest = args.Length == 2 ? args[1] : Path.Combine(dir, "dest.config");

            IMgWcfHelper helper = new MgWcfHelper();
            Console.WriteLine("CheckConfigurationExists: " + helper.CheckConfigurationExists(source, dest));
            Console.WriteLine("MergeConfigFiles: " + helper.MergeConfigFiles(source, dest, true));
            Console.WriteLine("CheckConfigurationExists: " + helper.CheckConfigurationExists(source, dest));
        }
    }
}
