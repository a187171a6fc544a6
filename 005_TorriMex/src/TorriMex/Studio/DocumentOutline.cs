/*
 * Shows the components of a designer host as a tree inside a dockable outline control. From that
 * tree the user can select, rename, filter, reorder and reparent controls. SetDesignerHost
 * subscribes to the host's change and selection services, and every add, remove or change only
 * sets IsDirty, which hooks Application.Idle so that OnIdle later rebuilds the whole tree through
 * UpdateTreeView. Tree selection and designer selection follow each other in both directions
 * through the componentToNodeMapping table. Moves by drag, by the up/down/in/out buttons or by
 * paste are checked by IsValidDropTarget and carried out by MoveControl inside a designer
 * transaction, while shell commands arrive through IOleCommandTarget and are routed to the undo
 * manager, the menu service or inline rename.
 */
using Component = System.ComponentModel.Component;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Studio.Designer.Menu;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Project;
using com.torrimex.controls;
using com.torrimex.controls.designers;
using TorriMex.Studio.Controls;
using System.Drawing.Text;
using TorriMex.Common.Utils;
using Microsoft.VisualStudio.Project;
using Controls.com.torrimex.support;

namespace TorriMex.Studio
{
    /// <summary>
    /// This class implements a simple document outline window for any document
    /// that implements IDesignerHost.
    /// </summary>
    public class DocumentOutline : UserControl, IOleCommandTarget, System.IServiceProvider
    {
        // Event IDs:
        private static readonly object EVENT_SELECTIONCHANGED = new object();

        //state data
        private IComponentChangeService componentChangeService;
        /// <summary>
        /// Fetched when a host is set and fetched again on the host's LoadComplete; while it is
        /// null, IsInheritedLocked and IsInheritedReadOnly both report false.
        /// </summary>
        private IInheritanceService inherSvc;
        private ISelectionService selectionService;
        /// <summary>
        /// The host's undo manager seen as a command target; Exec and QueryStatus hand the undo and
        /// redo command family straight to it instead of looking those commands up in the menu
        /// service.
        /// </summary>
        private IOleCommandTarget undoHandler;
        /// <summary>
        /// Menu service built by SetSurface around the shell's service and the host surface; it is
        /// what this control's IServiceProvider returns for IMenuCommandService and what shows the
        /// context menu, while menusvc is the host's own service used for command lookup.
        /// </summary>
        private IMenuCommandService localmenuservice;
        /// <summary>
        /// Filled lazily by the MenuCommandService property and reset to null by SetDesignerHost,
        /// so the first lookup after a host change asks the new host.
        /// </summary>
        private IMenuCommandService menusvc;
        /// <summary>
        /// Used only to query the shell UI context behind IsDebugging; when it is null, moves are
        /// never blocked for debugging.
        /// </summary>
        private IVsMonitorSelection monitorSelectionService;
        private IDesignerHost designerHost;
        private System.IServiceProvider serviceProvider;
        /// <summary>
        /// Holds only components whose nodes were collapsed, keyed by component, with the value
        /// false; it is filled just before a rebuild and cleared right after, so AddComponent
        /// expands every node not listed here.
        /// </summary>
        private Hashtable expandedstate = new Hashtable();
        /// <summary>
        /// Maps a component Type to an index in the tree's ImageList; it is cleared on every
        /// rebuild, so each type looks up its toolbox bitmap once per rebuild.
        /// </summary>
        private Hashtable typeIcons = new Hashtable();
        /// <summary>
        /// Component to TreeNode lookup used to sync designer selection into the tree and to stop a
        /// component reachable from more than one parent from being added twice.
        /// </summary>
        private Hashtable componentToNodeMapping = new Hashtable();
        /// <summary>
        /// Components allowed into the tree during a single rebuild; it is filled and cleared
        /// inside UpdateTreeView, so AddComponent reached from anywhere else finds it empty and
        /// adds nothing.
        /// </summary>
        private Hashtable validComponents = new Hashtable();
        /// <summary>
        /// treeViewBackup is never added to Controls; it holds a copy of the tree as last built,
        /// before any filter pruned it.
        /// </summary>
        private TreeView treeView, treeViewBackup;
        /// <summary>
        /// Non-null only while a left-button drag that started on an unlocked node is in progress;
        /// while set, node clicks do not change selection and MoveControl reselects the moved
        /// control.
        /// </summary>
        private TreeNode draggedNode;
        /// <summary>
        /// Node under in-place rename; OnDrawTreeNode skips its text and selection colours so the
        /// edit box is not painted over.
        /// </summary>
        private TreeNode currentlyEditedNode;
        /// <summary>
        /// Handle of the node that last received the insertion mark, so mouse moves only send a new
        /// mark when the node under the cursor changes; IntPtr.Zero means no mark is shown.
        /// </summary>
        private IntPtr lastInsertionMarkPosition;
        /// <summary>
        /// Set for the length of a rebuild; OnDrawTreeNode draws nothing while it is true.
        /// </summary>
        internal bool suppressPainting;
        private Bitmap typeImage, collapseImage, expandImage, upImage, downImage, inImage, outImage, zOrderMode;
        /// <summary>
        /// Shared by all instances and created by the first constructor that runs; the bold font
        /// draws component names and the default font draws type text.
        /// </summary>
        private static Font boldFont = null, defaultFont = null;
        private ToolStrip toolStrip;
        /// <summary>
        /// Drop-down whose three items act as one choice read by index throughout the class: item 0
        /// shows names only, item 1 adds the short type, item 2 adds the full type with the peer's
        /// data string.
        /// </summary>
        private ToolStripDropDownButton fullNameButton;
        private ToolStripButton expandButton, collapseButton, downButton, upButton, inButton, outButton, zOrderModeButton;
        /// <summary>
        /// Filter box; the code treats WaterMark being false as the user having typed text, which
        /// turns on filtering and turns off the move buttons.
        /// </summary>
        public ToolStripFilterTextBox toolStripTextBox;
        /// <summary>
        /// Exec clears this before running a command, and OnComponentAdded stores the first control
        /// added afterwards, so after a paste it holds the pasted control.
        /// </summary>
        private Control pastedControl;
        /// <summary>
        /// Toolbar button to focus again once the next rebuild finishes, so keyboard users stay on
        /// the button they pressed.
        /// </summary>
        private ToolStripItem selectItem;
        private bool isDirty;
        /// <summary>
        /// Zero means the UI context cookie has not been fetched yet.
        /// </summary>
        private uint debuggingCookie;

        /// <summary>
        /// Command GUID values used for floating menus:
        /// </summary>
        #region command guids
        private class DocumentOutlineCommands
        {
            /// <summary>
            /// Command group of the context menu shown by ShowContextMenu.
            /// </summary>
            internal static readonly Guid wfcMenuGroup = new Guid("{74D21312-2AEE-11d1-8BFB-00A0C90F26F7}");
            /// <summary>
            /// Command passed to the local menu service to pop up the outline's context menu.
            /// </summary>
            internal static readonly CommandID ContextMenuCommand = new CommandID(wfcMenuGroup, 0x504);

            /// <summary>
            /// Command ids compared with nCmdId in Exec and QueryStatus; the rename and edit-mode
            /// ids both start in-place label editing, while the pane-activate id cancels an edit in
            /// progress.
            /// </summary>
            internal const int cmdidPaneActivateDocWindow = 0x121;
            internal const int cmdidRename = 0x96;
            internal const int cmdidEditMode = 0x152;

            /// <summary>
            /// Private constructor so the holder class is only used for its static members.
            /// </summary>
            private DocumentOutlineCommands()
            {
            }
        }
        #endregion command guids

        #region struct offsets
        internal enum __GETOBJS
        {
            ALL = 1,
            SELECTED = 2
        }
        #endregion struct offsets

        /// <summary>
        /// Builds the tree and the tool strip, then, for the first instance only, takes the shared
        /// fonts and the back colour from the IUIService styles and falls back to a named default
        /// font; later instances reuse the static fonts and keep the default BackColor.
        /// </summary>
        public DocumentOutline(System.IServiceProvider serviceProvider)
        {
            // A one-pixel padding leaves a thin band of BackColor around the docked tree and tool
            // strip.
            Padding = new Padding(1);

            // Initialize UI parts of this control
            Size = new Size(200, 200);

            // Save reference to service provider object so that we can create a
            // new designer menu service for the control when need.
            this.serviceProvider = serviceProvider;

            // The tree is added to Controls before the tool strip; with WinForms docking the last
            // added control docks first, so the top strip takes its row and the filled tree gets
            // the rest.
            SetupTreeView();
            SetupToolStrip();

            if( defaultFont == null)
            {
                IUIService uiSvc = serviceProvider.GetService( typeof( IUIService ) ) as IUIService;
                
                if( uiSvc != null )
                {
                    // A missing style key leaves defaultFont null, which the check below catches.
                    defaultFont = (Font)uiSvc.Styles[ "DialogFont" ];
                    BackColor = (Color)uiSvc.Styles[ "VsColorToolWindowBorder" ];
                }
                else
                {
                    BackColor = SystemColors.ControlDark;
                }
                // Fallback when the UI service is absent or has no dialog font style; the size
                // follows the WinForms default font.
                if(defaultFont == null)
                    defaultFont = new Font(CommonEnvironment.GetDefaultFontName(true), Control.DefaultFont.Size);
                // Names are drawn in this bold variant and the type text in the control's regular
                // Font.
                boldFont = new Font(defaultFont, FontStyle.Bold);
                
            }
            Font = defaultFont;
        }

        //state management

        public void SetDesignerHost(IDesignerHost designerHost)
        {
            // Setting the same host again returns early, so handlers are never subscribed twice
            // for one host.
            if (designerHost == this.designerHost) 
                return;

	        // Handlers on the previous host are removed before the field is overwritten, since
	        // UnregisterHandlers reads designerHost.
	        if (this.designerHost != null) 
                UnsetDesignerHost();

            this.designerHost = designerHost;
	        // Forces the MenuCommandService property to fetch from the new host on next use.
	        menusvc = null;

            if (designerHost != null)
            {
                // The inheritance service is fetched now and fetched again on LoadComplete.
                designerHost.LoadComplete += new EventHandler(OnLoadComplete);
                inherSvc = (IInheritanceService)designerHost.GetService(typeof(IInheritanceService));

                componentChangeService = (IComponentChangeService)designerHost.GetService(typeof(IComponentChangeService));
                // All three change events only mark the tree dirty; the rebuild itself waits for
                // the next idle.
                componentChangeService.ComponentAdded += new ComponentEventHandler(OnComponentAdded);
                componentChangeService.ComponentRemoved += new ComponentEventHandler(OnComponentRemoved);
                componentChangeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);

                selectionService = (ISelectionService)designerHost.GetService(typeof(ISelectionService));
                // Designer selection changes are mirrored into the tree by OnSelectionChanged.
                selectionService.SelectionChanged += new EventHandler(OnSelectionChanged);

                designerHost.GetService(typeof(IUIService));

                undoHandler = designerHost.GetService(typeof(IOleUndoManager)) as IOleCommandTarget;

                // Can be null, in which case IsDebugging reports false.
                monitorSelectionService = (IVsMonitorSelection)designerHost.GetService(typeof(IVsMonitorSelection));

                // Requires RootComponent to implement IDesignerContainer with a current editable
                // form whose peer is a DesignerFormPeer; the casts inside throw otherwise.
                InitZOrderButton();

                toolStrip.Show();
            }
            else
            {
                // Without a host the toolbar has nothing to act on, and UpdateTreeView below
                // leaves the tree empty.
                toolStrip.Hide();
            }
            // Rebuilds at once rather than waiting for idle, so the tree matches the new host
            // immediately.
            UpdateTreeView();
            Resize += new EventHandler(DocumentOutline_Resize);
            // Double buffering reduces flicker when the owner-drawn tree repaints.
            DoubleBuffered = true;
        }

