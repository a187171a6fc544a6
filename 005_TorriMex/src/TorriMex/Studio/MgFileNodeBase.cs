/*
 * Provides shared behaviour for project-tree file nodes that are never deleted, plus a document
 * manager that opens them in one fixed editor. MgFileNodeBase sets the icon, item type and context
 * menu, makes Url equal to Caption, refuses deletion, and answers child and sibling navigation
 * queries itself, skipping hidden items. Its constructor takes the owning package from the project
 * root so that AddEditor can pass window frames to it. MgFileNodeDocumentManager.Open reads any
 * existing document data from the running document table, then goes through an overload that fixes
 * the editor type, and then a private overload that calls the shell open service, records the
 * document cookie on the node and shows or hides the frame. COM failures at both levels are caught
 * and returned as HRESULTs.
 */
using System;
using System.Diagnostics;

using System.Windows.Forms;

using TorriMex.Studio.Properties;

using System.IO;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using Microsoft.VisualStudio.Project;

using System.Runtime.InteropServices;

namespace TorriMex.Studio
{
    [System.CLSCompliant(false)]
    public abstract class MgFileNodeBase : FileNode
    {
        /// <summary>
        /// Set once in the constructor by a hard cast of root.Package. AddEditor depends on it, so
        /// the cast throws InvalidCastException if the root's package is some other type.
        /// </summary>
        private StudioPackageBase package;

        /// <summary>
        /// Provides the member that we want to display in the property browser
        /// </summary>
        protected override NodeProperties CreatePropertiesObject()
        {
            return new NodeProperties(this);
        }

        /// <summary>
        /// Returns the icon of this node, falling back to the default icon when no image index is set
        /// </summary>
        /// <param name="open">Bool denoting whether we want the open or closed icon</param>
        /// <returns>Handle to the Icon image for this node</returns>
        public override object GetIconHandle(bool open)
        {
            // An image index of -1 means no image was chosen. In that case the base class picks
            // the icon; any other index is looked up in the project's image handler.
            int index = this.ImageIndex;
            if (-1 == index)
            {
                return base.GetIconHandle(open);
            }
            else
            {
                return this.ProjectMgr.ImageHandler.GetIconHandle(index);
            }
        }

        /// <summary>
        /// Redeclared abstract so that every concrete node must supply a caption. Url below returns
        /// this same value.
        /// </summary>
        public override abstract string Caption { get; }

        public override Guid ItemTypeGuid
        {
            get
            {
                return VSConstants.GUID_ItemType_PhysicalFile;
            }
        }

        public override int MenuCommandId
        {
            get
            {
                return VsMenus.IDM_VS_CTXT_ITEMNODE;
            }
        }

        public override string Url
        {
            get
            {
                return Caption;
            }
        }

        /// <summary>
        /// Returning null means no automation object is exposed for these nodes.
        /// </summary>
        public override object GetAutomationObject()
        {
            return null;
        }

        /// <summary>
        /// Deletion from storage is not performed for these nodes
        /// </summary>
        /// <param name="path">The path to the file being deleted</param>
        protected internal override void DeleteFromStorage(string path)
        {
        }


        /// <summary>
        /// Provides information about properties and their values 
        /// for use in the Properties browser window
        /// </summary>
        /// <param name="propId">The given property id.</param>
        /// <returns>The property or base.GetProperty</returns>
        public override object GetProperty(int propId)
        {

            // Only the four navigation ids below are answered here; every other id falls through
            // to base.GetProperty. VSITEMID.Nil is the uint 0xFFFFFFFF, which cannot be cast to
            // int in a checked context, so unchecked is used and the caller receives -1.
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_FirstChild:
                    return this.FirstChild != null ? (int)this.FirstChild.ID : unchecked((int)VSConstants.VSITEMID.Nil);

                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    // Walks the children from FirstChild and stops at the first one whose
                    // IsHiddenItem value converts to false. For children A (hidden) and B
                    // (visible), B's ID is returned; if all children are hidden, Nil is returned.
                    // Convert.ToBoolean(null) is false, so a child that returns null counts as
                    // visible.
                    HierarchyNode child = this.FirstChild;
                    while (child != null)
                    {
                        if (!Convert.ToBoolean(child.GetProperty((int)__VSHPROPID.VSHPROPID_IsHiddenItem)))
                        {
                            break;
                        }

                        child = child.NextSibling;
                    }
                    return child != null ? (int)child.ID : unchecked((int)VSConstants.VSITEMID.Nil);

                case __VSHPROPID.VSHPROPID_NextSibling:
                    return this.NextSibling != null ? (int)this.NextSibling.ID : unchecked((int)VSConstants.VSITEMID.Nil);

                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    // Same walk as for the first visible child, but it starts at this node's next
                    // sibling and advances through the following siblings.
                    HierarchyNode sibling = this.NextSibling;
                    while (sibling != null)
                    {
                        if (!Convert.ToBoolean(sibling.GetProperty((int)__VSHPROPID.VSHPROPID_IsHiddenItem)))
                        {
                            break;
                        }

                        sibling = sibling.NextSibling;
                    }
                    return sibling != null ? (int)sibling.ID : unchecked((int)VSConstants.VSITEMID.Nil);
            }

