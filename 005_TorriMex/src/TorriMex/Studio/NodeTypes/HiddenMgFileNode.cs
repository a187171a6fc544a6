/*
 * Project file node that the hierarchy treats as hidden. Its caption is the item's evaluated
 * include text, and its document moniker joins that text to the project's base URL.
 */
using System.IO;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Project;

namespace TorriMex.Studio.NodeTypes
{
    /// <summary>
    /// Small representation class for a file node
    /// </summary>
    class HiddenMgFileNode : MgFileNodeBase
    {
        public HiddenMgFileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        public override string Caption
        {
            get { return ItemNode.Item.EvaluatedInclude; }
        }

        public override string GetMkDocument()
        { return Path.Combine(this.ProjectMgr.BaseURI.AbsoluteUrl, ItemNode.Item.EvaluatedInclude); }

        public override object GetProperty(int propId)
        {
            __VSHPROPID vsId = (__VSHPROPID)propId;
            // Only the hidden-item id is answered here; every other property id goes to the base
            // node.
            if ((int)__VSHPROPID.VSHPROPID_IsHiddenItem == propId)
                return true;

            return base.GetProperty(propId);
        }
    }
}
