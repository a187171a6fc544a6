// Stand-in for the Visual Studio project framework: one node of a project's tree, as the
// shell's hierarchy window sees it.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// A node of the project tree: its caption, icon, document, children and commands. Children
    /// are kept in the order ProjectNode.CompareNodes gives.
    /// </summary>
    public abstract class HierarchyNode : IDisposable
    {
        public static readonly uint NilItemId = VSConstants.VSITEMID_NIL;

        private readonly OleServiceProvider oleServiceProvider = new OleServiceProvider();
        private NodeProperties nodeProperties;

        /// <summary>
        /// Raised after a child has been added under this node.
        /// </summary>
        public event EventHandler<HierarchyNodeEventArgs> OnChildAdded;

        /// <summary>
        /// For the project node, which is its own root.
        /// </summary>
        protected HierarchyNode()
        {
            ID = VSConstants.VSITEMID_ROOT;
        }

        protected HierarchyNode(ProjectNode root, ProjectElement element)
        {
            ProjectMgr = root;
            ItemNode = element;
            ID = root.AddToItemMap(this);
        }

        #region Tree

        public ProjectNode ProjectMgr { get; internal set; }

        public ProjectElement ItemNode { get; private set; }

        public uint ID { get; private set; }

        public HierarchyNode Parent { get; private set; }

        public HierarchyNode FirstChild { get; private set; }

        public HierarchyNode NextSibling { get; private set; }

        public HierarchyNode PreviousSibling
        {
            get
            {
                if (Parent == null || Parent.FirstChild == this)
                {
                    return null;
                }
                HierarchyNode node = Parent.FirstChild;
                while (node != null && node.NextSibling != this)
                {
                    node = node.NextSibling;
                }
                return node;
            }
        }

        /// <summary>
        /// Puts the child in its sorted place among this node's children and tells the shell.
        /// </summary>
        public virtual void AddChild(HierarchyNode node)
        {
            node.Parent = this;
            HierarchyNode previous = null;
            HierarchyNode current = FirstChild;
            while (current != null && ProjectMgr.CompareNodes(current, node) <= 0)
            {
                previous = current;
                current = current.NextSibling;
            }
            node.NextSibling = current;
            if (previous == null)
            {
                FirstChild = node;
            }
            else
            {
                previous.NextSibling = node;
            }
            ProjectMgr.OnItemAdded(this, node);
            if (OnChildAdded != null)
            {
                OnChildAdded(this, new HierarchyNodeEventArgs(node));
            }
        }

        public virtual void RemoveChild(HierarchyNode node)
        {
            if (FirstChild == node)
            {
                FirstChild = node.NextSibling;
            }
            else
            {
                HierarchyNode previous = node.PreviousSibling;
                if (previous == null)
                {
                    return;
                }
                previous.NextSibling = node.NextSibling;
            }
            node.NextSibling = null;
            node.Parent = null;
        }

        /// <summary>
        /// Takes the node out of the tree and the project file; with removeFromStorage its
        /// document is deleted too.
        /// </summary>
        public virtual void Remove(bool removeFromStorage)
        {
            string documentPath = removeFromStorage ? GetMkDocument() : null;
            ProjectMgr.OnItemDeleted(this);
            if (Parent != null)
            {
                Parent.RemoveChild(this);
            }
            if (ItemNode != null)
            {
                ItemNode.RemoveFromProjectFile();
            }
            if (removeFromStorage)
            {
                DeleteFromStorage(documentPath);
            }
            Dispose();
        }

        /// <summary>
        /// The first node below this one whose document or URL is the given name (case ignored).
        /// </summary>
        public HierarchyNode FindChild(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            for (HierarchyNode child = FirstChild; child != null; child = child.NextSibling)
            {
                if (string.Equals(child.GetMkDocument(), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(child.Url, name, StringComparison.OrdinalIgnoreCase))
                {
                    return child;
                }
                HierarchyNode found = child.FindChild(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds every node of type T below this one, depth first, to the given list.
        /// </summary>
        public void FindNodesOfType<T>(List<T> nodes) where T : HierarchyNode
        {
            for (HierarchyNode child = FirstChild; child != null; child = child.NextSibling)
            {
                if (child is T node)
                {
                    nodes.Add(node);
                }
                child.FindNodesOfType(nodes);
            }
        }

        #endregion

        #region Presentation

        public abstract string Caption { get; }

        public abstract string Url { get; }

        public abstract Guid ItemTypeGuid { get; }

        /// <summary>
        /// Index in the project's image list, or -1 when the node has none.
        /// </summary>
        public virtual int ImageIndex
        {
            get { return -1; }
        }

        public virtual int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_NOCOMMANDS; }
        }

        public bool HasDesigner { get; set; }

        /// <summary>
        /// Running document table cookie of the node's open document.
        /// </summary>
        public uint DocCookie { get; set; }

        public OleServiceProvider OleServiceProvider
        {
            get { return oleServiceProvider; }
        }

        public NodeProperties NodeProperties
        {
            get
            {
                if (nodeProperties == null)
                {
                    nodeProperties = CreatePropertiesObject();
                }
                return nodeProperties;
            }
        }

        /// <summary>
        /// The node's icon from the project's images, when it may show one.
        /// </summary>
        public virtual object GetIconHandle(bool open)
        {
            if (CanShowDefaultIcon() && ImageIndex != -1)
            {
                return ProjectMgr.ImageHandler.GetIconHandle(ImageIndex);
            }
            return null;
        }

        protected virtual bool CanShowDefaultIcon()
        {
            return false;
        }

        public virtual object GetAutomationObject()
        {
            return null;
        }

        public virtual string GetMkDocument()
        {
            return string.Empty;
        }

        protected virtual string GetCanonicalName()
        {
            return GetMkDocument();
        }

        internal string CanonicalName
        {
            get { return GetCanonicalName(); }
        }

        public virtual string GetEditLabel()
        {
            return Caption;
        }

        protected virtual NodeProperties CreatePropertiesObject()
        {
            return null;
        }

        protected internal virtual DocumentManager GetDocumentManager()
        {
            return null;
        }

        /// <summary>
        /// The answer to the shell's IVsHierarchy.GetProperty for this node; null when unknown.
        /// </summary>
        public virtual object GetProperty(int propId)
        {
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_Caption:
                case __VSHPROPID.VSHPROPID_Name:
                    return Caption;
                case __VSHPROPID.VSHPROPID_SaveName:
                    return Path.GetFileName(GetMkDocument());
                case __VSHPROPID.VSHPROPID_EditLabel:
                    return GetEditLabel();
                case __VSHPROPID.VSHPROPID_Parent:
                    return Parent == null ? unchecked((int)NilItemId) : unchecked((int)Parent.ID);
                case __VSHPROPID.VSHPROPID_FirstChild:
                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    return FirstChild == null ? unchecked((int)NilItemId) : unchecked((int)FirstChild.ID);
                case __VSHPROPID.VSHPROPID_NextSibling:
                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    return NextSibling == null ? unchecked((int)NilItemId) : unchecked((int)NextSibling.ID);
                case __VSHPROPID.VSHPROPID_Expandable:
                    return FirstChild != null;
                case __VSHPROPID.VSHPROPID_IsHiddenItem:
                    return false;
                case __VSHPROPID.VSHPROPID_IconIndex:
                    return ImageIndex == -1 ? null : (object)ImageIndex;
                case __VSHPROPID.VSHPROPID_IconHandle:
                    return GetIconHandle(false);
                case __VSHPROPID.VSHPROPID_OpenFolderIconHandle:
                    return GetIconHandle(true);
                case __VSHPROPID.VSHPROPID_BrowseObject:
                    return NodeProperties;
                case __VSHPROPID.VSHPROPID_ExtObject:
                    return GetAutomationObject();
                case __VSHPROPID.VSHPROPID_ItemDocCookie:
                    return DocCookie == 0 ? null : (object)unchecked((int)DocCookie);
            }
            if ((__VSHPROPID2)propId == __VSHPROPID2.VSHPROPID_ProjectDesignerEditor && HasDesigner)
            {
                return VSConstants.GUID_ProjectDesignerEditor;
            }
            return null;
        }

        #endregion

        #region Commands

        /// <summary>
        /// What a double click or Enter does: open the node's document.
        /// </summary>
        protected virtual void DoDefaultAction()
        {
            DocumentManager manager = GetDocumentManager();
            if (manager != null)
            {
                Guid logicalView = VSConstants.LOGVIEWID_Primary;
                IVsWindowFrame frame;
                manager.Open(false, false, ref logicalView, IntPtr.Zero, out frame, WindowFrameShowAction.Show);
            }
        }

        internal void RunDefaultAction()
        {
            DoDefaultAction();
        }

        protected virtual int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (cmdGroup == VsMenus.guidStandardCommandSet97 && (VSConstants.VSStd97CmdID)cmd == VSConstants.VSStd97CmdID.Open)
            {
                DoDefaultAction();
                return VSConstants.S_OK;
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        internal int ExecCommand(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }

        protected virtual QueryStatusResult QueryStatusCommandFromOleCommandTarget(Guid cmdGroup, uint cmd, out bool handled)
        {
            handled = false;
            if (cmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)cmd)
                {
                    case VSConstants.VSStd97CmdID.Open:
                        handled = GetDocumentManager() != null;
                        return handled ? QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED : QueryStatusResult.NOTSUPPORTED;
                    case VSConstants.VSStd97CmdID.Paste:
                        handled = true;
                        return ProjectMgr.AllowPasteCommand() ? QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED : QueryStatusResult.SUPPORTED;
                    case VSConstants.VSStd97CmdID.Delete:
                        handled = true;
                        return CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject) ? QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED : QueryStatusResult.SUPPORTED;
                }
            }
            return QueryStatusResult.NOTSUPPORTED;
        }

        internal QueryStatusResult QueryStatus(Guid cmdGroup, uint cmd, out bool handled)
        {
            return QueryStatusCommandFromOleCommandTarget(cmdGroup, cmd, out handled);
        }

        protected virtual bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return ProjectMgr.CanProjectDeleteItems;
        }

        protected internal virtual void DeleteFromStorage(string path)
        {
        }

        #endregion

        protected object GetService(Type serviceType)
        {
            return ProjectMgr == null || ProjectMgr.Site == null ? null : ProjectMgr.Site.GetService(serviceType);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && ProjectMgr != null && ProjectMgr != this)
            {
                ProjectMgr.RemoveFromItemMap(this);
            }
        }
    }
}
