using System;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Identifies the IO direction of the property.
    /// </summary>
    public abstract class PropertyUpdateDirectionAttribute : System.Attribute
    {
        /// <summary>
        /// Returns if to update the component private data according to the property
        /// </summary>
        public abstract bool IsInbound { get; } 


        /// <summary>
        /// Returns if to update the property according to the component private data
        /// </summary>
        public abstract bool IsOutbound { get; }        
    }

    /// <summary>
    /// Indicates that the attribute is Inbound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class In : PropertyUpdateDirectionAttribute
    {

        /// <summary>
        /// Returns if to update the component private data according to the property
        /// </summary>
        public override bool IsInbound { get { return true; } }


        /// <summary>
        /// Returns if to update the property according to the component private data
        /// </summary>
        public override bool IsOutbound { get { return false; } }
    }

    /// <summary>
    /// Indicates that the attribute is outbound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class Out : PropertyUpdateDirectionAttribute
    {

        /// <summary>
        /// Returns if to update the component private data according to the property
        /// </summary>
        public override bool IsInbound { get { return false; } }


        /// <summary>
        /// Returns if to update the property according to the component private data
        /// </summary>
        public override bool IsOutbound { get { return true; } }
    }

    /// <summary>
    /// Indicates that the attribute is outbound and inbound (automatic update of both sides).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class InOut : PropertyUpdateDirectionAttribute
    {

        /// <summary>
        /// Returns if to update the component private data according to the property
        /// </summary>
        public override bool IsInbound { get { return true; } }


        /// <summary>
        /// Returns if to update the property according to the component private data
        /// </summary>
        public override bool IsOutbound { get { return true; } }
    }    
}
