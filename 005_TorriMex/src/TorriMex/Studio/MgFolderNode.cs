/*
 * Folder node whose GetProperty answers the hierarchy's child and sibling navigation queries
 * itself. Requests for visible children or siblings skip over any node that reports itself as
 * hidden. The plain first-child and next-sibling requests return the immediate neighbour whether
 * it is hidden or not. All other properties go to the base FolderNode.
 */
using System;
using VSLangProj80;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Project;

namespace TorriMex.Studio
{
    internal class MgFolderNode : FolderNode
    {
        public MgFolderNode(ProjectNode root, string relativePath, ProjectElement element) : base(root, relativePath, element) { }

        // This function overrides the child and sibling properties
        // so that hidden items are skipped when visible nodes are requested
        public override object GetProperty(int propId)
        {
            switch ((__VSHPROPID)propId)
            {
                // Unlike the visible case below, this returns the first child even when it is
                // hidden; NilItemId means there are no children.
                case __VSHPROPID.VSHPROPID_FirstChild:
                    if (FirstChild != null)
                        return (int)FirstChild.ID;
                    else
                        return (int)HierarchyNode.NilItemId;

                // Walks the child chain and stops at the first node whose IsHiddenItem property
                // converts to false; for example, children A (hidden), B and C give B's ID.
                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    HierarchyNode node = FirstChild;
                    while (node != null)
                    {
                        if (Convert.ToBoolean(node.GetProperty((int)__VSHPROPID.VSHPROPID_IsHiddenItem)) == false)
                            break;
                        node = node.NextSibling;
                    }

                    if (node != null)
                        return (int)node.ID;
                    else
                        return (int)HierarchyNode.NilItemId;

                // Same walk as above, but starting from this node's next sibling instead of its
                // first child.
                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    HierarchyNode firstSibling = NextSibling;
                    while (firstSibling != null)
                    {
                        if (Convert.ToBoolean(firstSibling.GetProperty((int)__VSHPROPID.VSHPROPID_IsHiddenItem)) == false)
                            break;
                        firstSibling = firstSibling.NextSibling;
                    }

                    if (firstSibling != null)
                        return (int)firstSibling.ID;
                    else
                        return (int)HierarchyNode.NilItemId;

                case __VSHPROPID.VSHPROPID_NextSibling:
                    if (NextSibling != null)
                        return (int)NextSibling.ID;
                    else
                        return (int)HierarchyNode.NilItemId;
            }

            return base.GetProperty(propId);
        }
    }
}
