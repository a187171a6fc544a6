using System;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// An expression held in a component's settings. ExpressionVal is the expression text that is
    /// stored and searched for references; StudioUtils is the studio that edits it and is never
    /// stored.
    /// </summary>
    [Serializable]
    public class iBExpressionExt
    {
        public string ExpressionVal { get; set; }

        [XmlIgnore]
        public IComponentStudioUtils StudioUtils { get; set; }
    }

    /// <summary>
    /// The filter of a pick list opened on an expression (ZoomableInfo.Filters).
    /// </summary>
    public class PickListFilterExt
    {
    }
}
