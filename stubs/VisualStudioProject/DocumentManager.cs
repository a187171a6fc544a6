// Stand-in for the Visual Studio project framework: opens a node's document through the shell.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Opens, shows and closes the window frame of a node's document with the shell's
    /// IVsUIShellOpenDocument; the node's project is the document's owner.
    /// </summary>
    public class DocumentManager
    {
        public DocumentManager(HierarchyNode node)
        {
            Node = node;
        }

        protected HierarchyNode Node { get; private set; }

        /// <summary>
        /// Opens the document in the editor the shell picks for it.
        /// </summary>
        public virtual int Open(bool newFile, bool openWith, ref Guid logicalView, IntPtr docDataExisting,
            out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            Guid editorType = Guid.Empty;
            return OpenWithSpecific(0, ref editorType, null, ref logicalView, docDataExisting, out windowFrame, windowFrameAction);
        }

        /// <summary>
        /// Opens the document in the given editor (the shell's choice when editorType is empty).
        /// </summary>
        public virtual int OpenWithSpecific(uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView,
            IntPtr docDataExisting, out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            if (Node == null || Node.ProjectMgr == null || Node.ProjectMgr.IsClosed)
            {
                return VSConstants.E_FAIL;
            }

            string moniker = GetFullPathForDocument();
            IVsUIShellOpenDocument openDoc = Node.ProjectMgr.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            IOleServiceProvider serviceProvider = Node.ProjectMgr.Site.GetService(typeof(IOleServiceProvider)) as IOleServiceProvider;
            if (openDoc == null)
            {
                return VSConstants.E_FAIL;
            }

            try
            {
                Node.ProjectMgr.OnOpenItem(moniker);
                int result;
                if (editorType == Guid.Empty)
                {
                    result = openDoc.OpenStandardEditor((uint)__VSOSEFLAGS.OSE_ChooseBestStdEditor, moniker, ref logicalView,
                        GetOwnerCaption(), (IVsUIHierarchy)Node.ProjectMgr, Node.ID, docDataExisting, serviceProvider, out windowFrame);
                }
                else
                {
                    result = openDoc.OpenSpecificEditor(editorFlags, moniker, ref editorType, physicalView, ref logicalView,
                        GetOwnerCaption(), (IVsUIHierarchy)Node.ProjectMgr, Node.ID, docDataExisting, serviceProvider, out windowFrame);
                }
                ErrorHandler.ThrowOnFailure(result);

                if (windowFrame != null)
                {
                    object cookie;
                    if (ErrorHandler.Succeeded(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocCookie, out cookie)) && cookie != null)
                    {
                        Node.DocCookie = unchecked((uint)(int)cookie);
                    }
                    switch (windowFrameAction)
                    {
                        case WindowFrameShowAction.Show:
                            ErrorHandler.ThrowOnFailure(windowFrame.Show());
                            break;
                        case WindowFrameShowAction.ShowNoActivate:
                            ErrorHandler.ThrowOnFailure(windowFrame.ShowNoActivate());
                            break;
                        case WindowFrameShowAction.Hide:
                            ErrorHandler.ThrowOnFailure(windowFrame.Hide());
                            break;
                    }
                }
                return result;
            }
            catch (COMException e)
            {
                CloseWindowFrame(ref windowFrame);
                return e.ErrorCode;
            }
        }

        /// <summary>
        /// The caption of the document's owner: the project's.
        /// </summary>
        protected string GetOwnerCaption()
        {
            return Node.ProjectMgr.Caption;
        }

        protected string GetFullPathForDocument()
        {
            return Node.GetMkDocument();
        }

        /// <summary>
        /// Closes the frame without saving and clears the reference.
        /// </summary>
        public static void CloseWindowFrame(ref IVsWindowFrame windowFrame)
        {
            if (windowFrame != null)
            {
                try
                {
                    windowFrame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave);
                }
                finally
                {
                    windowFrame = null;
                }
            }
        }
    }
}
