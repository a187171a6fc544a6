/*
 * A project-tree element node whose caption is set when it is built and whose document moniker is
 * a fixed string taken from the project's resources.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Project;

namespace TorriMex.Studio
{
    [CLSCompliant(false), ComVisible(true)]
    public class DotNetAliasesElementNode : ElementNode
    {
        public DotNetAliasesElementNode(ProjectNode root, string nodeCaption) : base(root, null, new ProjectElement (root, "", "DependentUpon"))
        {
            SetCaption(nodeCaption);
        }

        public override string GetMkDocument()
        {
            // Every instance returns this same resource string, so all nodes of this type report
            // one shared moniker.
            return Properties.Resources.DotNetAliases_s;
        }
    }
}
