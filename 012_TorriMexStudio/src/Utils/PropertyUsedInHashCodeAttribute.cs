using System;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Describes a custom attribute that is used to mark attributes that 
    /// should be used when calculating a hashcode for an object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyUsedInHashCodeAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments; the attribute only marks a property and carries no data.
        /// </summary>
        public PropertyUsedInHashCodeAttribute()
        {}
    }
}
