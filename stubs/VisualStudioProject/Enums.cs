// Stand-in for the Visual Studio project framework (namespace Microsoft.VisualStudio.Project),
// which no package serves. Written from the calls and overrides of 005_TorriMex; compiled into
// 005's assembly because 005 overrides its internal members.
using System;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// What a document manager does with a window frame once it is open.
    /// </summary>
    public enum WindowFrameShowAction
    {
        DoNotShow,
        Show,
        ShowNoActivate,
        Hide
    }

    /// <summary>
    /// Command state a node reports; the values are the shell's OLECMDF flags.
    /// </summary>
    [Flags]
    public enum QueryStatusResult
    {
        NOTSUPPORTED = 0,
        SUPPORTED = 1,
        ENABLED = 2,
        LATCHED = 4,
        NINCHED = 8,
        INVISIBLE = 16
    }

    /// <summary>
    /// Outcome of a project build.
    /// </summary>
    public enum MSBuildResult
    {
        Failed,
        Successful
    }

    /// <summary>
    /// Project-defined node property ids; positive, so they never meet the shell's __VSHPROPID
    /// values.
    /// </summary>
    public enum NodePropertiesIDs
    {
        /// <summary>
        /// The object a node stands for.
        /// </summary>
        PROPID_RelatedObject = 4097
    }

    /// <summary>
    /// What a property page tells its frame through IPropertyPageSite.OnStatusChange (the OLE
    /// PROPPAGESTATUS flags).
    /// </summary>
    [Flags]
    public enum PropPageStatus
    {
        Dirty = 0x1,
        Validate = 0x2,
        Clean = 0x4
    }

    /// <summary>
    /// MSBuild item types the project file holds.
    /// </summary>
    public static class ProjectFileConstants
    {
        public const string Compile = "Compile";
        public const string Content = "Content";
        public const string None = "None";
        public const string Folder = "Folder";
    }

    /// <summary>
    /// Options of a project that a compiler or a dialog needs.
    /// </summary>
    public class ProjectOptions
    {
        public System.Runtime.Versioning.FrameworkName TargetFrameworkMoniker { get; set; }
    }

    public class HierarchyNodeEventArgs : EventArgs
    {
        public HierarchyNodeEventArgs(HierarchyNode child)
        {
            Child = child;
        }

        public HierarchyNode Child { get; private set; }
    }
}
