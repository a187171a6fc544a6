using System.Collections.Generic;

namespace com.torrimex.util
{
    /// <summary>
    /// A set of values (the property grid keeps the labels of expanded properties in it).
    /// </summary>
    public class MgHashSet<T> : HashSet<T>
    {
    }
}
