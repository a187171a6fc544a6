using System;

namespace com.torrimex.util
{
    /// <summary>
    /// The text an enum member is shown with: a resource key (looked up through
    /// <see cref="MgResourceManager"/>) or, when no key is given, the literal Value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DisplayStringAttribute : Attribute
    {
        public DisplayStringAttribute()
        {
        }

        public DisplayStringAttribute(String value)
        {
            Value = value;
        }

        public String ResourceKey { get; set; }

        public String Value { get; set; }
    }
}
