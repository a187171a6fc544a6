/*
 * Attribute that tags a property or field with an EncodingType, fixed at construction and exposed
 * through Type.
 */
using System;
using System.Text;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Not inherited by subclasses, and at most one per member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class Encoding : Attribute
    {
        public Encoding(EncodingType type)
        {
            Type = type;
        }

        public EncodingType Type { get; private set; }
    }
}
