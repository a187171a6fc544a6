/*
 * Hosts a Visual Studio tool window whose content is the shell's UI hierarchy window, and swaps
 * VsHierarchy instances into it. ReplaceHierarchy sites the new hierarchy with the package's OLE
 * service provider. It initializes the window with the first hierarchy and adds later ones as
 * extra views, then assigns Hierarchy. The Hierarchy setter moves the hierarchy-event subscription
 * and the NodePicked handler from the old instance to the new one. Picked nodes reach
 * HandleNodePicked for subclasses, while the IVsHierarchyEvents callbacks return S_OK unless
 * overridden.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using IServiceProvider = System.IServiceProvider;

namespace TorriMex.Common.VisualStudio.Tree
{
    public class VsHierarchyWindowPane : ToolWindowPane, IVsHierarchyEvents
    {
        private VsHierarchy hierarchy;
        /// <summary>
        /// Cookie from AdviseHierarchyEvents for the current hierarchy; the setter hands it back to
        /// unadvise, so it must stay paired with that instance.
        /// </summary>
        private uint eventsCookie;
        /// <summary>
        /// Becomes true after the first ReplaceHierarchy calls Init; the window is initialized
        /// once, and later hierarchies go through AddUIHierarchy.
        /// </summary>
        private bool inited = false;

        protected VsHierarchy Hierarchy
        {
            get { return hierarchy; }
            private set
            {
                // Assigning the instance already held does nothing, so its subscriptions are left
                // as they are.
                if (hierarchy != value)
                {
                    // Detach from the old instance first, so it no longer calls back into this
                    // pane.
                    if (hierarchy != null)
                    {
                        hierarchy.UnadviseHierarchyEvents(eventsCookie);
                        hierarchy.NodePicked -= hierarchy_NodePicked;
                    }

                    hierarchy = value;

                    if (hierarchy != null)
                    {
                        hierarchy.AdviseHierarchyEvents(this, out eventsCookie);
                        hierarchy.NodePicked += hierarchy_NodePicked;
                    }
                }
            }
        }

        private void hierarchy_NodePicked(object sender, TreeNodePickedEventArgs e)
        {
            HandleNodePicked(e.NodeData, e.ShouldActivateNodeDocument);
        }

        public VsHierarchyWindowPane(string caption)
            : this()
        {
            Caption = caption;
        }

        public VsHierarchyWindowPane()
        {
            // Setting ToolClsid makes the shell create its UI hierarchy window as this pane's
            // content, which HierarchyWindow later reads back from the frame.
            ToolClsid = VSConstants.CLSID_VsUIHierarchyWindow;
        }

        public IVsUIHierarchyWindow HierarchyWindow
        {
            get
            {
                // Frame is null until the shell creates the window, so this returns null before
                // then; ReplaceHierarchy and RemoveHierarchy need the window to exist when they
                // are called.
                IVsWindowFrame windowFrame = Frame as IVsWindowFrame;
                object hierarchyWindowAsObj;

                // get the hierarchy window from the window-frame
                if (windowFrame != null &&
                windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out hierarchyWindowAsObj 
                    ) == VSConstants.S_OK)
                {
                    return (IVsUIHierarchyWindow)hierarchyWindowAsObj;
                }

                return null;
            }
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            Package package = (Package)Package;
        }

        public void ReplaceHierarchy(VsHierarchy newHierarchy)
        {
            if (newHierarchy == Hierarchy) return;
            
            // The old hierarchy leaves the window here but stays subscribed to events until
            // Hierarchy is reassigned at the end.
            if (Hierarchy != null)
                HierarchyWindow.RemoveUIHierarchy((IVsUIHierarchy)Hierarchy);

            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)((IServiceProvider)Package).GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider));

            // The hierarchy is sited before it is shown, so it can reach shell services when the
            // window queries it.
            newHierarchy.SetSite(serviceProvider);

            if (!inited)
            {
                object dummy;

                uint hierFlags = 0x0000004F;

                //Init [global hier window]
                HierarchyWindow.Init((IVsUIHierarchy)newHierarchy, hierFlags, out dummy);
                inited = true;
            }
            else
            {
                //Additional hierarchy as a tabbed view within the hierarchy window
                const uint VSAI_SINGLESELECT = 0x00000001;

                HierarchyWindow.AddUIHierarchy((IVsUIHierarchy)newHierarchy, VSAI_SINGLESELECT);
            }

            // Assigning last moves event subscriptions to the new hierarchy only after it is in
            // the window.
            Hierarchy = newHierarchy;
        }

        public void RemoveHierarchy()
        {
            if (Hierarchy != null)
            {
                HierarchyWindow.RemoveUIHierarchy((IVsUIHierarchy)Hierarchy);
                // Clearing through the setter unadvises events and drops the NodePicked handler;
                // inited stays true, so the next ReplaceHierarchy uses AddUIHierarchy rather than
                // Init.
                Hierarchy = null;
            }
        }

        #region IVsHierarchyEvents members

        public virtual int OnInvalidateIcon(IntPtr hicon)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnInvalidateItems(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnItemDeleted(uint itemid)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnItemsAppended(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnPropertyChanged(uint itemid, int propid, uint flags)
        {
            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Subclasses override this to react when a node is picked; the base does nothing.
        /// </summary>
        protected virtual void HandleNodePicked(ITreeNodeData treeNodeData, bool activateDocument)
        {
        }
    }
}