        public void SetSurface(TorriMex.Studio.Designer.HostSurface hostSurface)
        {
            //	keep our own instance of menu service to make sure that intercepted commands be routed to 
            //	the host surface and not to the forms editor on the LocalService.SelectionContainer !
            localmenuservice = new DesignerMenuService(this.serviceProvider.GetService(typeof(IMenuCommandService)) as IMenuCommandService, hostSurface)
            {
                // Both settings are applied to the wrapping menu service as they stand; their
                // effect lies inside DesignerMenuService.
                HideLogicCommands = true,
                IgnoreClickOnControlVerification = true
            };
        }

        /// <summary>
        /// Forces any pending invalidated area to paint right away after a resize.
        /// </summary>
        private void DocumentOutline_Resize(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Only the z-order mode button is affected; move buttons are governed by
        /// EnableUpDownInOutButtonState.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            zOrderModeButton.Enabled = !isReadOnly;
        }

        /// <summary>
        /// Subscribes to the current form peer's ZOrderChanged so the button follows z-order mode
        /// changes made outside this control, then shows the current mode.
        /// </summary>
        private void InitZOrderButton()
        {
            DesignerForm form = ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm;
            
            DesignerFormPeer FormPeer = (DesignerFormPeer)form.DesignerComponentPeer;
            FormPeer.ZOrderChanged += new EventHandler(ZOrderChangeHandler);
            SetZOrderButtonCheckState();
        }

        /// <summary>
        /// Syncs the button to the form: Checked means manual z-order and Unchecked means
        /// automatic, for example IsAutomaticZOrder true gives Unchecked.
        /// </summary>
        private void SetZOrderButtonCheckState()
        {
            // The handler is detached while the state is set in code so that the change is not
            // written back to the form through a new transaction.
            zOrderModeButton.CheckStateChanged -= new EventHandler(zOrderModeButton_CheckStateChanged);
            
            DesignerForm form = ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm;
            // Framesets keep the button disabled.
            if (form is DesignerFormFrameSet)
            {
                zOrderModeButton.Enabled = false;
            }
            zOrderModeButton.CheckState = form.IsAutomaticZOrder ? CheckState.Unchecked : CheckState.Checked;
            zOrderModeButton.CheckStateChanged += new EventHandler(zOrderModeButton_CheckStateChanged);
        }

        /// <summary>
        /// Kept as a separate entry point used by SetDesignerHost when switching hosts.
        /// </summary>
        private void UnsetDesignerHost()
        {
            UnregisterHandlers();
        }

        /// <summary>
        /// Removes the subscriptions SetDesignerHost made; a newly created delegate for the same
        /// target and method compares equal, so each -= removes the earlier handler.
        /// </summary>
        private void UnregisterHandlers()
        {
            designerHost.LoadComplete -= new EventHandler(OnLoadComplete);
            componentChangeService.ComponentAdded -= new ComponentEventHandler(OnComponentAdded);
            componentChangeService.ComponentRemoved -= new ComponentEventHandler(OnComponentRemoved);
            componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            selectionService.SelectionChanged -= new EventHandler(OnSelectionChanged);
            
            // The z-order handler is detached only when a root component and an editable form
            // still exist.
            if(designerHost.RootComponent!=null) 
            {
                DesignerForm form = ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm;

                if( form != null )
                {
                    DesignerFormPeer FormPeer = (DesignerFormPeer)form.DesignerComponentPeer;
                    FormPeer.ZOrderChanged -= new EventHandler(ZOrderChangeHandler);
                }
            }
            
        }

