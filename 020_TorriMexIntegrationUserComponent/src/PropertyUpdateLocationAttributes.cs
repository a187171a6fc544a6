using System;
using System.Linq;


namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// This attribute will cause the property to be initialised from the data which next returned from a trigger
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class TriggerReturn : System.Attribute
    {
    }

    /// <summary>
    /// This attribute will cause the property to be initialised from the data which next passed to the a trigger
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class TriggerIn : System.Attribute
    {
    }
}