            return base.GetProperty(propId);
        }

        protected override bool CanShowDefaultIcon()
        {
            return true;
        }

        /// <summary>
        /// Overridden property to determine if this node can be deleted
        /// Deletion is disallowed for these nodes
        /// </summary>
        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            // Every delete operation is refused. DeleteFromStorage is also empty, so no file is
            // ever removed through these nodes.
            return false;
        }

        /// <summary>
        /// Delegates actions to the owning studio package, used to add a pane tool window to the current frame
        /// </summary>
        protected virtual void AddEditor(IVsWindowFrame frame)
        {
            package.AddFrame(frame);
        }

        /// <summary>
        /// dotNetAlias is ignored; editing always runs the node's default action.
        /// </summary>
        public virtual void Edit(bool dotNetAlias)
        {
            DoDefaultAction();
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public MgFileNodeBase(ProjectNode root, ProjectElement element) : base(root, element)
        {
            // Marks the node as having a designer before the package is captured for later use by
            // AddEditor.
            HasDesigner = true;

            package = (StudioPackageBase)root.Package;
        }
    }

    /// <summary>
    /// Custom document manager to handle open behaviour when double clicking a file node
    /// </summary>
    public class MgFileNodeDocumentManager : DocumentManager
    {
        /// <summary>
        /// Holds the node so that the Open overloads can reach its project manager, caption, ID and
        /// DocCookie.
        /// </summary>
        public MgFileNodeDocumentManager(MgFileNodeBase node) : base(node)
        {
        }
        /// <summary>
        /// ElementNode.DoDefaultAction calls this overload twice. The first call uses DoNotShow, so
        /// the frame can be handed to AddEditor; the second call uses Show, which displays it.
        /// </summary>
        public int Open(bool newFile, bool openWith, Guid logicalView, out IVsWindowFrame frame,
            WindowFrameShowAction windowFrameAction)
        {
            frame = null;
            IVsRunningDocumentTable rdt = Node.ProjectMgr.Site.GetService(typeof(SVsRunningDocumentTable)) as
                IVsRunningDocumentTable;
            // If the running document table service is unavailable, E_FAIL is returned and frame
            // stays null.
            if (rdt == null)
                return VSConstants.E_FAIL;

            // RDT_NoLock looks the document up without adding a lock. If the document is not open,
            // the call returns S_FALSE, which ThrowOnFailure does not treat as failure, and
            // docDataExisting stays IntPtr.Zero.
            _VSRDTFLAGS rdtFlags = _VSRDTFLAGS.RDT_NoLock;
            IntPtr docDataExisting = IntPtr.Zero;
            IVsHierarchy hierarchy;
            uint itemid;
            uint docCookie;
            string moniker = GetFullPathForDocument();
            int returnValue = VSConstants.S_OK;
            try
            {
                ErrorHandler.ThrowOnFailure(rdt.FindAndLockDocument((uint)rdtFlags, moniker,
                    out hierarchy, out itemid, out docDataExisting,
                    out docCookie));

                ErrorHandler.ThrowOnFailure(this.Open(newFile, openWith, ref logicalView, docDataExisting, out frame,
                    windowFrameAction));
            }
            catch (COMException e)
            {
                // File already open, it's ok
                Trace.WriteLine("Exception :" + e.Message);
                // Any COM failure, whether from the lookup or the open, becomes the return value
                // instead of propagating; frame may be null here.
                returnValue = e.ErrorCode;
            }
            finally
            {
                // The document data pointer comes back with a reference held for the caller. It is
                // released on every path, success or failure, once the open has used it.
                if (docDataExisting != IntPtr.Zero)
                {
                    Marshal.Release(docDataExisting);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Fixes the editor to the repository editor factory's type GUID, with no editor flags and
        /// no physical view. A non-empty editor GUID makes the private overload use
        /// OpenSpecificEditor unless openWith is set.
        /// </summary>
        public virtual int Open(bool newFile, bool openWith, ref Guid logicalView, IntPtr docDataExisting,
            out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            Guid xmlWizardEditorType = typeof(NodeTypes.Repository.RepositoryEditorFactory).GUID;
            return this.Open(newFile, openWith, 0, ref xmlWizardEditorType, null, ref logicalView,
                docDataExisting, out windowFrame, windowFrameAction);
        }

        private int Open(
            bool newFile,
            bool openWith,
            uint editorFlags,
            ref Guid editorType,
            string physicalView,
            ref Guid logicalView,
            IntPtr docDataExisting,
            out IVsWindowFrame windowFrame,
            WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            // If the node is missing or its project is closed, the call fails early with
            // windowFrame null and nothing is opened.
            if (this.Node == null ||
                    this.Node.ProjectMgr == null ||
                    this.Node.ProjectMgr.IsClosed)
            {
                return VSConstants.E_FAIL;
            }

            int returnValue = VSConstants.S_OK;
            String caption = this.GetOwnerCaption();
            string moniker = this.GetFullPathForDocument();

            IVsUIShellOpenDocument openDoc = this.Node.ProjectMgr.Site.GetService(typeof(SVsUIShellOpenDocument)) as
                  IVsUIShellOpenDocument;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp = this.Node.ProjectMgr.Site.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)) as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
            try
            {
                // The project is told about the item before any editor call, whichever branch is
                // taken.
                this.Node.ProjectMgr.OnOpenItem(moniker);

                int opened = VSConstants.E_FAIL;
                // openWith shows the Open With dialog, so the user chooses the editor instead of
                // the fixed editor type.
                if (openWith)
                {
                    // Use OpenWith 
                    opened = openDoc.OpenStandardEditor(
                             (uint)__VSOSEFLAGS.OSE_UseOpenWithDialog,
                             moniker,
                             ref logicalView,
                             caption,
                             (IVsUIHierarchy)this.Node.ProjectMgr, // Project
                             this.Node.ID, // Item id of the project node
                             docDataExisting, // Existing doc data of an open document if applicable
                             psp,
                             out windowFrame);
                }
                else
                {
                    // openFlags is used only by the standard-editor call. The specific-editor call
                    // takes editorFlags instead.
                    __VSOSEFLAGS openFlags = 0;
                    if (newFile)
                        openFlags |= __VSOSEFLAGS.OSE_OpenAsNewFile;

                    if (editorType != Guid.Empty)
                    {
                        opened = openDoc.OpenSpecificEditor(
                            editorFlags,
                            moniker,
                            ref editorType,
                            this.Node.Caption,
                            ref logicalView,
                            caption,
                            (IVsUIHierarchy)this.Node.ProjectMgr, // Project
                            this.Node.ID,
                            docDataExisting, // Existing doc data of an open document if applicable
                            psp,
                            out windowFrame);
                    }
                    else
                    {
                        // Let the project determine the editor for us
                        openFlags |= __VSOSEFLAGS.OSE_ChooseBestStdEditor;
                        opened = openDoc.OpenStandardEditor(
                            (uint)openFlags,
                            moniker,
                            ref logicalView,
                            caption,
                            (IVsUIHierarchy)this.Node.ProjectMgr, // Project
                            this.Node.ID,
                            docDataExisting, // Existing doc data of an open document if applicable
                            psp,
                            out windowFrame);
                    }
                }

                // A cancelled save prompt is not treated as an error. In that case returnValue
                // stays S_OK and execution continues to the frame check.
                if (ErrorHandler.Failed(opened) && opened != VSConstants.OLE_E_PROMPTSAVECANCELLED)
                {
                    ErrorHandler.ThrowOnFailure(opened);
                }

                // If no frame was produced, for example after a cancel, the cookie and show steps
                // are skipped.
                if (windowFrame != null)
                {
                    object docData;
                    if (newFile)
                    {
                        // Set the new document name for documents opened by using WindowsFormDesigner
                        ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData,
                            out docData));
                        // For a new file, the document data is given the moniker as its untitled
                        // path.
                        ErrorHandler.ThrowOnFailure(((IVsPersistDocData)docData).SetUntitledDocPath(moniker));
                    }

                    docData = null;
                    ErrorHandler.ThrowOnFailure(
                        windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocCookie, out docData));
                    // The cookie arrives as a boxed int. It has to be unboxed to int before the
                    // conversion to uint, because unboxing straight to uint would throw
                    // InvalidCastException.
                    this.Node.DocCookie = (uint)(int)docData;

                    // DoNotShow matches none of these branches, so the frame is left as the open
                    // call returned it. This is the case the first call in
                    // ElementNode.DoDefaultAction relies on.
                    if (windowFrameAction == WindowFrameShowAction.Show)
                        ErrorHandler.ThrowOnFailure(windowFrame.Show());
                    else if (windowFrameAction == WindowFrameShowAction.ShowNoActivate)
                        ErrorHandler.ThrowOnFailure(windowFrame.ShowNoActivate());
                    else if (windowFrameAction == WindowFrameShowAction.Hide)
                        ErrorHandler.ThrowOnFailure(windowFrame.Hide());
                }
            }
            catch (COMException e)
            {
                Trace.WriteLine("Exception e:" + e.Message);
                returnValue = e.ErrorCode;
                // On failure, any frame that was created is closed and the COM error code is
                // returned to the caller.
                DocumentManager.CloseWindowFrame(ref windowFrame);
            }

            return returnValue;
        }
    }
}
