using System;


namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Indicates that the user component property allows an empty expression as its value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class AllowEmptyExpression : System.Attribute
    {
    }

    /// <summary>
    /// Defines that the data in this property will only be used during configuration, and not during runtime
    /// This a optimisation for configuration sending less data than runtime sends.
    /// This attribute will not be used if there are [In, Out or InOut] sets with the attribute, causing the attribute
    /// to be used in runtime irrespective of the state of the attribute
    /// A property is not allowed to have both ExcludeFromRuntime and UseForConfiguration attributes
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class ExcludeFromRuntime : System.Attribute
    {
    }

    /// <summary>
    /// Defines that the data in this property will not be used during configuration, and will not get sent during configuration.
    /// sometimes use to hide read only properties that got into the model accedentaly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class UseForConfiguration : System.Attribute
    {
    }

    /// <summary>
    /// Defines that the data in this property will not be used in text search. 
    ///  </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class ExcludeFromTextSearch : System.Attribute
    {
    }
}
