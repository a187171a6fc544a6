/*
 * Finds add-on components by full type name, either among MEF-composed parts or among the DLLs in
 * a folder. The three public getters each call one private lookup with a flag pair. That lookup
 * refreshes the catalog, composes a fresh ComponentConfigurationHost and asks it for a match in
 * its step, trigger or static-trigger list. Failures there are logged and give null. A separate
 * method loads each DLL in a folder, creates the named class and returns the full name of the
 * first assembly whose instance has the wanted interface.
 */
using Torrimex.iBolt.Common.Logger;
using TorriMex.Integration.UserComponents.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Torrimex.iBolt.Common.AssemblyHandler
{
    public class AddOnComponentAdaptorInstance
    {
        /// <summary>
        /// ActionComponent 
        /// </summary>
        /// <param name="aggregateCatalog"></param>
        /// <param name="instanceClassName"></param>
        /// <returns></returns>
        public static IUserComponent GetAddOnAdaptorAdaptor(AggregateCatalog aggregateCatalog, string instanceClassName)
        {
            // Both flags keep their defaults, so only the step list is searched; the as cast
            // passes through the null of a failed lookup.
            return GetAddOnComponentAdaptor_Config(aggregateCatalog, instanceClassName) as IUserComponent;
        }

        /// <summary>
        /// Trigger Component 
        /// </summary>
        /// <param name="aggregateCatalog"></param>
        /// <param name="instanceClassName"></param>
        /// <returns></returns>
        public static IUserTriggerComponent GetAddOnAdaptorTrigger(AggregateCatalog aggregateCatalog, string instanceClassName)
        {
            return GetAddOnComponentAdaptor_Config(aggregateCatalog, instanceClassName, true) as IUserTriggerComponent;
        }
        /// <summary>
        /// Static Trigger Component 
        /// </summary>
        /// <param name="aggregateCatalog"></param>
        /// <param name="instanceClassName"></param>
        /// <returns></returns>
        public static IUserStaticTrigger GetAddOnAdaptorStaticTrigger(AggregateCatalog aggregateCatalog, string instanceClassName)
        {
            return GetAddOnComponentAdaptor_Config(aggregateCatalog, instanceClassName, true, true) as IUserStaticTrigger;
        }

        /// <summary>
        /// Gets the instance depending on the booleans. 
        /// </summary>
        /// <param name="aggregateCatalog"></param>
        /// <param name="instanceClassName"></param>
        /// <param name="isTrigger"></param>
        /// <param name="isStatic"></param>
        /// <returns></returns>
        static object GetAddOnComponentAdaptor_Config(AggregateCatalog aggregateCatalog, string instanceClassName,
            bool isTrigger = false, bool isStatic = false)
        {
            // A null catalog, or one with no inner catalogs, returns null before any composition,
            // so First below always finds an element.
            if (aggregateCatalog == null) return null;
            if (aggregateCatalog.Catalogs == null || aggregateCatalog.Catalogs.Count() == 0) return null;
            try
            {
                var currentIntance = new ComponentConfigurationHost();
                ((DirectoryCatalog)aggregateCatalog.Catalogs.First()).Refresh();
                // A new container and host are built on each call, so every lookup gets freshly
                // composed instances. The container reads the catalog's part types rather than the
                // catalog itself, which would keep every container and its parts to the catalog's end.
                AttributedModelServices.SatisfyImportsOnce(new CompositionContainer(new TypeCatalog(
                    aggregateCatalog.Parts.Select(part => ReflectionModelServices.GetPartType(part).Value))), currentIntance);
                // The flags pick the list: isTrigger false searches steps whatever isStatic is,
                // isTrigger true with isStatic false searches triggers, and both true search
                // static triggers.
                if (!isTrigger)
                {
                    return currentIntance.GetAddOnStepConfigurationInstanceClass(instanceClassName);
                }
                if (!isStatic)
                {
                    return currentIntance.GetAddOnTriggerConfigurationInstanceClass(instanceClassName);
                }
                return currentIntance.GetAddOnStaticTriggerHelpersInstanceClass(instanceClassName);
            }
            catch (Exception ex)
            {
                // The inner message is added when there is one; without it the text is the outer
                // message followed by ". ".
                iBLog.AddToLogger(LogLevels.Error, string.Format("{0}. {1}", ex.Message, ex.InnerException?.Message));
                return null;
            }
        }

        /// <summary>
        /// Gets the RuntimeAssamblyName
        /// </summary>
        /// <param name="dllFolderPath"></param>
        /// <param name="instanceClassName"></param>
        /// <param name="isTrigger"></param>
        /// <returns></returns>
        public static string GetAddOnComponentAdaptor_RuntimeAssamblyName(string dllFolderPath, string instanceClassName, bool isTrigger = false)
        {
            if (string.IsNullOrEmpty(dllFolderPath)) return null;
            // GetFiles throws if the folder does not exist, and that is not caught here, unlike
            // the load failures below.
            var files = Directory.GetFiles(dllFolderPath, "*.dll");
            if (files == null || files.Count() == 0) return null;
            foreach (var dllName in files)
            {
                var filePath = Path.Combine(dllFolderPath, Path.GetFileName(dllName));
                Assembly currentAssembly = null;
                try
                {
                    currentAssembly = iBoltComponentAdaptorInstance.GetAssemblyInstance(filePath);
                }
                catch (Exception)
                {
                    // A DLL that fails to load is skipped rather than ending the scan.
                    currentAssembly = null;
                }
                if (currentAssembly == null) continue;
                object currInstance;
                // The cast tests the created object against the step or trigger interface, so an
                // object of the other kind counts as no match.
                if (!isTrigger)
                {
                    currInstance = iBoltComponentAdaptorInstance.CreateInstance(currentAssembly, instanceClassName) as IUserComponent;
                }
                else
                {
                    currInstance = iBoltComponentAdaptorInstance.CreateInstance(currentAssembly, instanceClassName) as IUserTriggerComponent;
                }
                if (currInstance != null)
                {
                    // The first assembly in GetFiles order that yields a match wins, and the
                    // remaining DLLs are not loaded.
                    return currentAssembly.FullName;
                }

            }
            return null;
        }
    }

    /// <summary>
    /// Class importing the MEF components
    /// </summary>
    public class ComponentConfigurationHost
    {
        /// <summary>
        /// Filled by SatisfyImportsOnce with every exported part of this interface; it stays null
        /// until then, which the getters treat as no match.
        /// </summary>
        [ImportMany]
        private System.Collections.Generic.List<IUserComponent> userStepConfiguration;

        [ImportMany]
        private System.Collections.Generic.List<IUserTriggerComponent> userTriggerConfiguration;

        [ImportMany]
        private System.Collections.Generic.List<IUserStaticTrigger> userStaticTriggerHelpers;

        public IUserComponent GetAddOnStepConfigurationInstanceClass(string className)
        {
            if (userStepConfiguration == null || userStepConfiguration.Count == 0) return null;
            foreach (var statConf in userStepConfiguration)
            {
                // Exact, case-sensitive comparison with the full type name, so "Ns.Step" matches
                // only type Step in namespace Ns; if several parts match, the first in list order
                // is returned.
                if (statConf.GetType().FullName == className)
                {
                    return statConf;
                }
            }
            return null;
        }

        public IUserTriggerComponent GetAddOnTriggerConfigurationInstanceClass(string className)
        {
            if (userTriggerConfiguration == null || userTriggerConfiguration.Count == 0) return null;
            foreach (var trigConf in userTriggerConfiguration)
            {
                if (trigConf.GetType().FullName == className)
                {
                    return trigConf;
                }
            }
            return null;
        }
        public IUserStaticTrigger GetAddOnStaticTriggerHelpersInstanceClass(string className)
        {
            if (userStaticTriggerHelpers == null || userStaticTriggerHelpers.Count == 0) return null;
            foreach (var statConf in userStaticTriggerHelpers)
            {
                if (statConf.GetType().FullName == className)
                {
                    return statConf;
                }
            }
            return null;
        }
    }

}
