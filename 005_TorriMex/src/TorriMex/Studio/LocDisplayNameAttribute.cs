using System;

namespace TorriMex.Studio
{
    /// <summary>
    /// LocDisplayNameAttribute defines a localizable display name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field,
                    Inherited = false, AllowMultiple = false)]
    sealed class LocDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        // This is the name in the resource table.
        private string name;

        /// <summary>
        /// LocDisplayNameAttribute constructor takes a name and finds
        /// the localized name.
        /// </summary>
        public LocDisplayNameAttribute(string name)
        {
            // Only the resource key is stored. The lookup runs on every DisplayName read, so the
            // text follows the localization in effect at that moment.
            this.name = name;
        }

        /// <summary>
        /// Gets the display name for a property, event, or public void method that takes no arguments stored in this attribute.
        /// </summary>
        public override string DisplayName { get { return TorriMex.Studio.Utils.Localization.GetStringByKey(name); } }
    }
}
