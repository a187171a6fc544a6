using System;
using System.ComponentModel;
using Torrimex.iBolt.Common.Interfaces;
using Torrimex.iBolt.Common.Logger;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// An attribute that enables localization of a DisplayName using a ResourceManager. To get the localized displayName, just
    /// retrieve the Descriptor, and access DisplayName property.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly IResourceManagerProvider resourceManagerProvider;

        /// <summary>
        /// Shared by all attributes built afterwards; instances already constructed keep the
        /// provider they created.
        /// </summary>
        private static Type defaultResourceManagerProviderType;

        public static Type DefaultResourceManagerProviderType
        {
            set
            {
                // This is a static setting. just log the fact that it has been modified
                if (defaultResourceManagerProviderType != null) { iBLog.AddToLogger("Changing the default resource manager."); }
                defaultResourceManagerProviderType = value;
            }
        }

        /// <summary>
        /// Gets the DisplayName from the ResourceManager key
        /// </summary>
        public override string DisplayName
        {
            // We override the DisplayName get accessor, so the localized display name is retrieved
            // form the repository.
            get
            {
                if (resourceManagerProvider == null)
                {
                    // Without a provider the raw key is shown as the display name.
                    return DisplayNameKey;
                }

                // GetString returns null when the key is missing from the resources.
                return resourceManagerProvider.GetResourceManager().GetString(DisplayNameKey);
            }
        }

        /// <summary>
        /// Gets the DisplayNameKey of the current resource.
        /// </summary>
        public string DisplayNameKey { get; private set; }

        /// <summary>
        /// Constructs a LocalizedDisplayNameAttribute with the specified displayNameKey and using the default resource manager provider.
        /// </summary>
        /// <param name="displayNameKey">The key to use to retrieve the DisplayName from the resource manager</param>
        public LocalizedDisplayNameAttribute(string displayNameKey)
            : this(displayNameKey, defaultResourceManagerProviderType) 
        { }

        /// <summary>
        /// Constructs a LocalizedDisplayNameAttribute with the specified displayNameKey and using the specified resource manager provider.
        /// </summary>
        /// <param name="displayNameKey">The key to use to retrieve the DisplayName from the resource manager</param>
        public LocalizedDisplayNameAttribute(string displayNameKey, Type resourceManagerProviderType)
            : base()
        {
            // A type that does not implement IResourceManagerProvider is rejected; a null type is
            // allowed and means no localization.
            if (resourceManagerProviderType != null && !typeof(IResourceManagerProvider).IsAssignableFrom(resourceManagerProviderType))
            {
                throw new ArgumentException("Value of resourceManagerProviderType must be a type that implements IResourceManagerProvider.");
            }

            this.DisplayNameKey = displayNameKey;
            if (resourceManagerProviderType != null)
            {
                // The provider type needs a public parameterless constructor; it is created once
                // per attribute instance.
                this.resourceManagerProvider = (IResourceManagerProvider)Activator.CreateInstance(resourceManagerProviderType);
            }
        }
    }
}
