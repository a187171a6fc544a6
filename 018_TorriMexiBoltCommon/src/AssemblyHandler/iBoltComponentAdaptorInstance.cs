/*
 * Loads component adaptor assemblies by path and creates objects from them through reflection,
 * returning them as the common config, build, validation, search and metadata interfaces. Each
 * factory first resolves the assembly with GetAssemblyInstance, which reuses an assembly already
 * loaded in the AppDomain under the same simple name and otherwise loads the file. It then
 * constructs the named type with the arguments that use needs. A bool is passed for trigger or
 * plain components and an Int32 for DDAM ones, so the runtime argument type decides which public
 * constructor overload binds. Factories that go through CreateInstance log and show an error on
 * failure; the others let exceptions propagate.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using Torrimex.iBolt.Common.Interfaces;
using Torrimex.iBolt.Common.StudioError;
using System.Xml.Serialization;
using Torrimex.iBolt.Common.Logger;
using Torrimex.iBolt.Common.Controls;
using Torrimex.iBolt.Common.Resources;
using Torrimex.iBolt.Common.TextSearch;
using Torrimex.iBolt.Common.FindReference;

namespace Torrimex.iBolt.Common.AssemblyHandler
{
    /// <summary>
    /// this class is used to invoke methods form the ibold component adaptor (using reflection) 
    /// this methods are invoked when interacting with ibolt components.
    /// </summary>
    public class iBoltComponentAdaptorInstance
    {
        /// <summary>
        /// Passes two bool arguments, so the adaptor type needs a public constructor taking (bool,
        /// bool). The direct cast throws InvalidCastException if the created object does not
        /// implement IComponentConfig.
        /// </summary>
        public static Torrimex.iBolt.Common.IComponentConfig GetComponentAdaptor_Config(string dllPath, string instanceClassName, bool isTrigger, bool dirrectMapping)
        {
            Object[] args = { isTrigger, dirrectMapping };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);
            if (assemblyInstance != null)
            {
                var instance = CreateInstance(assemblyInstance, instanceClassName, args);
                if (instance != null)
                {
                    return (Torrimex.iBolt.Common.IComponentConfig)instance;
                }
            }
            return null;
        }

        /// <summary>
        /// The type name is matched ignoring case, and only a public instance constructor matching
        /// args can bind. Assembly.CreateInstance returns null when no type has that name. A
        /// throwing or unmatched constructor is logged with its innermost exception, reported in a
        /// message box, and turned into null.
        /// </summary>
        public static object CreateInstance(Assembly assemblyInstance, string instanceClassName, object[] args = null)
        {
            {
                try
                {
                    return assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, args, null, null);
                }
                catch (Exception ex)
                {
                    string innerException = Torrimex.iBolt.Common.Utils.GetMostInnerException(ex);
                    iBLog.AddToLogger(ex, "CreateInstance Failed. Inner Exception:" + innerException);
                    iBMessageBox.ErrorMessage(Resource.ErrMSG_CouldNotInitAdaptor);
                }
                return null;
            }
        }

        public static IComponentTriggerConfig GetComponentAdaptor_TriggerConfig(string dllPath, string instanceClassName)
        {
            // A single bool true selects the one-bool constructor overload.
            Object[] args = { true };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                var instance = CreateInstance(assemblyInstance, instanceClassName, args);
                if (instance != null)
                {
                    return (IComponentTriggerConfig)instance;
                }
            }
            return null;
        }
        public static IComponentGeneratorConfig GetComponentAdaptor_GeneratorConfig(string dllPath, string instanceClassName)
        {
            Object[] args = { true };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                var instance = CreateInstance(assemblyInstance, instanceClassName, args);
                if (instance != null)
                {
                    return (IComponentGeneratorConfig)instance;
                }
            }
            return null;
        }

        public static IDDAMConfig GetDDAM_Config(string dllPath, string instanceClassName)
        {
            // The Int32 1, not a bool, is what selects the DDAM constructor overload.
            Object[] args = { 1 };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                var instance = CreateInstance(assemblyInstance, instanceClassName, args);
                if (instance != null)
                {
                    return (IDDAMConfig)instance;
                }
            }
            return null;
        }

        /// <summary>
        /// Prefixes the class name with a namespace built from the DLL file name:
        /// "C:\Adaptors\Foo.dll" with "Meta" becomes "FooAdaptor.Meta". It uses the parameterless
        /// constructor and bypasses CreateInstance, so errors propagate.
        /// </summary>
        public static IComponentMetadata GetComponentAdaptor_Properties(string dllPath, string instanceClassName)
        {
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                string adaptorNameSpace = GetAdaptorNameSpace(dllPath);
                instanceClassName = adaptorNameSpace + "." + instanceClassName;
                return (IComponentMetadata)assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, null, null, null);
            }
            return null;
        }

        public static IComponentBuild GetComponentAdaptor_Build(string dllPath, string instanceClassName, bool isTrigger)
        {
            Object[] args = { isTrigger };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                return (IComponentBuild)assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, args, null, null);
            }
            return null;
        }
        public static IComponentBuild GetDDAMAdaptor_Build(string dllPath, string instanceClassName, bool isDDAM)
        {
            // Convert.ToInt32 gives 1 for true and 0 for false, so the Int32 overload is chosen
            // either way.
            Object[] args = { Convert.ToInt32(isDDAM) };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                return (IComponentBuild)assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, args, null, null);
            }
            return null;
        }

        public static IComponentExpressionContainer GetComponentAdaptorExpressionContainer(string dllPath, string instanceClassName, bool isTrigger, bool isDDAM)
        {
            Object[] args = new Object[1];
            // Only a non-trigger DDAM component gets the Int32 1. Every other combination passes
            // isTrigger as a bool; for example, isTrigger true with isDDAM true passes bool true.
            if (!isTrigger && isDDAM)
            {
                args[0] = Convert.ToInt32(isDDAM);
            }
            else
            {
                args[0] = isTrigger;
            }


            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                return (IComponentExpressionContainer)assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, args, null, null);
            }
            return null;
        }

        public static IComponentValidationStudio GetComponentAdaptorValidationStudio(string dllPath, string instanceClassName, bool isTrigger)
        {
            Object[] args = { isTrigger };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            // Returns null only when the assembly cannot be found or loaded. Construction errors
            // propagate to the caller.
            if (assemblyInstance == null)
                return null;

            return (IComponentValidationStudio)assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, args, null, null);
        }

        public static IComponentFindReference GetComponentFindReference(string dllPath, string instanceClassName, bool isTrigger, bool isDDAM)
        {
            Object[] args = new Object[1];
            if (!isTrigger && isDDAM)
            {
                args[0] = Convert.ToInt32(isDDAM);
            }
            else
            {
                args[0] = isTrigger;
            }

            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                var instance = CreateInstance(assemblyInstance, instanceClassName, args);
                // The type test turns a created object of the wrong type into null instead of an
                // InvalidCastException.
                if (instance != null && instance is IComponentFindReference)
                {
                    return (IComponentFindReference)instance;
                }
            }
            return null;
        }

        public static IComponentTextSearch GetComponentTextSearch(string dllPath, string instanceClassName, bool isTrigger, bool isDDAM)
        {
            Object[] args = new Object[1];
            if (!isTrigger && isDDAM)
            {
                args[0] = Convert.ToInt32(isDDAM);
            }
            else
            {
                args[0] = isTrigger;
            }

            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                var instance = CreateInstance(assemblyInstance, instanceClassName, args);
                if (instance != null && instance is IComponentTextSearch)
                {
                    return (IComponentTextSearch)instance;
                }
            }
            return null;
        }

        public static FlowComponentBase GetComponentDependenciesContainer(string dllPath, string instanceClassName, bool isTrigger, bool isDDAM)
        {
            Object[] args = new Object[1];
            if (!isTrigger && isDDAM)
            {
                args[0] = Convert.ToInt32(isDDAM);
            }
            else
            {
                args[0] = isTrigger;
            }

            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                var compNodeInfo = CreateInstance(assemblyInstance, instanceClassName, args);
                // The as cast returns null when the created object is not a FlowComponentBase.
                return compNodeInfo as FlowComponentBase;
            }
            return null;
        }

        public static IComponentValidationStudio GetDDAMAdaptorrValidationStudio(string dllPath, string instanceClassName, bool isDDAM)
        {
            Object[] args = { Convert.ToInt32(isDDAM) };
            Assembly assemblyInstance = GetAssemblyInstance(dllPath);

            if (assemblyInstance != null)
            {
                return (IComponentValidationStudio)assemblyInstance.CreateInstance(instanceClassName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, args, null, null);
            }
            return null;
        }

        /// <summary>
        /// Compares the text before the first comma of each loaded assembly's FullName with the
        /// file name without extension, exactly and case-sensitively. For example,
        /// "C:\Adaptors\Foo.dll" matches an assembly named "Foo, Version=…". The first match wins,
        /// and no match falls back to LoadAssembly.
        /// </summary>
        public static Assembly GetAssemblyInstance(string assemblyDllPath)
        {
            string dllName = Path.GetFileNameWithoutExtension(assemblyDllPath);
            if (dllName != null)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
                var first = assemblies.Find(x => x.FullName.Split(',')[0].Equals(dllName));
                if (first != null)
                {
                    return first;
                }
            }
            return LoadAssembly(assemblyDllPath);
        }

        private static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.RequestingAssembly != null)
            {
                string assemblyLocation = "";
                if (args.Name.Contains(".resource"))
                {
                    return null;
                }
                {
                    string dir = "";
                    dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    AssemblyName[] assemblies = args.RequestingAssembly.GetReferencedAssemblies();
                    foreach (AssemblyName an in assemblies)
                    {
                        if (an.FullName.Substring(0, an.FullName.IndexOf(",")) == args.Name.Substring(0, args.Name.IndexOf(",")))
                        {
                            assemblyLocation = dir + "\\" + args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
                            break;
                        }
                    }
                }
                return Assembly.LoadFrom(assemblyLocation);
            }
            return null;
        }

        private static string GetAdaptorNameSpace(string dllPath)
        {
            // Builds the namespace prefix from the file name: "Foo.dll" gives "FooAdaptor".
            return Path.GetFileNameWithoutExtension(dllPath) + "Adaptor";
        }

        /// <summary>
        /// Returns null when no file exists at the path. Errors raised by Assembly.LoadFrom, such
        /// as an invalid image, propagate to the caller.
        /// </summary>
        public static Assembly LoadAssembly(string AssemblyFullName)
        {
            Assembly assembly = null;
            if (File.Exists(AssemblyFullName))
            {
                assembly = Assembly.LoadFrom(AssemblyFullName);
            }
            return assembly;
        }
    }
}
