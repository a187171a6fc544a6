/*
 * Builds one ResourceManager from every ResourceManager export found in the given MEF catalogs.
 * The container fills ResourceManagerBuilder's import, and each export carries a Prefix through
 * IImportedResourceManagerInfo metadata. The builder registers each manager under its prefix in a
 * CompositeResourceManager. That composite routes names of the form "prefix$name" to the matching
 * manager. Names without '$' go to the default, which is the first prefix registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Torrimex.iBolt.Common.Utilities
{
    public static class ResourceManagerComposer
    {
        public static ResourceManager Create(params ComposablePartCatalog[] catalogs)
        {
            var builder = new ResourceManagerBuilder();
            var aggregateCatalog = new AggregateCatalog();
            foreach (var catalog in catalogs)
                aggregateCatalog.Catalogs.Add(catalog);
            // The second argument makes the container thread-safe.
            var compositionContainer = new CompositionContainer(aggregateCatalog, true);
            // The builder's imports are filled once and are not updated if the catalogs change
            // later.
            AttributedModelServices.SatisfyImportsOnce(compositionContainer, builder);
            return builder.Create();
        }

        class ResourceManagerBuilder
        {
#pragma warning disable 649
            [ImportMany] IEnumerable<Lazy<ResourceManager, IImportedResourceManagerInfo>> resourceManagerProviders;
#pragma warning restore 649

            public ResourceManager Create()
            {
                var composite = new CompositeResourceManager();
                foreach (var resourceManager in resourceManagerProviders)
                    composite.AddResourceManager(resourceManager.Metadata.Prefix, resourceManager.Value);
                return composite;
            }
        }

        class CompositeResourceManager : ResourceManager
        {
            readonly Dictionary<string, ResourceManager> resourceManagers = new Dictionary<string, ResourceManager>();
            string defaultResourceManagerKey;

            public CompositeResourceManager()
            {
                System.AppDomain.CurrentDomain.ResourceResolve += CurrentDomainOnResourceResolve;
            }

            Assembly CurrentDomainOnResourceResolve(object sender, System.ResolveEventArgs args)
            {
                return null;
            }

            /// <summary>
            /// A duplicate or null prefix makes Dictionary.Add throw. The exception is caught and
            /// logged as a warning, so the earlier registration and the current default stay. If
            /// setAsDefault is false, only the first successful add becomes the default.
            /// </summary>
            internal void AddResourceManager(string prefix, ResourceManager resourceManager, bool setAsDefault = false)
            {
              try
              {
                  resourceManagers.Add(prefix, resourceManager);
                  if (setAsDefault || defaultResourceManagerKey == null)
                      defaultResourceManagerKey = prefix;
              }
              catch (System.Exception)
              {
                  Torrimex.iBolt.Common.Logger.iBLog.AddToLogger(Torrimex.iBolt.Common.Logger.LogLevels.Warning, "An error occurred while composing the resource manager. Make sure you do not have duplicated addon connectors in the addons folder.", null);
              }
            }

            /// <summary>
            /// Returns null when no manager matches the prefix or when the inner lookup throws, so
            /// callers never see exceptions from the inner lookup.
            /// </summary>
            public override string GetString(string qualifiedResourceName)
            {
                string resourceName;
                var resourceManager = SelectResourceManager(qualifiedResourceName, out resourceName);
                try
                {
                    return resourceManager != null ? resourceManager.GetString(resourceName) : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// The culture argument is dropped, and the single-argument overload decides the
            /// culture.
            /// </summary>
            public override string GetString(string name, System.Globalization.CultureInfo culture)
            {
                return GetString(name);
            }

            /// <summary>
            /// "Abc$Title" gives manager "Abc" and name "Title". "A$B$C" takes the first and last
            /// pieces, giving prefix "A" and name "C". A name without '$' keeps its full text and
            /// uses the default manager. A null or empty name returns null.
            /// </summary>
            ResourceManager SelectResourceManager(string qualifiedName, out string resourceName)
            {
                resourceName = qualifiedName;
                if (string.IsNullOrEmpty(qualifiedName))
                    return null;

                var splitted = qualifiedName.Split('$');
                if (splitted.Length < 2)
                    return GetResourceManager(defaultResourceManagerKey);

                resourceName = splitted.Last();
                return GetResourceManager(splitted.First());
            }

            ResourceManager GetResourceManager(string tag)
            {
                ResourceManager resourceManager;
                if (!resourceManagers.TryGetValue(tag, out resourceManager))
                    return null;
                return resourceManager;
            }
        }
    }

    /// <summary>
    /// MetadataAttribute exposes Prefix as import metadata, and the composite uses it as the
    /// routing key.
    /// </summary>
    [MetadataAttribute, AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class ExportedResourceManagerAttribute : ExportAttribute, IImportedResourceManagerInfo
    {
       
		public ExportedResourceManagerAttribute(string prefix) { Prefix = prefix; }
        public string Prefix { get; private set; }
    }
}