        //UI creation
        private void AddComponent(TreeNode node, IComponent component)
        {
            // Adds component under node, or as a root when node is null, then recurses into its
            // children; components already mapped or missing from validComponents are skipped, so
            // each component shows up at most once per rebuild.
            if (!componentToNodeMapping.Contains(component))
            {
                if (validComponents.ContainsKey(component) == false)
                    return;

                // The runtime type is the key for the icon cache.
                object componentType = component.GetType();
                // The label comes from GetPaddedString; when "None" is not checked, components
                // with class info get their short class name put in front, so two items with the
                // same name but different types get distinct labels. The node Text matters for
                // filtering, since painting is done by OnDrawTreeNode.
                string componentName = GetPaddedString(component);
                // Handling the case of two having the equal control name but different in types.
                if ((component is IGetClassInfo) == true && ((ToolStripMenuItem)fullNameButton.DropDownItems[0]).Checked == false)
                    componentName = (( IGetClassInfo )component).GetClassName(InfoType.Name) + componentName;
    
                TreeNode childNode = new TreeNode(componentName);

                // The icon is looked up once per type per rebuild: the component type is mapped to
                // its control base type and that type's ToolboxBitmapAttribute supplies the image;
                // types with no image get no cache entry and keep the tree's default image index.
                if (typeIcons.Contains(componentType) == false)
                {
                    Image typeIcon = null;

                    // These controls were not subjected to the controls mapping
                    Type hostingType = ProjectManager.Instance.ModelsDataManager.GetControlBaseType(component.GetType());
                    ToolboxBitmapAttribute attributes = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(hostingType)[typeof(ToolboxBitmapAttribute)];
                    if (attributes != null)
                    {
                        typeIcon = attributes.GetImage(hostingType);
                    }

                    if (typeIcon != null)
                    {
                        if (treeView.ImageList == null)
                        {
                            treeView.ImageList = new ImageList();
                        }
                        treeView.ImageList.Images.Add(typeIcon);

                        // The new image is the last one in the list, so its index is Count minus
                        // one.
                        typeIcons.Add(componentType, treeView.ImageList.Images.Count-1);
                    }
                }
                if (typeIcons.Contains(componentType))
                {
                    childNode.ImageIndex = (int)typeIcons[componentType];
                    childNode.SelectedImageIndex = (int)typeIcons[componentType];
                }

                childNode.Tag = component;

                // Nodes expand unless they were recorded as collapsed before the rebuild, so
                // user-collapsed branches stay collapsed and new ones open.
                if (expandedstate.ContainsKey(component) == false)
                    childNode.Expand();

                // The mapping is recorded before recursing, so a child that lists this component
                // again is not added a second time.
                componentToNodeMapping.Add(component, childNode);

                // Designer components give their outline children through their peer; plain
                // controls fall back to their Controls collection, where only sited children are
                // added.
                if (component is IDesignerComponent)
                {
                    foreach (IComponent comp in ((IDesignerComponent)component).DesignerComponentPeer.DocumentOutlineChildren)
                    {
                        if (!componentToNodeMapping.Contains(comp))
                        {
                            AddComponent(childNode, comp);
                        }
                    }
                
                }
                else if (component is Control)
                {
                    foreach (IComponent childComponent in ((Control)component).Controls)
                    {
                        if ((childComponent.Site != null) && (!componentToNodeMapping.Contains(childComponent)))
                        {
                            AddComponent(childNode, childComponent);
                        }
                    }
                }

                // Children are attached to childNode before childNode joins its parent or the root
                // list.
                if (node != null)
                {
                    node.Nodes.Add(childNode);
                }
                else
                {
                    treeView.Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// True only when the node's component is sited, not locked, and exposes a browsable,
        /// non-read-only property named "Name_" under that attribute filter; a null node or tag
        /// gives false.
        /// </summary>
        private bool CanRenameNode(TreeNode node)
        {
            bool result = false;
            if (node != null)
            {
                IComponent component = (IComponent)node.Tag;
                if (component != null
                    && component.Site != null 
                    && IsLocked(component) == false)
                {
                    // The attribute filter limits the lookup to browsable, writable properties.
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties( component, new Attribute[]{
                        BrowsableAttribute.Yes, ReadOnlyAttribute.No });
                    // The lookup is by the exact name "Name_" as written.
                    PropertyDescriptor prop = props["Name_"];
                    result = prop != null && prop.IsReadOnly == false;
                }
            }
            return result;
        }

        /// <summary>
        /// Passing true to EndEdit cancels any in-place rename rather than committing it before the
        /// nodes collapse.
        /// </summary>
        private void collapseButton_Click(object sender, EventArgs e)
        {
            if(currentlyEditedNode!=null) {
                currentlyEditedNode.EndEdit(true);
            }
            treeView.CollapseAll();
        }

        /// <summary>
        /// A component with no DesignTimeVisibleAttribute counts as visible.
        /// </summary>
        private static bool DesignTimeVisible(IComponent component)
        {
            DesignTimeVisibleAttribute dtv = (DesignTimeVisibleAttribute)TypeDescriptor.GetAttributes(component)[typeof(DesignTimeVisibleAttribute)];
            return (dtv == null || dtv.Visible);
        }

        /// <summary>
        /// IsDirty is cleared before designerHost is set to null, because its setter does nothing
        /// without a host and would otherwise leave the idle handler hooked.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IsDirty = false;
                if (designerHost != null)
                {
                    UnregisterHandlers();
                    componentChangeService = null;
                    selectionService = null;
                    designerHost = null;
                }
                inherSvc = null;
                if (treeView.ImageList != null)
                {
                    treeView.ImageList.Dispose();
                }
                // The backup tree is not in Controls, so base disposal would not reach it.
                treeViewBackup.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Used whenever filtering is active or no move is valid.
        /// </summary>
        private void DisableUpDownInOutButtonState()
        {
            upButton.Enabled = false;
            downButton.Enabled = false;
            outButton.Enabled = false;
            inButton.Enabled = false;
        }

        /// <summary>
        /// Recomputes which of the up, down, in and out buttons apply to the selected node by
        /// testing IsValidDropTarget against neighbouring nodes. Each enabled button's Tag holds
        /// what its click handler needs: an int child index for a plain reorder, or a Control as
        /// the new parent.
        /// </summary>
        private void EnableUpDownInOutButtonState()
        {
            // A filtered tree does not show every sibling, so all move buttons stay off while
            // filter text is present.
            if (toolStripTextBox.WaterMark == false && toolStripTextBox.InnerTextBox.Text != "")
            {
                DisableUpDownInOutButtonState();
                return;
            }

            // All four start disabled; each test below can only enable its button.
            upButton.Enabled = downButton.Enabled = outButton.Enabled = inButton.Enabled = false;
            
            TreeNode selectedNode = treeView.SelectedNode;
            Component targetComponent = null;
            
            if (selectedNode != null) 
            {
                IComponent component = SelectedComponent;
                if (component != null && !IsLocked(component)) 
                {
                    Control newParent = null;
                    int newChildIndex = 0;

                    // Down means dropping over the next sibling, which lands the control just
                    // after it. Example with controls in tree order: selected at index 1, next at
                    // index 2; IsValidDropTarget keeps index 2 since 2 is not below 1, so the
                    // control moves to index 2.
                    if (IsValidDropTarget(selectedNode, selectedNode.NextNode, DragType.Over, ref newParent, ref targetComponent, ref newChildIndex))
                    {
                        downButton.Enabled = true;
                        downButton.Tag = newChildIndex;
                    }

                    //permanent solution - not to disable the button in case the source can be moved inside the target AFTER it
                    //causes a change in the outline -->
                    if (!downButton.Enabled && selectedNode.Parent != null)
                    {
                        //here we are checking the place after the target since it seems that the isVaildDropTarget method 
                        //do not take into account the fact that th emoved inside will be after the target
                        TreeNode targetNode = selectedNode.Parent.NextNode;
                        
                        // Fallback for the last child: move into the parent's next sibling, with
                        // that container stored as the new parent.
                        if (targetNode != null &&
                            IsValidDropTarget(selectedNode, targetNode, DragType.In, ref newParent, ref targetComponent, ref newChildIndex))
                        {
                            downButton.Enabled = true;
                            downButton.Tag = newParent;
                        }
                    }
                    


                    // Up drops over the node two above, which lands the control right after it and
                    // so just before its direct predecessor; at index 1 it goes into the parent at
                    // index 0 instead. Example: selected at 3, target at 1, and 1 is below 3 so
                    // the index becomes 2, one place up.
                    if ((selectedNode.Index > 1 && IsValidDropTarget(selectedNode, selectedNode.PrevNode.PrevNode, DragType.Over, ref newParent, ref targetComponent, ref newChildIndex))
                        || (selectedNode.Index == 1 && IsValidDropTarget(selectedNode, selectedNode.Parent, DragType.In, ref newParent, ref targetComponent, ref newChildIndex)))
                    {
                        upButton.Enabled = true;
                        upButton.Tag = newChildIndex;
                    }

                    // Fallback for the first child: move into the parent's previous sibling.
                    if (!upButton.Enabled && selectedNode.Parent != null)
                    {
                        TreeNode targetNode = selectedNode.Parent.PrevNode;
                        if (targetNode != null &&
                            IsValidDropTarget(selectedNode, targetNode, DragType.In, ref newParent, ref targetComponent, ref newChildIndex))
                        {
                            upButton.Enabled = true;
                            upButton.Tag = newParent;
                        }
                    }

                    //<-- permanent solution


                    if( selectedNode.Parent != null )
                    {
                        // Out walks from the grandparent upward and takes the first ancestor,
                        // other than a table control, that accepts the control.
                        for( TreeNode parentNode = selectedNode.Parent.Parent;
                             parentNode != null;
                             parentNode = parentNode.Parent )
                        {
                            if( !( parentNode.Tag is DesignerTableControl ) &&
                                IsValidDropTarget( selectedNode, parentNode, DragType.In, ref newParent, ref targetComponent, ref newChildIndex ) )
                            {
                                outButton.Enabled = true;
                                outButton.Tag = newParent;
                                break;
                            }
                        }
                    }

                    // In tries the next sibling, then that sibling's first child, following the
                    // first-child chain downward until a container accepts the control.
                    for( TreeNode siblingNode = selectedNode.NextNode;
                         siblingNode != null;
                         siblingNode = siblingNode.FirstNode )
                    {
                        if( IsValidDropTarget( selectedNode, siblingNode, DragType.In, ref newParent, ref targetComponent, ref newChildIndex ) )
                        {
                            inButton.Enabled = true;
                            inButton.Tag = newParent;
                            break;
                        }
                    }
                }
            }
        }

        private void expandButton_Click(object sender, EventArgs e)
        {
            // Selection is then taken again from the designer, so the selected node is set once
            // all nodes are open.
            treeView.ExpandAll();
            OnSelectionChanged(null, null);
        }

        // fills a hash table with the state of all expanded nodes
        private void FillExpandedState(TreeNodeCollection nodes, Hashtable states)
        {
            // Records only collapsed nodes that carry a component, with the value false; expanded
            // nodes are left out, which is what AddComponent expects.
            foreach (TreeNode n in nodes)
            {
                if (n.IsExpanded==false && n.Tag != null)
                {
                    states.Add(n.Tag, false);
                }
                if (n.Nodes != null) 
                {
                    FillExpandedState(n.Nodes, states);
                }
            }
        }

        /// <summary>
        /// Makes the three items behave as one exclusive choice, then rebuilds because node labels
        /// depend on the mode.
        /// </summary>
        void fullNameButton_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (object button in ((ToolStripDropDownButton)fullNameButton).DropDownItems)
            {
                ((ToolStripMenuItem)button).Checked = false;
            }
            ((ToolStripMenuItem)e.ClickedItem).Checked = true;
            UpdateTreeView();
        }

        /// <summary>
        /// Builds the node label. Components with class info give just their class name, short in
        /// "None" mode and full otherwise. Other components give their name, plus, outside "None"
        /// mode, two spaces and the type name; for example name "okBtn" and type "Button" give
        /// "okBtn  Button". In "Full" mode the peer's data string goes in front of the type.
        /// </summary>
        private string GetPaddedString(IComponent component)
        {
            if (component is IGetClassInfo)
            {
                InfoType infoType = ((ToolStripMenuItem)fullNameButton.DropDownItems[0]).Checked ? InfoType.Name : InfoType.FullName;
                return ((IGetClassInfo)component).GetClassName(infoType);
            }
            else
            {
                // Line breaks are stripped so a multi-line name still makes a one-line label.
                string name = TypeDescriptor.GetComponentName(component).Replace("\r\n", "");
                string type = GetTypeName(component);

                if (((ToolStripMenuItem)fullNameButton.DropDownItems[0]).Checked == false)
                {
                    if (((ToolStripMenuItem)fullNameButton.DropDownItems[2]).Checked && component is IDesignerComponent)
                    {
                        String pic = ((IDesignerComponent)component).DesignerComponentPeer.GetDataString();
                        if (pic != null)
                        {
                            type = pic + type;
                        }
                    }
                    return name + "  " + type;
                }
                return name;
            }


        }

        /// <summary>
        /// Returns the host container's components followed by the components of any nested
        /// containers, or null when the host is null.
        /// </summary>
        private static ArrayList GetSelectableComponents(IDesignerHost host)
        {
            if (host == null)
            {
                return null;
            }

            ComponentCollection components = host.Container.Components;
            ArrayList result = new ArrayList();

            foreach (Object component in components)
            {
                result.Add(component);
            }
            
            // The bound is read on each pass while the list grows, so components appended from a
            // nested container are visited too and their own nested containers are added as well.
            for (int i=0; i<result.Count; i++)
            {
                IComponent component = result[i] as IComponent;
                if (component.Site != null)
                {
                    INestedContainer nestedContainer = (INestedContainer)component.Site.GetService(typeof(INestedContainer));
                    if ((nestedContainer != null) && (nestedContainer.Components.Count > 0))
                    {
                        foreach (IComponent childComponent in nestedContainer.Components)
                        {
                            // Components already listed are not appended again.
                            if (result.Contains(childComponent) == false)
                            {
                                result.Add(childComponent);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the type text drawn after a name: empty in "None" mode, the full class name for
        /// components with class info, and otherwise the class name after its last dot, with the
        /// resource suffix taken off.
        /// </summary>
        private string GetTypeName(IComponent component)
        {
            if ( ((ToolStripMenuItem)fullNameButton.DropDownItems[0]).Checked )
            {
                return "";
            }
            if (component is IGetClassInfo)
            {
                return ((IGetClassInfo)component).GetClassName(InfoType.FullName);
            }
            else
            {
                string typeName = TypeDescriptor.GetClassName(component);
                // For example "System.Windows.Forms.Button" keeps only "Button"; a name with no
                // dot stays whole.
                int lastDot = typeName.LastIndexOf(".");
                if (lastDot != -1)
                {
                    typeName = typeName.Substring(lastDot + 1);
                }

                //special case for controls - if it is end with "Control" - remove it
                if (typeName.EndsWith(Properties.Resources.Control_s))
                {
                    typeName = typeName.Replace(Properties.Resources.Control_s, null);
                }

                return typeName;
            }
        }

        /// <summary>
        /// Shared by the in and out buttons; the Tag set by EnableUpDownInOutButtonState is the new
        /// parent, and the control is placed at index 0 there.
        /// </summary>
        private void inOutButton_Click(object sender, EventArgs e)
        {
            if (this.selectionService.PrimarySelection != null)
            {
                Control control = this.selectionService.PrimarySelection as Control;
                ToolStripItem clickedButton = sender as ToolStripItem;
                if (control.Parent != null && clickedButton != null)
                {
                    Control newParent = clickedButton.Tag as Control;
                    
                    // A table panel as target is swapped for the table control that holds it,
                    // which MoveControl treats as the parent.
                    if (newParent is DesignerTableControlPanel)
                    {
                        newParent = newParent.Parent;
                    }

                    this.MoveControl(control, control.Parent, newParent, 0, null);
                    // The button is focused again after the rebuild that the move causes.
                    this.selectItem = clickedButton;
                }
            }
        }

        /// <summary>
        /// Any inheritance other than NotInherited counts as locked, so inherited controls may be
        /// reordered but not reparented; a null attribute gives false.
        /// </summary>
        private bool IsInheritedLocked(IComponent component)
        {
            if (inherSvc != null)
            {
                InheritanceAttribute ih = null;
                ih = inherSvc.GetInheritanceAttribute(component);
                if (ih != null && !(ih.Equals(InheritanceAttribute.NotInherited)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null attribute is treated as the default value, so only InheritedReadOnly gives true.
        /// </summary>
        private bool IsInheritedReadOnly(IComponent component)
        {
            if (inherSvc != null)
            {
                InheritanceAttribute ih = null;
                ih = inherSvc.GetInheritanceAttribute(component);
                if (ih == null)
                {
                    ih = InheritanceAttribute.Default;
                }
                return ih.Equals(InheritanceAttribute.InheritedReadOnly);
            }
            return false;
        }

        /// <summary>
        /// A null component is not locked, and without a host every component counts as locked;
        /// otherwise the control designer's Locked rule decides, and components whose designer is
        /// not a ControlDesigner are not locked.
        /// </summary>
        private bool IsLocked(IComponent component)
        {
            if (component == null)
            {
                return false;
            }

            if (designerHost == null)
            {
                return true;
            }

            ControlDesigner designer = designerHost.GetDesigner(component) as ControlDesigner;
            return designer != null && ((designer.SelectionRules & SelectionRules.Locked) == SelectionRules.Locked);
        }

        /// <summary>
        /// Mouse-drag form: tests the dragged node and allows both dropping into the target and
        /// next to it.
        /// </summary>
        private bool IsValidDropTarget(TreeNode target, ref Control newParent, ref Component targetComponent, ref int newChildIndex)
        {
            return IsValidDropTarget(draggedNode, target, DragType.Over | DragType.In, ref newParent, ref targetComponent, ref newChildIndex);
        }

        /// <summary>
        /// Decides whether source's control may move relative to target and, when it may, fills
        /// newParent and newChildIndex, with targetComponent set from the target's tag. In makes
        /// the target the parent at index 0; Over places the control among the target's siblings.
        /// When both flags are set and the target has a parent designer, In is the one used.
        /// </summary>
        private bool IsValidDropTarget(TreeNode source, 
                                       TreeNode target, 
                                       DragType dragType, 
                                       ref Control newParent, 
                                       ref Component targetComponent, 
                                       ref int newChildIndex)
        {
            // No move is allowed while IsDebugging is true, or when either node is missing or both
            // are the same node.
            if (!IsDebugging && target != null && source != null)
            {
                if (target != source)
                {
                    Control draggedControl = source.Tag as Control;
                    Control data = target.Tag as Control;
                    // targetComponent is written before any check, so it changes even when the
                    // result is false.
                    targetComponent = target.Tag as Component;

                    if (draggedControl != null && data != null)
                    {
                        // skip the drop if the target is somewhere within this control.  This also checks if the target and dragged
                        // control are equal, as Contains returns true if the parameter == this.
                        //
                        if (draggedControl is TabPage || draggedControl is DesignerFrame)
                        {
                            // Tab pages and frames cannot be moved from the outline.
                            return false;
                        }

                        // Contains is true for the control itself and any descendant, so a control
                        // can never be dropped into its own subtree.
                        if (draggedControl.Contains(data))
                        {
                            return false;
                        }

                        //if the control as the designerispostif it can be dragged somewhere 
                        if (TypeDescriptor.GetAttributes(draggedControl).Contains(InheritanceAttribute.InheritedReadOnly))
                        {
                            return false;
                        }

                        ParentControlDesigner parentDesigner = designerHost.GetDesigner(data) as ParentControlDesigner;

                        // Into branch: the target's own designer and the control's designer must
                        // both agree to the new parenting.
                        if (parentDesigner != null && ((dragType & DragType.In) != 0))
                        {
                            if (data is ICanParent && !((ICanParent)data).CanParent(new CanParentArgs(draggedControl.GetType(), draggedControl, DragOperationType.None)))
                            {
                                return false;
                            }
                            // A table panel defers the decision to the table control that owns it.
                            if (data is DesignerTableControlPanel && !((TableControl)((DesignerTableControlPanel)data).DesignerTableControl).CanParent(new CanParentArgs(draggedControl.GetType(), draggedControl, DragOperationType.None)))
                            {
                                return false;
                            }

                            // Moving within the same parent skips the parent designer's CanParent
                            // check.
                            if ((data != draggedControl.Parent) && !parentDesigner.CanParent(draggedControl))
                            {
                                return false;
                            }

                            ControlDesigner childDesigner = designerHost.GetDesigner(draggedControl) as ControlDesigner;
                            if (childDesigner != null)
                            {
                                if (!childDesigner.CanBeParentedTo(parentDesigner))
                                {
                                    return false;
                                }
                            }

                            if (IsInheritedReadOnly(data))
                            {
                                return false;
                            }

                            newParent = data;
                            newChildIndex = 0;
                        }
                        else if (data.Parent != null && ((dragType & DragType.Over) != 0))
                        {
                            // Over branch: the control goes next to the target, among the target
                            // parent's children.
                            newParent = data.Parent;
                            newChildIndex = data.Parent.Controls.GetChildIndex(data);

                            // Index example: same parent, dragged at 4, target at 1 gives 2, just
                            // after the target. Dragged at 1, target at 4 keeps 4, because once
                            // the dragged control is removed the target sits at 3, so index 4 is
                            // again just after it. A different parent always adds one.
                            if ((data.Parent != draggedControl.Parent) || (newChildIndex < draggedControl.Parent.Controls.GetChildIndex(draggedControl)))
                            {
                                newChildIndex++;
                            }

                            // for non-siblings check CanParent/CanBeParentedTo:
                            //
                            if (data.Parent != draggedControl.Parent)
                            {
                                // Only moves into a different parent need the parent and child
                                // designer checks.
                                parentDesigner = designerHost.GetDesigner(data.Parent) as ParentControlDesigner;
                                if (parentDesigner != null)
                                {
                                    if (!parentDesigner.CanParent(draggedControl))
                                    {
                                        return false;
                                    }

                                    ControlDesigner childDesigner = designerHost.GetDesigner(draggedControl) as ControlDesigner;
                                    if (childDesigner != null)
                                    {
                                        if (!childDesigner.CanBeParentedTo(parentDesigner))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }

                        // Skip the drop if the source and target parent are the same and locked
                        //
                        if (newParent != draggedControl.Parent && IsInheritedLocked(draggedControl))
                        {
                            // Inherited controls may only be reordered within their current
                            // parent.
                            return false;
                        }

                        // Skip the drop if the source is in the same location as previously (ie.  no move)
                        //
                        if (newParent != draggedControl.Parent || newChildIndex != draggedControl.Parent.Controls.GetChildIndex(draggedControl))
                        {
                            // The move is accepted only if it changes parent or index; reordering
                            // within one parent is refused in automatic z-order mode and in
                            // framesets.
                            if (newParent == draggedControl.Parent)
                            {
                                DesignerForm designerForm = ((IDesignerContainer) designerHost.RootComponent).CurrentEditableForm;
                                if (designerForm.IsAutomaticZOrder)
                                {
                                    return false;
                                }
                                // in framesets controls cannot change their location.
                                if (designerForm is DesignerFormFrameSet)
                                {
                                    return false;
                                }
                            }

                            // The final parent gets the last say, directly or through its table
                            // control.
                            if (newParent is ICanParent  && !((ICanParent)newParent).CanParent(new CanParentArgs(draggedControl.GetType(), draggedControl, DragOperationType.None)))
                            {
                                return false;
                            }
                            if (newParent is DesignerTableControlPanel && !((TableControl)((DesignerTableControlPanel)newParent).DesignerTableControl).CanParent(new CanParentArgs(draggedControl.GetType(), draggedControl, DragOperationType.None)))
                            {
                                return false;
                            }

                            return true;
                        }
                    }
                    else if (target.Tag is IDesignerComponent && (draggedControl != null))
                    {
                        // Branch for a target that is a designer component but not a Control; the
                        // new parent comes from the peer's GetParent and newChildIndex is left as
                        // passed in. A root source node has no parent and cannot move.
                        if (source.Parent == null)
                        {
                            return false;
                        }

                        IDesignerComponent newParentDN = target.Tag as IDesignerComponent;
                        IDesignerComponent oldParentDN = source.Parent.Tag as IDesignerComponent;

                        newParent = newParentDN.DesignerComponentPeer.GetParent();
                        
                        if (newParent is ICanParent && !((ICanParent)newParent).CanParent(new CanParentArgs(draggedControl.GetType(), draggedControl, DragOperationType.None)))
                        {
                            return false;
                        }


                        // cannot change z-order in automatic z-order mode
                        if (newParentDN == oldParentDN && ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm.IsAutomaticZOrder)
                        {
                            // Reordering under the same designer parent is refused in automatic
                            // z-order mode.
                            return false;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        private void LoadImages()
        {
            // All toolbar images come from the resources; SetupToolStrip calls this before
            // creating its buttons.
            typeImage = Properties.Resources.menu;
            collapseImage = Properties.Resources. minus;
            expandImage = Properties.Resources.plus; 
            upImage = Properties.Resources.up;
            downImage = Properties.Resources.down;
            inImage = Properties.Resources.right;
            outImage = Properties.Resources.left; 
            zOrderMode = Properties.Resources.automatic_z_order;
        }

        /// <summary>
        /// Reads a manifest resource stream from this assembly and makes the bitmap's default
        /// transparent colour transparent; a missing resource gives null.
        /// </summary>
        private static Bitmap LoadResourceBitmap(string bitmapName)
        {
            Stream bitmapStream = typeof(DocumentOutline).Module.Assembly.GetManifestResourceStream(bitmapName);
            if (bitmapStream != null)
            {
                Bitmap result = new Bitmap(bitmapStream);
                result.MakeTransparent();
                return result;                
            }            
            return null;
        }
		
        //IOleCommand stuff:

        int IOleCommandTarget.Exec(ref Guid guidGroup, uint nCmdId, uint nCmdExcept, IntPtr pIn, IntPtr vOut)
        {
            // While a node is being renamed, the pane-activate command cancels the edit and is
            // handled here.
            if ((nCmdId == DocumentOutlineCommands.cmdidPaneActivateDocWindow)
               && treeView.SelectedNode != null
               && treeView.SelectedNode.IsEditing)
            {
                treeView.SelectedNode.EndEdit(true);
                return VSConstants.S_OK;
            }
            else if (guidGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                // Rename and edit mode start in-place editing only when the node can be renamed,
                // but they report S_OK either way once a node is selected, so the command is not
                // passed on.
                if (nCmdId == DocumentOutlineCommands.cmdidRename
                    || nCmdId == DocumentOutlineCommands.cmdidEditMode)
                {
                    if (treeView.SelectedNode != null)
                    {
                        if (CanRenameNode(treeView.SelectedNode))
                        {
                            treeView.SelectedNode.BeginEdit();
                        }
                        return VSConstants.S_OK;
                    }
                }
            }
            // Undo and redo go to the undo manager so they act on the designer's history.
            CommandID cmd = new CommandID(guidGroup, (int)nCmdId);
            if (undoHandler != null)
            {
                if (cmd.Equals(StandardCommands.Undo) ||
                    cmd.Equals(StandardCommands.MultiLevelUndo) ||
                    cmd.Equals(StandardCommands.Redo) ||
                    cmd.Equals(StandardCommands.MultiLevelRedo))
                {
                    return undoHandler.Exec(ref guidGroup, nCmdId, nCmdExcept, pIn, vOut);
                }
            }
            // Everything else must be found in the host's menu service, or the shell is told the
            // command is not supported.
            MenuCommand command = (MenuCommandService != null) ? MenuCommandService.FindCommand(cmd) : null;
            if (command == null)
            {
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            else
            {
                // -1 means no reordering after the command.
                int newChildIndex = -1;
                // Cleared so that OnComponentAdded captures the first control added while the
                // command runs.
                pastedControl = null;
                if (cmd.Equals(StandardCommands.Paste) && treeView.SelectedNode != null)
                {
                    Control selectedControl = treeView.SelectedNode.Tag as Control;
                    if ((selectedControl != null) && !(selectedControl is ScrollableControl))
                    {
                        // For a paste, the target index is the slot after the selected control;
                        // for example a selected control at index 2 gives 3.
                        newChildIndex = selectedControl.Parent.Controls.GetChildIndex(selectedControl) + 1;
                    }
                }

                // The designer's properties command is sent on to the shell's properties window
                // through the local menu service.
                if (cmd.Guid == MenuCommands.DesignerProperties.Guid && cmd.ID == MenuCommands.DesignerProperties.ID)
                {
                    localmenuservice.GlobalInvoke(StandardCommands.PropertiesWindow);
                }
                else if (cmd.Equals(StandardCommands.Paste))
                {
                    // Paste is the only command invoked with an argument.
                    command.Invoke(true);
                }
                else
                {
                    command.Invoke();
                }

                // The pasted control is moved to the saved index only if its parent has enough
                // children for that index.
                if ((newChildIndex > -1) && (pastedControl != null) && (pastedControl.Parent != null) && (pastedControl.Parent.Controls.Count > newChildIndex))
                {
                    pastedControl.Parent.Controls.SetChildIndex(pastedControl, newChildIndex);
                }
                return VSConstants.S_OK;
            }
        }

        int IOleCommandTarget.QueryStatus(ref Guid guidGroup, uint nCmdId, OLECMD[] oleCmd, IntPtr oleText)
        {
            // Nothing is answered while a node label is being edited, so the edit box keeps its
            // keyboard commands.
            if (treeView.SelectedNode==null || treeView.SelectedNode.IsEditing==false)
            {
				if (designerHost != null)
		        {
                    if (guidGroup == VSConstants.GUID_VSStandardCommandSet97)
                    {
                        // Rename is always reported as supported, and enabled only when the
                        // selected node can be renamed.
                        if (oleCmd[0].cmdID == DocumentOutlineCommands.cmdidRename)
                        {
                            if (CanRenameNode(treeView.SelectedNode))
                            {
                                oleCmd[0].cmdf = (uint)(Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED
                                            | Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED);
                            }
                            else
                            {
                                oleCmd[0].cmdf = (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                            }
                            return VSConstants.S_OK;
                        }
                    }

			        // The command is identified by the first entry of the OLECMD array.
			        CommandID cmd = new CommandID(guidGroup, (int)oleCmd[0].cmdID);
			        if (undoHandler != null)
			        {
				        if (cmd.Equals(StandardCommands.Undo) ||
				            cmd.Equals(StandardCommands.MultiLevelUndo) ||
				            cmd.Equals(StandardCommands.Redo) ||
				            cmd.Equals(StandardCommands.MultiLevelRedo))
				        {
					        return undoHandler.QueryStatus(ref guidGroup, nCmdId, oleCmd, oleText);
				        }
			        }
			        
                    // Editing keys go to the filter box when it has focus. On the root node,
                    // Delete has its supported bit cleared so the form itself cannot be deleted
                    // from the outline.
                    if( IsTextKeyboardCommand( cmd ) )
                    {
                        if( toolStripTextBox.InnerTextBox.Focused )
                        {
                            oleCmd[0].cmdf = (System.UInt32)( Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED );
                            return VSConstants.S_OK;
                        }
                        else if( treeView.Nodes.Count > 0 && treeView.SelectedNode == treeView.Nodes[0] &&
                            cmd.Equals( StandardCommands.Delete ) )
                        {
                            // Only the supported bit is cleared; any other flags passed in are
                            // kept.
                            oleCmd[0].cmdf &= ~(uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                            return VSConstants.S_OK;
                        }
                    }
                    
                    // Other commands report the status held by the host's menu command.
                    MenuCommand command = MenuCommandService.FindCommand(cmd);
			        if (command != null)
			        {
				        oleCmd[0].cmdf = (uint)command.OleStatus;
				        return VSConstants.S_OK;
			        }
		        }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        /// <summary>
        /// True for the commands that also act as text-editing keys; CommandID equality compares
        /// both the group Guid and the ID.
        /// </summary>
        bool IsTextKeyboardCommand( CommandID commandID )
        {
            List<CommandID> commandList = new List<CommandID>();

            commandList.Add( StandardCommands.Delete );
            commandList.Add( StandardCommands.SelectAll );
            commandList.Add( StandardCommands.Cut );
            commandList.Add( StandardCommands.Copy );
            commandList.Add( StandardCommands.Paste );
            commandList.Add( MenuCommands.KeyNudgeLeft );
            commandList.Add( MenuCommands.KeyNudgeRight );
            commandList.Add( MenuCommands.KeyNudgeWidthDecrease );
            commandList.Add( MenuCommands.KeyNudgeWidthIncrease );

            return commandList.Contains( commandID );
        }

        /// <summary>
        /// Performs a reparent or reorder as one designer transaction named after the control,
        /// wrapped in OnComponentChanging and OnComponentChanged on the Controls property of both
        /// parents so the change is recorded for undo. A canceled checkout cancels the transaction;
        /// otherwise it is committed in finally.
        /// </summary>
        private void MoveControl(Control controlToMove, Control oldParent, Control newParent, int index, Component targetComponent)
        {
            // The Controls property descriptor names what changed in the change notifications.
            PropertyDescriptor controlsProperty = TypeDescriptor.GetProperties(typeof(Control))["Controls"];
            DesignerTransaction transaction = designerHost.CreateTransaction("DocumentOutlineUndoReparent " + TypeDescriptor.GetComponentName(controlToMove));
            try
            {
                DesignerContainerPeer peer = null;
                Point screenLocation = Point.Empty;
                int selectedIndex = 0;

                if (componentChangeService != null)
                {
                    if (oldParent != null)
                    {
                        // Changing is raised for the old and the new parent before anything is
                        // modified.
                        componentChangeService.OnComponentChanging(oldParent, controlsProperty);
                    }
                    componentChangeService.OnComponentChanging(newParent, controlsProperty);
                }


                //-BugId 467675 - keep old parent's location in if it is equal to new parent and the new parent contains the old one
                if (oldParent != null)
                {
                    // A tab page target evens out the tab page bounds, selects the page, and uses
                    // the tab control's peer.
                    if (newParent is TabPage)
                    {
                        SetTabPagesSize(newParent);

                        // The parent is cast to DesignerTabControl. Index example: a page at
                        // position 2 gives selectedIndex 3, and SelectedIndex is then set to 2,
                        // the page itself.
                        DesignerTabControl oldTabControl = (DesignerTabControl)newParent.Parent;

                        //set selected index to the new tabpage's index in the new location
                        selectedIndex = oldTabControl.TabPages.IndexOf((TabPage)newParent) + 1;
                        ((TabControl)oldTabControl).SelectedIndex = selectedIndex-1;

                        //Update properties of tabcontrol properties.
                        peer = (DesignerContainerPeer)((IDesignerComponent)newParent.Parent).DesignerComponentPeer;

                    }
                    else if(newParent is DesignerTableControl)
                    {
                        // A table control is handled through the peer of its parent.
                        peer = (DesignerContainerPeer)((IDesignerComponent)newParent.Parent).DesignerComponentPeer;
                    }
                    else
                    {
                        peer = (DesignerContainerPeer)((IDesignerComponent)newParent).DesignerComponentPeer;
                    }

                    // For containers other than forms, both rectangles are mapped into form client
                    // coordinates; if the control lies outside the new parent it is placed at the
                    // new parent's screen position, otherwise its own screen position is kept.
                    if (!(newParent is Form))
                    {
                        Rectangle newControlRectangle = new Rectangle(newParent.FindForm().PointToClient(newParent.Parent.PointToScreen(newParent.Location)), newParent.Size);
                        Rectangle oldControlRectangle = new Rectangle(controlToMove.FindForm().PointToClient(controlToMove.Parent.PointToScreen(controlToMove.Location)), controlToMove.Size);
                        if (!newControlRectangle.IntersectsWith(oldControlRectangle))
                        {
                            screenLocation = newParent.Parent.PointToScreen(newParent.Location);
                        }
                        else
                        {
                            // Keep old location for possible container adjustments
                            screenLocation = controlToMove.Parent.PointToScreen(controlToMove.Location);
                        }
                    }
                    else
                    {
                        // Keep old location for possible container adjustments
                        screenLocation = newParent.PointToScreen(newParent.Location);
                    }
                }
                //--------------------------------

                if ((oldParent == newParent && !(newParent is DesignerTableControl)) || oldParent == null)
                {
                    //keep location only in z-order change
                    ((IDesignerComponent)controlToMove).DesignerComponentPeer.ChangeControlZOrder(newParent, index);
                }
                else
                {
                    // Reparenting goes through the peer found above. A null oldParent takes the
                    // z-order branch, so peer is only used here when it was set.
                    peer.AddComponentFromDocumentOutline(controlToMove as IDesignerComponent, targetComponent as IDesignerComponent, screenLocation);
                }

                // After a drag or a parent change, the new parent node and then the moved
                // control's node are selected, leaving both the tree and the designer on the moved
                // control.
                if (draggedNode != null || oldParent != newParent)
                {
                    TreeNode parentNode = (TreeNode)componentToNodeMapping[newParent];

                    if (parentNode != null)
                    {
                        SelectNode(parentNode);
                    }

                    TreeNode node = (TreeNode)componentToNodeMapping[controlToMove];

                    if (node != null)
                    {
                        SelectNode(node);
                    }
                }
            }
            catch (CheckoutException ce)
            {
                // Only a canceled checkout cancels the transaction; any other CheckoutException is
                // caught here and the transaction still commits in finally.
                if (ce.Equals(CheckoutException.Canceled) && transaction != null)
                {
                    transaction.Cancel();
                }
            }
            finally
            {
                // Changed is raised for the new parent and then the old one before committing; a
                // canceled transaction skips all of this.
                if (componentChangeService != null && transaction != null && !transaction.Canceled)
                {
                    componentChangeService.OnComponentChanged(newParent, controlsProperty, null, null);
                    if (oldParent != null)
                    {
                        componentChangeService.OnComponentChanged(oldParent, controlsProperty, null, null);
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// A null Label means the edit was canceled, and nothing changes.
        /// </summary>
        private void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            currentlyEditedNode = null;
            if (e.Label != null)
            {
                // The rename runs in its own transaction so it can be undone as one step.
                using (DesignerTransaction transaction = designerHost.CreateTransaction("Renaming control"))
                {
                    IDesignerComponent component = e.Node.Tag as IDesignerComponent;
                    string newName = e.Label == null ? "" : e.Label;
                    // Names are cut to 30 characters; for example a 35-character entry keeps its
                    // first 30.
                    if (newName.Length > 30)
                        newName = newName.Remove(30);
                    // The name is set through the component's peer, not through TypeDescriptor.
                    component.DesignerComponentPeer.SetName(newName);

                    // Update node text
                    e.Node.Text = GetPaddedString(component as IComponent);
                    // Commit the transaction
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Refuses editing for components without a designer peer, for table columns, and for
        /// anything CanRenameNode rejects.
        /// </summary>
        private void OnBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            IDesignerComponent component = e.Node.Tag as IDesignerComponent;

            if ((component == null) ||
                (component is DesignerTableColumn) ||
                (!CanRenameNode(e.Node)))
            {
                // we don't want to allow renaming of controls that are disposed or don't have IContainsDesignerData adapters.
                e.CancelEdit = true;
                return;
            }

            currentlyEditedNode = e.Node;
            // The message returns the handle of the tree's label edit box, or zero when there is
            // none.
            IntPtr edit = SendMessage(this.treeView.Handle, 0x110f, IntPtr.Zero, IntPtr.Zero);

            if (edit != IntPtr.Zero)
            {
                string name = TypeDescriptor.GetComponentName(e.Node.Tag);
                // The edit box is filled with the bare component name, since the node Text can
                // carry class or type text.
                SendMessage(edit, 12, IntPtr.Zero, name);
            }
            // The node is repainted so OnDrawTreeNode drops its own text under the edit box.
            if (currentlyEditedNode != null)
            {
                Rectangle boundary = currentlyEditedNode.Bounds;
                this.treeView.Invalidate(boundary);
            }
        }

        private void OnComponentAdded(object sender, ComponentEventArgs e)
        {
            // Only the first addition after Exec clears pastedControl is kept, which is the
            // control that a paste adds.
            if (pastedControl == null)
            {
                pastedControl = e.Component as Control;
            }
            IsDirty = true;
        }

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // Any property change may alter a label, so the tree is rebuilt on the next idle.
            IsDirty = true;
        }

        private void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Draws the bold name and then, in "Short" or "Full" mode, the type text in the regular
        /// font; nothing is drawn during a rebuild or for a disposed control.
        /// </summary>
        private void OnDrawTreeNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (suppressPainting)
            {
                e.DrawDefault = false;
                return;
            }

            IComponent component = (IComponent)e.Node.Tag;
            if (!((component is Control) && ((Control)component).IsDisposed))
            {
                string name;
                if (component is IGetClassInfo)      
                {
                    name = (( IGetClassInfo )component).GetClassName(InfoType.Name);
                }
                else
                {
                    name = TypeDescriptor.GetComponentName(component).Replace("\r\n", "");
                }

                string type = GetTypeName(component);
                Font font = boldFont;

                // The rounded-up width of the bold name sets where the type text starts; for
                // example 52.3 pixels become 53 and the type is drawn at X plus 55.
                int boldWidth = Size.Ceiling(e.Graphics.MeasureString(name, font)).Width;

                Rectangle nodeRect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                
                Color treeNodeForeColor = e.Node.ForeColor;
                // Empty node colours fall back to the tree's colours.
                if (treeNodeForeColor == Color.Empty)
                {
                    treeNodeForeColor = this.treeView.ForeColor;
                }
                Color treeNodeBackColor = e.Node.BackColor;
                if (treeNodeBackColor == Color.Empty)
                {
                    treeNodeBackColor = this.treeView.BackColor;
                }
                // Selection colours are not used for the node being edited.
                if ((e.State & TreeNodeStates.Selected) != 0 && e.Node != currentlyEditedNode)
                {
                    treeNodeBackColor = SystemColors.Highlight;
                    treeNodeForeColor = SystemColors.HighlightText;
                }

                Brush brush = new SolidBrush(treeNodeBackColor);

                //paint the line (Bug 434394 - fix for paiting outside of borders)
                e.Graphics.FillRectangle(brush, nodeRect);
                brush.Dispose();
                
                
                //paint selection rectangle
                if ((e.State & TreeNodeStates.Focused) != 0)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, nodeRect, treeNodeForeColor, treeNodeBackColor);
                }

                brush = new SolidBrush(treeNodeForeColor);

                // The text of the node being edited is left to the edit box.
                if (e.Node != currentlyEditedNode)
                {
                    // paint the text
                    e.Graphics.DrawString(name, font, brush, e.Bounds.X, e.Bounds.Y + 1);

                    // In "Full" mode the peer's data string goes in front of the type text, as in
                    // GetPaddedString.
                    if (((ToolStripMenuItem)fullNameButton.DropDownItems[2]).Checked && component is IDesignerComponent)
                    {
                        String pic = ((IDesignerComponent)component).DesignerComponentPeer.GetDataString();
                        if (pic != null)
                        {
                            type = pic + type;
                        }
                    }

                    if (((ToolStripMenuItem)fullNameButton.DropDownItems[2]).Checked ||
                        ((ToolStripMenuItem)fullNameButton.DropDownItems[1]).Checked)
                    {
                        e.Graphics.DrawString(type, Font, brush, e.Bounds.X + boldWidth + 2, e.Bounds.Y + 1);
                    }
                }
                brush.Dispose();
            }
        }

        private void OnIdle(object sender, EventArgs e)
        {
            // Rebuilds once when idle, dirty and visible; UpdateTreeView clears IsDirty, which
            // unhooks this handler until the next change.
            if (IsDirty && treeView.Visible)
            {
                UpdateTreeView();
            }
        }

        private void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only left-button drags of unlocked nodes start a move; the mouse is captured so
            // MouseMove and MouseUp keep arriving while the cursor leaves the tree.
            if ((e.Button & MouseButtons.Left) != 0)
            {
                draggedNode = e.Item as TreeNode;
                if (draggedNode != null && !IsLocked(draggedNode.Tag as IComponent))
                {
                    SelectNode(draggedNode);
                    lastInsertionMarkPosition = IntPtr.Zero;

                    treeView.Capture = true;
                }
                else
                {
                    draggedNode = null;
                }
            }
        }

        /// <summary>
        /// The inheritance service may not be available until the host finishes loading.
        /// </summary>
        private void OnLoadComplete(object sender, EventArgs e)
        {
            inherSvc = (IInheritanceService)designerHost.GetService(typeof(IInheritanceService));
        }

        private void OnMouseNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks during a drag are ignored so the dragged node stays selected.
            if (draggedNode == null)
            {
                SelectNode(e.Node);
                EnableUpDownInOutButtonState();
            }
        }

        /// <summary>
        /// Designer to tree direction of selection sync.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (selectionService.PrimarySelection != null)
            {
                treeView.SelectedNode = (TreeNode)componentToNodeMapping[selectionService.PrimarySelection];
                // A selected component with no node means the tree is out of date, so a rebuild is
                // scheduled and the z-order button is refreshed in case the editable form changed.
                if (treeView.SelectedNode == null)
                {
                    IsDirty = true;
                    SetZOrderButtonCheckState();
                }
            }
            else
            {
				treeView.SelectedNode = null;
            }
        }

        private void OnTreeKeyUp(object s, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F2 starts renaming the selected node when it allows it, and marks the key
                // handled either way.
                case Keys.F2:
                    if (treeView.SelectedNode != null && treeView.SelectedNode.Tag != null)
                    {
                        if (CanRenameNode(treeView.SelectedNode))
                        {
                            treeView.SelectedNode.BeginEdit();
                        }
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Raises SelectionChanged for listeners, then pushes user selections to the designer.
        /// </summary>
        private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            EventHandler eh = (EventHandler)Events[EVENT_SELECTIONCHANGED];
            if (eh != null)
                eh(this, EventArgs.Empty);

            // Only keyboard and mouse selections go to the designer; selections set in code come
            // from the designer already, so this avoids an endless loop between the two.
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
            {
                if (selectionService != null)
                {
                    selectionService.SetSelectedComponents(new object[] { e.Node.Tag });
                    treeView.Focus();
                }
            }
            // A tab page node moves the tree selection to its tab control node; that change
            // arrives with an unknown action, so the designer keeps the tab page selected.
            if ( e.Node.Tag is TabPage )
            {
                treeView.SelectedNode = e.Node.Parent;
            }
            EnableUpDownInOutButtonState();
        }

        /// <summary>
        /// Tracks a drag: a released button abandons it, otherwise the node under the cursor gets
        /// the insertion mark and a normal cursor when valid, or no mark and a no-drop cursor when
        /// not.
        /// </summary>
        private void OnTreeViewMouseMove(object sender, MouseEventArgs e)
        {
            if (draggedNode != null)
            {
                if ((MouseButtons & MouseButtons.Left) == 0)
                {
                    draggedNode = null;
                    SendMessage(treeView.Handle, 0x111a, (IntPtr)1, IntPtr.Zero);
                }
                else
                {
                    // GetNodeAt gives null over empty space, which IsValidDropTarget rejects.
                    TreeNode dragOver = treeView.GetNodeAt(e.X, e.Y);
                    Control newParent = null;
                    int newChildIndex = 0;
                    Component targetComponent = null;
                    if (IsValidDropTarget(dragOver, ref newParent, ref targetComponent, ref newChildIndex))
                    {
                        if (dragOver.Handle != lastInsertionMarkPosition)
                        {
                            SendMessage(treeView.Handle, 0x111a, (IntPtr)1, dragOver.Handle);
                            lastInsertionMarkPosition = dragOver.Handle;
                        }
                        treeView.Cursor = Cursors.Default;
                    }
                    else
                    {
                        SendMessage(treeView.Handle, 0x111a, (IntPtr)1, IntPtr.Zero);
                        lastInsertionMarkPosition = IntPtr.Zero;
                        treeView.Cursor = Cursors.No;
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag: a valid target triggers MoveControl with the index worked out by
        /// IsValidDropTarget, then the mark, dragged node, cursor and capture are reset whether or
        /// not a move happened.
        /// </summary>
        private void OnTreeViewMouseUp(object sender, MouseEventArgs e)
        {
            if (draggedNode != null)
            {
                TreeNode target = treeView.GetNodeAt(e.X, e.Y);
                Control newParent = null;
                int newChildIndex = 0;
                Component targetComponent = null;
                if (IsValidDropTarget(target, ref newParent, ref targetComponent, ref newChildIndex))
                {
                    Control controlToMove = (Control)draggedNode.Tag;
                    if (controlToMove == null)
                    {
                        return;
                    }
                    Control oldParent = controlToMove.Parent;
                    oldParent.Controls.IndexOf(controlToMove);
                    this.MoveControl(controlToMove, oldParent, newParent, newChildIndex, targetComponent);
                    IsDirty = true;
                }
                SendMessage(treeView.Handle, 0x111a, (IntPtr)1, IntPtr.Zero);
                draggedNode = null;
                treeView.Cursor = Cursors.Default;
                treeView.Capture = false;
            }
        }

        protected override bool ProcessTabKey(bool forward)
        {
            // Tab moves between the tree and the tool strip, wrapping around, instead of leaving
            // the control.
            return this.SelectNextControl(this.ActiveControl, forward, true, true, true);
        }

        /// <summary>
        /// Tree to designer direction: sets both selections at once.
        /// </summary>
        private void SelectNode(TreeNode node)
        {
            treeView.SelectedNode = node;
            if (selectionService != null)
            {
                selectionService.SetSelectedComponents(new object[] { node.Tag });
            }
        }

        private void SetupToolStrip()
        {
            // Images must be loaded before the buttons that show them are created.
            LoadImages();

            //UI creation
            toolStrip = new ToolStrip();
            toolStrip.Dock = DockStyle.Top;
            toolStrip.ShowItemToolTips = true;
            toolStrip.TabIndex = 1;
            toolStrip.AccessibleName = SR.GetString("DocumentOutlineToolStripAccessibleName");
            toolStrip.AccessibleRole = AccessibleRole.ToolBar;
            toolStrip.TabStop = true;
            toolStrip.Text = "DocumentOutlineToolBar";
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            Padding p = toolStrip.Padding;
            p.Left = 2; //control location in a row
            toolStrip.Padding = p;
			
			var renderer = new System.Windows.Forms.ToolStripProfessionalRenderer();
            renderer.RoundedEdges = false;
            toolStrip.Renderer = renderer;

			// The order of the three items sets their index, which the rest of the class reads;
			// item 1, the short type view, is checked by default.
			fullNameButton = new ToolStripDropDownButton("", typeImage, new ToolStripItem[] { new ToolStripMenuItem(Properties.Resources.DocumentOutlineNone_s),
                                                                            new ToolStripMenuItem(Properties.Resources.DocumentOutlineShort_s), 
                                                                            new ToolStripMenuItem(Properties.Resources.Full_s) });
            fullNameButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            fullNameButton.Text = SR.GetString("DocumentOutlineFullNameButtonText");
            fullNameButton.AccessibleName = SR.GetString("DocumentOutlineFullNameButtonAccessibleName");
            fullNameButton.DropDownItemClicked += new ToolStripItemClickedEventHandler(fullNameButton_Click);
            ((ToolStripMenuItem)fullNameButton.DropDownItems[1]).Checked = true;

            // The drop-down shares the square-edged renderer.
            fullNameButton.DropDown.Renderer = renderer;

			toolStrip.Items.Add(fullNameButton);
            toolStrip.Items.Add(new ToolStripSeparator());

			expandButton = new ToolStripButton("", expandImage);
            expandButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            expandButton.Click += new EventHandler(expandButton_Click);
            expandButton.Text = SR.GetString("DocumentOutlineExpandButtonText");
            expandButton.AccessibleName = SR.GetString("DocumentOutlineExpandButtonAccessibleName");
            toolStrip.Items.Add(expandButton);

			collapseButton = new ToolStripButton("", collapseImage);
            collapseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            collapseButton.Click += new EventHandler(collapseButton_Click);
            collapseButton.Text = SR.GetString("DocumentOutlineCollapseButtonText");
            collapseButton.AccessibleName = SR.GetString("DocumentOutlineCollapseButtonAccessibleName");
            toolStrip.Items.Add(collapseButton);
            toolStrip.Items.Add(new ToolStripSeparator());
			
			downButton = new ToolStripButton("", downImage);
            downButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            downButton.Text = SR.GetString("DocumentOutlineDownButtonText");
            downButton.AccessibleName = SR.GetString("DocumentOutlineDownButtonAccessibleName");
            downButton.Click += new EventHandler(upDownButton_Click);
            toolStrip.Items.Add(downButton);

			upButton = new ToolStripButton("", upImage);
            upButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            upButton.Text = SR.GetString("DocumentOutlineUpButtonText");
            upButton.AccessibleName = SR.GetString("DocumentOutlineUpButtonAccessibleName");
            upButton.Click += new EventHandler(upDownButton_Click);
            toolStrip.Items.Add(upButton);

			outButton = new ToolStripButton("", outImage);
            outButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            outButton.Text = SR.GetString("DocumentOutlineOutButtonText");
            outButton.AccessibleName = SR.GetString("DocumentOutlineOutButtonAccessibleName");
            outButton.Click += new EventHandler(inOutButton_Click);
            toolStrip.Items.Add(outButton);

			inButton = new ToolStripButton("", inImage);
            inButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            inButton.Text = SR.GetString("DocumentOutlineInButtonText");
            inButton.AccessibleName = SR.GetString("DocumentOutlineInButtonAccessibleName");
            inButton.Click += new EventHandler(inOutButton_Click);
            toolStrip.Items.Add(inButton);

            // Each text change in the filter box rebuilds and filters the tree.
            toolStripTextBox = new ToolStripFilterTextBox();
            toolStripTextBox.InnerTextBox.TextChanged += new EventHandler(textBox_TextChanged);
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(toolStripTextBox);
            toolStrip.Items.Add(new ToolStripSeparator());

            zOrderModeButton = new ToolStripButton("", zOrderMode);
            zOrderModeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            zOrderModeButton.Text = SR.GetString("DocumentOutlineInButtonText");
            zOrderModeButton.AccessibleName = SR.GetString("DocumentOutlineInButtonAccessibleName");
            zOrderModeButton.CheckOnClick = true;
            // Toggling the button writes the z-order mode to the form.
            zOrderModeButton.CheckStateChanged += new EventHandler(zOrderModeButton_CheckStateChanged);
            // Right alignment keeps the z-order button at the far end of the strip.
            zOrderModeButton.Alignment = ToolStripItemAlignment.Right;
            toolStrip.Items.Add(zOrderModeButton);
			
			Controls.Add(toolStrip);
            // These resource texts replace the tooltip texts set above.
            fullNameButton.Text = TorriMex.Studio.Properties.Resources.Full_s;
            expandButton.Text = TorriMex.Studio.Properties.Resources.ExpandAll_s;
            collapseButton.Text = TorriMex.Studio.Properties.Resources.CollapseAll_s;
            downButton.Text = TorriMex.Studio.Properties.Resources.DocumentOutlineDownButtonText_s; 
            upButton.Text = TorriMex.Studio.Properties.Resources.DocumentOutlineUpButtonText_s;
            outButton.Text = TorriMex.Studio.Properties.Resources.DocumentOutlineOutButtonText_s;
            inButton.Text = TorriMex.Studio.Properties.Resources.DocumentOutlineInButtonText_s;
            zOrderModeButton.Text = TorriMex.Studio.Properties.Resources.AutomaticZOrder_s;
            // Stays hidden until SetDesignerHost is given a host.
            toolStrip.Hide();
            // The nested renderer replaces the earlier one so that checked toggle buttons get a
            // filled background.
            toolStrip.Renderer = new ToolStripRenderer();
		}

        /// <summary>
        /// On user input, restores the unfiltered tree, rebuilds it, and lets the rebuild apply the
        /// filter; everything is expanded so matches are visible.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (toolStripTextBox.WaterMark == false)
            {
                DisableUpDownInOutButtonState();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                CopyTreeNodes(this.treeViewBackup, this.treeView);
                UpdateTreeView();
                treeView.ExpandAll();
                if (treeView.Nodes.Count > 0)
                {
                    treeView.Nodes[0].EnsureVisible();
                }
                treeView.EndUpdate();
            }
        }
        /// <summary>
        /// Only the first root node is filtered; an empty filter or empty tree is left alone.
        /// </summary>
        private void ApplyFilter()
        {
            string filter = toolStripTextBox.InnerTextBox.Text;
            if (filter != string.Empty && treeView.Nodes.Count > 0)
            {
                FilterRoot(filter, treeView.Nodes[0]);
                DeleteTreeRootIfEmpty(filter);
            }
        }

        /// <summary>
        /// Removes, depth first, every leaf whose text does not contain the filter, ignoring case;
        /// a parent is kept while any descendant matches. Example with filter "btn": panel1 holding
        /// btn1 and label1 loses label1 and keeps panel1.
        /// </summary>
        private void FilterRoot(string filter, TreeNode node)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].Nodes.Count > 0)
                {
                    FilterRoot(filter, node.Nodes[i]);
                }

                if (!node.Nodes[i].Text.ToUpper().Contains(filter.ToUpper()) && node.Nodes[i].Nodes.Count == 0)
                {
                    // The index steps back after a removal so the next sibling, now at this index,
                    // is not skipped.
                    node.Nodes.Remove(node.Nodes[i]);
                    i--;
                }
            }
        }

        private void DeleteTreeRootIfEmpty(string filter)
        {
            // The root is removed only when it has no children left and its own text does not
            // match.
            if (treeView.Nodes[0].Nodes.Count == 0 && !treeView.Nodes[0].Text.ToUpper().Contains(filter.ToUpper()))
            {
                treeView.Nodes.RemoveAt(0);
            }
        }

        /// <summary>
        /// Copies only the first root with its text, image indexes and tag; expansion state is not
        /// copied.
        /// </summary>
        private void CopyTreeNodes(TreeView treeViewSource, TreeView treeViewDestination)
        {
            if (treeViewSource.Nodes.Count > 0)
            {
                TreeNode masterNodeDestination = new TreeNode(treeViewSource.Nodes[0].Text,
                                            treeViewSource.Nodes[0].ImageIndex,
                                            treeViewSource.Nodes[0].SelectedImageIndex);
                masterNodeDestination.Tag = treeViewSource.Nodes[0].Tag;
                treeViewDestination.Nodes.Add(masterNodeDestination);
                if (treeViewSource.Nodes[0].Nodes.Count > 0)
                {
                    IterateTreeNodes(treeViewSource.Nodes[0], masterNodeDestination);
                }
            }
        }

        private void IterateTreeNodes(TreeNode originalRootNode, TreeNode newRootNode)
        {
            foreach (TreeNode node in originalRootNode.Nodes)
            {
                TreeNode newTreeNode = new TreeNode(node.Text, node.ImageIndex, node.SelectedImageIndex);
                newTreeNode.Tag = node.Tag;
                newRootNode.Nodes.Add(newTreeNode);
                if (node.Nodes.Count > 0)
                {
                    IterateTreeNodes(node, newTreeNode);
                }
            }
        }

        void zOrderModeButton_CheckStateChanged(object sender, EventArgs e)
        {
            // The mode change runs in a transaction so it can be undone.
            using (DesignerTransaction transaction = designerHost.CreateTransaction("Change z-order mode"))
            {
                DesignerForm form = ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm;
                // Unchecked means automatic z-order, the reverse of what SetZOrderButtonCheckState
                // shows.
                form.SetZOrderMode(zOrderModeButton.CheckState == CheckState.Unchecked);

                transaction.Commit();
            }
        }

        /// <summary>
        /// Keeps the button in step with z-order changes raised by the form peer.
        /// </summary>
        private void ZOrderChangeHandler(object sender, EventArgs e)
        {
            SetZOrderButtonCheckState();
        }

        private void SetupTreeView()
        {
            treeView = new TreeView();
            treeViewBackup = new TreeView();
            treeView.Font = boldFont;
            treeView.Dock = DockStyle.Fill;
            treeView.LabelEdit = true;
            // Keeps the selected node highlighted when the tree loses focus.
            treeView.HideSelection = false;
            // Only the label is owner drawn; lines, glyphs and icons are still painted by the
            // tree.
            treeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            treeView.DrawNode += new DrawTreeNodeEventHandler(OnDrawTreeNode);
            treeView.KeyUp += new KeyEventHandler(OnTreeKeyUp);
            treeView.AfterSelect += new TreeViewEventHandler(OnTreeViewAfterSelect);
            treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(OnBeforeLabelEdit);
            treeView.AfterLabelEdit += new NodeLabelEditEventHandler(OnAfterLabelEdit);
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnMouseNodeClick);
            treeView.ItemDrag += new ItemDragEventHandler(OnItemDrag);
            treeView.MouseMove += new MouseEventHandler(OnTreeViewMouseMove);
            treeView.MouseUp += new MouseEventHandler(OnTreeViewMouseUp);
            treeView.BorderStyle = BorderStyle.None;
            treeView.TabIndex = 0;
            treeView.TabStop = true;
            Controls.Add(treeView);
        }

        /// <summary>
        /// Coordinates of -1, -1 mean the menu was asked for from the keyboard, so the centre of
        /// the selected node is used instead. Example: node bounds at 10, 40 with size 80 by 16
        /// give client point 50, 48, which is then mapped to the screen.
        /// </summary>
        private void ShowContextMenu(int x, int y)
        {
            if (x == -1 && y == -1)
            {
                // Popup context menu from tree node...                
                if (treeView.SelectedNode != null)
                {
                    Rectangle nodeBounds = treeView.SelectedNode.Bounds;
                    Point pointNode = nodeBounds.Location;
                    pointNode.X += nodeBounds.Width / 2;
                    pointNode.Y += nodeBounds.Height / 2;
                    pointNode = treeView.PointToScreen(pointNode);
                    x = pointNode.X;
                    y = pointNode.Y;
                }
            }

            // Without a surface, and so without a local menu service, no menu is shown.
            if (localmenuservice != null)
                localmenuservice.ShowContextMenu(DocumentOutlineCommands.ContextMenuCommand, x, y);
        }

        object System.IServiceProvider.GetService(Type serviceType)
        {
            // Hands out the local menu service so commands routed through this control reach the
            // host surface; other services come from the host, or null without one.
            if (serviceType == typeof(IMenuCommandService))
            {
                return localmenuservice;
            }
            else if (designerHost != null)
            {
                return designerHost.GetService(serviceType);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Full rebuild: records collapsed state, clears the tree and mappings, adds the editable
        /// form and non-control components as roots, saves a backup, applies any filter, then
        /// restores selection.
        /// </summary>
        private void UpdateTreeView()
        {
            // A pending rename is committed before its node is destroyed.
            if (treeView.SelectedNode != null)

                treeView.SelectedNode.EndEdit(false);
 
            validComponents.Clear();
            treeView.BeginUpdate();
            // Painting stays off until the finally block turns it back on.
            suppressPainting = true;
            try
            {
                expandedstate.Clear();
                // Collapsed state must be read before the nodes are cleared.
                FillExpandedState(treeView.Nodes, expandedstate);
                treeView.Nodes.Clear();
                componentToNodeMapping.Clear();
                typeIcons.Clear();
                if (designerHost != null)
                {
                    foreach (IComponent component in DocumentOutline.GetSelectableComponents(designerHost))
                    {
                        validComponents.Add(component, true);
                    }

                    // Roots are the current editable form and design-time-visible components whose
                    // designer is not a ControlDesigner; controls come in through recursion from
                    // the form.
                    foreach (IComponent component in designerHost.Container.Components)
                    {
                        //design surface
                        //dont check control state. If we are root contorl (the designer form) or a non UI control, add
                        if (((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm == component ||
                            (!(designerHost.GetDesigner(component) is ControlDesigner) && DesignTimeVisible(component)))
                        {
                            AddComponent(null, component);
                        }
                    }

                    // The backup is taken before filtering so it always holds the full tree.
                    treeViewBackup.Nodes.Clear();
                    CopyTreeNodes(this.treeView, this.treeViewBackup);
                }

                if (toolStripTextBox.WaterMark == false)
                {
                    ApplyFilter();

                }

                // Clearing IsDirty unhooks the idle handler.
                IsDirty = false;
            }
            finally 
            {
                expandedstate.Clear();
                suppressPainting = false;
                treeView.EndUpdate();
                validComponents.Clear();
            }
            
			// Set selection regardless of: exceptions, which may have been thrown in EndUpdate
			 //because of focus problem, because node into which new component was dropped was not visible (Bug 435167)
			
			if (selectionService.PrimarySelection != null)
            {
                // Selection is restored after EndUpdate; a component with no node leaves nothing
                // selected.
                treeView.SelectedNode = (TreeNode)componentToNodeMapping[selectionService.PrimarySelection];
            }

            if (selectItem != null)
            {
                // Focuses the toolbar button that started the move, once only.
                selectItem.Select();
                selectItem = null;
            }
        }

        /// <summary>
        /// The Tag is either a Control, for a move into a neighbouring container, or an int index,
        /// for a reorder within the current parent.
        /// </summary>
        private void upDownButton_Click(object sender, EventArgs e)
        {
            if (this.selectionService.PrimarySelection != null)
            {
                Control control = this.selectionService.PrimarySelection as Control;
                ToolStripItem clickedButton = sender as ToolStripItem;
                if (control.Parent != null && clickedButton != null)
                {
                    Control newParent = clickedButton.Tag as Control;
                    // A control inside a table with no stored container reorders within the table.
                    if (newParent == null && control.Parent is DesignerTableControl)
                    {
                        newParent = control.Parent;
                    }
                    if (newParent != null)
                    {
                        Component targetComponent = null;
                        // Moving up into another container puts the control last (index Count) and
                        // moving down puts it first (index 0); inside a table the panel peer works
                        // out the target and index.
                        int newIndex = clickedButton == upButton ? newParent.Controls.Count : 0;
                        if (newParent is DesignerTableControl)
                        {
                            ((DesignerTablePanelPeer)((IDesignerComponent)newParent.Parent).DesignerComponentPeer).CalculateDocumentOutlineMoveTarget(control, clickedButton == upButton, out targetComponent, out newIndex);
                        }
                        this.MoveControl(control, control.Parent, newParent, newIndex, targetComponent);
                    }
                    else
                    {
                        // A null old parent sends MoveControl down its z-order branch with the
                        // stored index.
                        this.MoveControl(control, null, control.Parent, (int)clickedButton.Tag, null);
                    }
                    this.selectItem = clickedButton;
                }
            }
        }

        //Window message handling

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // This message carries screen coordinates in LParam, split as signed 16-bit values so
            // that -1, -1 from a keyboard request stays negative for ShowContextMenu.
            if (m.Msg == 0x7b)
            {
                m.Result = IntPtr.Zero;
                ShowContextMenu(DocumentOutline.SignedLOWORD((int)m.LParam), 
                                DocumentOutline.SignedHIWORD((int)m.LParam));
                return;
            }
            base.WndProc(ref m);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | 0x02000000;
                return cp;
            }
        }

        uint DebuggingCookie
        {
            get
            {
                // The cookie is fetched once and cached.
                if (debuggingCookie == 0 && monitorSelectionService != null)
                {
                    Guid guid = VSConstants.UICONTEXT.NotBuildingAndNotDebugging_guid;
                    monitorSelectionService.GetCmdUIContextCookie(ref guid, out debuggingCookie);
                }
                return debuggingCookie;
            }
        }

        bool IsDebugging
        {
            get
            {
                // True while the shell reports that UI context as inactive (zero); without the
                // service it is false, and a failing call throws.
                if (monitorSelectionService != null)
                {
                    int active = 1;
                    Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(monitorSelectionService.IsCmdUIContextActive(DebuggingCookie, out active));
                    return active == 0;
                }
                return false;
            }
        }

        private bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                // The setter does nothing while there is no host.
                if (designerHost != null)
                {
                    isDirty = value;
                    if (value)
                    {
                        // Removing before adding keeps exactly one idle subscription however often
                        // the tree is marked dirty.
                        Application.Idle -= new EventHandler(OnIdle);
                        Application.Idle += new EventHandler(OnIdle);
                    }
                    else
                    {
                        Application.Idle -= new EventHandler(OnIdle);
                    }
                }
            }
        }

        private IMenuCommandService MenuCommandService
        {
            get
            {
                // Fetched from the current host on first use after a host change.
                if (menusvc == null && designerHost != null)
                {
                    menusvc = (IMenuCommandService)designerHost.GetService(typeof(IMenuCommandService));
                }
                return menusvc;
            }
        }

        public IComponent SelectedComponent
        {
            get
            {
                return (IComponent)((TreeNode)treeView.SelectedNode).Tag;
            }
            set
            {
                if (value == null)
                {
                    treeView.SelectedNode = null;
                }
                else
                {
                    // A component with no node clears the tree selection.
                    treeView.SelectedNode = (TreeNode)componentToNodeMapping[value];
                }
            }
        }

        public void RefreshTreeAndToolbar(bool forceRebuild)
        {
            if (designerHost != null)
            {

                // A forced rebuild only marks the tree dirty, so the rebuild runs on the next
                // idle; otherwise the tree is just repainted.
                if (forceRebuild)
                {
                    IsDirty = true;
                }
                treeView.Invalidate();
                SetZOrderButtonCheckState();
            }
        }

        /// <summary>
        /// Used for tree view messages the TreeView class does not wrap.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// String overload for sending text to a window; CharSet.Auto picks the platform's
        /// character width.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
        
        /// <summary>
        /// Low 16 bits as a signed value; for example 0xFFFFFFFF gives 0xFFFF, which becomes -1.
        /// </summary>
        public static int SignedLOWORD(int n)
        {
            return (int)(short)(n & 0xFFFF);
        }
        /// <summary>
        /// High 16 bits as a signed value; for example 0x00C8FFFF gives 0x00C8, which is 200.
        /// </summary>
        public static int SignedHIWORD(int n)
        {
            return (int)(short)(n >> 0x10 & 0xFFFF);
        }

        /// <summary>
        /// Handlers are kept in the component's Events list under EVENT_SELECTIONCHANGED and raised
        /// from OnTreeViewAfterSelect.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add
            {
                Events.AddHandler(EVENT_SELECTIONCHANGED, value);
            }
            remove
            {
                Events.RemoveHandler(EVENT_SELECTIONCHANGED, value);
            }
        }

        /// <summary>
        /// Checked toggle buttons get a solid fill over their whole bounds; all other buttons keep
        /// the default background.
        /// </summary>
        private class ToolStripRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                ToolStripButton clickedButton = e.Item as ToolStripButton;
                if (clickedButton != null && clickedButton.CheckOnClick && clickedButton.Checked)
                {
                    Rectangle buttonBoundryforBorder = new Rectangle(Point.Empty, e.Item.Size);
                    using (Brush bourderBrush = new SolidBrush(Color.FromArgb(255, 239, 187)))
                    {
                        e.Graphics.FillRectangle(bourderBrush, buttonBoundryforBorder);
                    }
                }
                else
                {
                    base.OnRenderButtonBackground(e);
                }
            }
        }

        /// <summary>
        /// Gives every tab page of the tab control the bounds of the first one, starting the loop
        /// from the second page.
        /// </summary>
        private void SetTabPagesSize(Control tabPage)
        {
            TabControl parent = tabPage.Parent as TabControl;

            for (int i = 1; i < parent.Controls.Count; i++)
            {
                parent.Controls[i].Bounds = parent.Controls[0].Bounds;
            }
        }

        /// <summary>
        /// Flags combined by the single-target IsValidDropTarget overload; In means dropping into
        /// the target and Over means dropping next to it.
        /// </summary>
        enum DragType
        {
            In = 0x01,
            Over = 0x02
        }
    }
}
