using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using log4net.Core;
using TorriMex.Common.Utils;
using OleConstants = Microsoft.VisualStudio.OLE.Interop.Constants;
using ShellConstants = Microsoft.VisualStudio.Shell.Interop.Constants;

namespace TorriMex.Common.VisualStudio.Tree {
	public class VsHierarchy : IVsUIHierarchy, IVsHierarchyDeleteHandler, IVsHierarchyDeleteHandler2, IDisposable, IVsHierarchyEvents, IVsSelectionEvents, IOleCommandTarget, IGuiTree {
		#region Private fields: Essential

		// microsoft doc states that idCount should be of type uint
		private uint idCount = 0;

		// Cache nodes for faster search
		private Dictionary<ITreeNodeData, VsTreeNode> nodesByData = new Dictionary<ITreeNodeData, VsTreeNode>();
		private Dictionary<uint, VsTreeNode> nodesByid = new Dictionary<uint, VsTreeNode>();

		protected IVisualTreeManager visualTreeManager = null;
		internal VsTreeNode rootItem = null;

		/// <summary>
		/// Local cache of service provider.
		/// </summary>
		internal ServiceProvider serviceProvider;

		/// <summary>
		/// Used to relegate selection for this hierarchy to whoever implements the interfaces.
		/// </summary>
		static ISelectionContainer selectionContainer;

		/// <summary>
		/// Service used to track selection changes.
		/// </summary>
		IVsMonitorSelection monitorSelection;

		#endregion

		#region Private fields: Events implementation

		// Store the sinks for hierarchy events.
		private EventSinkCollection hierarchyEventSinks = new EventSinkCollection();
		/// <summary>
		/// Object holding selected objects when selection is empty.
		/// </summary>
		ArrayList selectedObjects = new ArrayList();
		#endregion

		#region Private region: Node selection

		/// <summary>
		/// The node associated with this instance of the hierarchy object.
		/// </summary>
		private IVsUIHierarchyWindow vsHierarchyWindow;

		/// <summary>
		/// Cookie store from register selection event.
		/// </summary>
		private uint eventsCookie;

		#endregion


		#region Private region: Disposal members

		bool isDisposed = false;

		#endregion

		#region Public region: Properties

		public VsTreeNode RootItem {
			get { return rootItem; }
		}

		private uint EventsCookie {
			get { return eventsCookie; }
		}

		public virtual ILog Log {
			get {
				return log;
			}
		}

		#endregion

		#region Private region: Guarding members

		// Used to guard against double initialization and multiple activations.
		private static volatile object Mutex = new object();


		#endregion

		#region Private region: Logging

		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Constructors and initializers

		public delegate bool IsEqualItem(object item, object findThisItem);


		/// <summary>
		/// GuiTree is set on the manager before the tree is built, so the manager already refers to
		/// this instance while nodes are being added.
		/// </summary>
		public VsHierarchy(IVsUIHierarchyWindow hierWin, ITreeNodeData root, IVisualTreeManager visualTreeManager) {
			this.vsHierarchyWindow = hierWin;
			visualTreeManager.GuiTree = this;
			this.visualTreeManager = visualTreeManager;
			this.rootItem = AddWithChildren(root, true);

			// Create a SelectionContainer for this instance
			var container = new SelectionContainer(true /* true because we only handle single selection*/, false);
			// The same list serves as both the selectable and the selected collection.
			container.SelectableObjects = (ICollection)this.selectedObjects;
			container.SelectedObjects = (ICollection)this.selectedObjects;
			selectionContainer = container;
		}

		#endregion

		#region Methods

		public VsTreeNode GetVsTreeNode(uint index) {
			VsTreeNode ret = null;
			if(nodesByid.TryGetValue(index, out ret)) {
				return ret;
			} else {
				return null;
			}
		}

		public VsTreeNode GetVsTreeNode(ITreeNodeData data) {
			VsTreeNode ret = null;
			if(nodesByData.TryGetValue(data, out ret)) {
				return ret;
			} else {
				return null;
			}
		}

		protected string GetCaption(VsTreeNode vsNode) {
			return visualTreeManager.GetCaption(vsNode.Item);
		}

		private int GetIconIndex(VsTreeNode node) {
			return visualTreeManager.GetIconIndex(node.Item);
		}

		/// <summary>
		/// The root always takes VSITEMID_ROOT and every other node the next counter value,
		/// starting at 0, so ids are never reused after Remove. Adding the same data object twice
		/// throws from Dictionary.Add, because each data object maps to exactly one node.
		/// </summary>
		private VsTreeNode Add(ITreeNodeData nodeData, bool isRoot) {
			uint id;
			if(isRoot) {
				id = VSConstants.VSITEMID_ROOT;
			} else {
				id = idCount++;
			}
			VsTreeNode node = new VsTreeNode(nodeData, this, id);
			nodesByData.Add(nodeData, node);
			nodesByid.Add(id, node);
			return node;
		}

		/// <summary>
		/// The node is taken out of both tables before its children are visited. Its own
		/// ChildrenItems are still read afterwards to remove the subtree.
		/// </summary>
		public void Remove(ITreeNodeData nodeData, bool removeChildren) {
			VsTreeNode node = GetVsTreeNode(nodeData);
			if(node == null) {
				return;
			}
			nodesByData.Remove(nodeData);
			nodesByid.Remove(node.Id);

			//delete the sub nodes that were not deleted yet
			if(removeChildren) {
				RemoveChildren(node);
			}
		}

		public void RemoveChildren(VsTreeNode node) {
			if(node.ChildrenItems == null) {
				return;
			}
			foreach(ITreeNodeData vsChildNode in node.ChildrenItems) {
				Remove(vsChildNode, true);
			}
		}

		/// <summary>
		/// The order matters. The old root is unregistered first so its data key is free again. The
		/// new root then claims VSITEMID_ROOT without a notification. Finally the old root comes
		/// back as an ordinary node with a fresh id, and the shell is told it was added.
		/// </summary>
		protected void ReplaceRootNode(ITreeNodeData oldRootNodeData, ITreeNodeData newRootNodeData) {
			Remove(oldRootNodeData, false);
			AddNode(newRootNodeData, true);
			AddNode(oldRootNodeData, false);
			// rootItem is looked up only after both nodes are registered, so it points at the node
			// that now holds VSITEMID_ROOT.
			rootItem = GetVsTreeNode(newRootNodeData);
		}

		public VsTreeNode AddWithChildren(ITreeNodeData nodeData, bool isRoot) {
			// set isRoot to true only for the root item
			VsTreeNode node = Add(nodeData, isRoot);

			addChildren(node, isRoot);

			return node;
		}
		/// <summary>
		/// Children are added and announced recursively before this node's own OnItemAdded fires,
		/// so sinks see the deepest items first.
		/// </summary>
		public void addChildren(VsTreeNode node, bool isRoot) {
			if(node.ChildrenItems != null) {
				foreach(ITreeNodeData vsChildNode in node.ChildrenItems) {
					AddWithChildren(vsChildNode, false);
				}
			}

			// The root is never announced because the shell already knows it as VSITEMID_ROOT.
			if(!isRoot) { //we DON'T want notification for the root element
				OnItemAdded(ParentId(node.Id), PrevSibling(node.Id), node.Id);
			}
		}

		/// <summary>
		/// Both paths run from the node itself up to the root, so index 0 is the lowest node and
		/// the last index is the root. Removing from the front trims the deeper path to the same
		/// length. For example, depths 4 and 2 give paths of 5 and 3 entries. The first two entries
		/// of the longer path are dropped, and the first matching id from the bottom is the nearest
		/// common ancestor. Null is returned when no ids match.
		/// </summary>
		public VsTreeNode GetCommonAncestor(VsTreeNode node1, VsTreeNode node2) {
			ArrayList path1 = GetPathForNode(node1);
			ArrayList path2 = GetPathForNode(node2);

			int count = Math.Min(path1.Count, path2.Count);

			//remove the lowest nodes of the deeper path so that the two paths have the same size
			if(path2.Count > count) {
				path2.RemoveRange(0, path2.Count - count);
			}

			if(path1.Count > count) {
				path1.RemoveRange(0, path1.Count - count);
			}

			VsTreeNode ancestor = null;
			for(int i = 0; i < count && ancestor == null; i++) {
				VsTreeNode node11 = (VsTreeNode)path1[i];
				VsTreeNode node22 = (VsTreeNode)path2[i];
				if(node11.Id == node22.Id) {
					ancestor = node11;
				}
			}
			return ancestor;
		}

		/// <summary>
		/// The path goes upward by following ParentItem until a node has none. Each parent must
		/// already be registered, or the next step reads a null node.
		/// </summary>
		public ArrayList GetPathForNode(VsTreeNode node) {
			ArrayList path = new ArrayList();
			path.Add(node);

			while(node.ParentItem != null) {
				VsTreeNode parent = GetVsTreeNode(node.ParentItem);
				path.Add(parent);
				node = parent;
			}

			return path;
		}

		#endregion

		#region IVsUIHierarchy Members

		public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) {
			pdwCookie = this.hierarchyEventSinks.Add(pEventSink);
			return VSConstants.S_OK;
		}

		public int Close() {
			return VSConstants.S_OK;
		}

		public virtual int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, System.IntPtr pvaIn, System.IntPtr pvaOut) {
			int hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
			// Validate the Guid.
			if(pguidCmdGroup.Equals(VSConstants.GUID_VsUIHierarchyWindowCmds)) {
				switch(nCmdID) {
				// Enter and double-click both raise NodePicked with document activation. An id
				// with no node passes a null item.
				case 3: // ENTERKEY
				case 2: // DOUBLECLICK
					VsTreeNode node = this.GetVsTreeNode(itemid);
					this.OnNodePicked(node == null ? null : node.Item, true, false);
					break;
				case 1: // RIGHTCLICK
					hr = DisplayContextMenu(pvaIn);
					break;
				default:
					break;
				}
				return hr;
			} else
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
		}

		/// <summary>
		/// Gets all nodes selected
		/// </summary>
		/// <returns></returns>
		public virtual IList<VsTreeNode> GetSelectedNodes() {
			if(monitorSelection == null) {
				throw new InvalidOperationException();
			}

			List<VsTreeNode> selectedNodes = new List<VsTreeNode>();

			IntPtr hierarchyPtr = IntPtr.Zero;
			IntPtr selectionContainerPtr = IntPtr.Zero;

			try {
				uint itemid;
				IVsMultiItemSelect multiItemSelect = null;
				// GetCurrentSelection hands back counted interface pointers. The finally block
				// releases them on every path, including the early return.
				ErrorHandler.ThrowOnFailure(monitorSelection.GetCurrentSelection(out hierarchyPtr, out itemid, out multiItemSelect, out selectionContainerPtr));

				if(itemid != VSConstants.VSITEMID_NIL && hierarchyPtr != IntPtr.Zero) {
					IVsHierarchy hierarchy = Marshal.GetObjectForIUnknown(hierarchyPtr) as IVsHierarchy;

					// Only a single selection is reported. For VSITEMID_SELECTION, which is a
					// multi-selection, the list comes back empty.
					if(itemid != VSConstants.VSITEMID_SELECTION) {
						// This is a single selection.

						// Is this hierarchy the active one?
						if(this.Equals(hierarchy) == false)
							// This hierarchy is not part of the selection.
							return selectedNodes;

						// Add just this node to the selection list.
						VsTreeNode vsNode = this.GetVsTreeNode(itemid);
						if(vsNode != null) {
							selectedNodes.Add(vsNode);
						}
					}
				} // any item selected in this hierarchy
			} finally {
				if(hierarchyPtr != IntPtr.Zero) {
					Marshal.Release(hierarchyPtr);
				}

				if(selectionContainerPtr != IntPtr.Zero) {
					Marshal.Release(selectionContainerPtr);
				}
			}

			// Return the nodes.
			return selectedNodes;
		}


		/// <summary>
		/// The shell's right-click notification arrives here. The menu position comes from the
		/// packed variant when there is one, and from the current mouse position otherwise.
		/// </summary>
		private int DisplayContextMenu(IntPtr pvaIn) {
			object obj = null;

			// The parameter, if not null, can be a pointer to various things.
			// For example, if the context menu was triggered by the mouse, it is a pointer to a two long array that represents the x and y coordinates of the mouse.
			if(pvaIn != IntPtr.Zero) {
				obj = Marshal.GetObjectForNativeVariant(pvaIn);
			}

			// Initialize the POINTS structure to pass coordinates to the shell.
			POINTS loc;
			loc = new POINTS();
			POINTS[] locArr = null;

			// When handling the shift+F10 notification (which is equivalent to a right click),
			// the VSITEMIDLOCATION structure is non null and can receive the coordinates of the selected item.
			// When the menu is brought up by a mouse click, the VSITEMIDLOCATION structure is null, and in this case we simply use the mouse coordinates.
			// We can determine the source of the notification by checking that pvaIn is an unboxed long and the required coordinates are zero.
			if(obj != null && obj is uint) {
				// The packed uint holds x in the low 16 bits and y in the high 16 bits. For
				// example, 0x00C80064 gives x = 100 and y = 200.
				loc.x = (short)((uint)obj & 0x0000ffff);
				loc.y = (short)((uint)obj >> 16);
			} else {
				// Mouse was clicked. Get the coordinates for context menu.
				Point p = System.Windows.Forms.Control.MousePosition;
				// Screen coordinates are cut to short because POINTS only holds 16-bit values.
				loc.x = (short)p.X;
				loc.y = (short)p.Y;
			}

			locArr = new POINTS[1];
			locArr[0] = loc;

			// This needs serviceProvider, which exists only after SetSite has run.
			IVsUIShell shell = serviceProvider.GetService(typeof(SVsUIShell)) as IVsUIShell;

			if(shell == null) {
				return VSConstants.E_FAIL;
			}

			ContextMenuId contextMenuId = null;
			contextMenuId = this.visualTreeManager.ContextMenuId;

			//there might be many different contextmenu in case of multiselect
			foreach(VsTreeNode node in GetSelectedNodes()) {
				var candidate = this.visualTreeManager.GetNodeContextMenuId(node.Item);
				if(candidate != null) {
					contextMenuId = candidate;
				}

			}

			if(contextMenuId != null) {
				return shell.ShowContextMenu(0, ref contextMenuId.ClsidActive, contextMenuId.MenuId, locArr, this);
			} else {
				// Without any menu id, E_NOTIMPL is returned and no menu is shown.
				return VSConstants.E_NOTIMPL;
			}
		}

		public int GetCanonicalName(uint itemid, out string pbstrName) {
			pbstrName = GetCaption(this.GetVsTreeNode(itemid));

			if(pbstrName == null)
				return VSConstants.E_INVALIDARG;
			else
				return VSConstants.S_OK;
		}

		public int GetGuidProperty(uint itemid, int propid, out Guid pguid) {
			pguid = System.Guid.Empty;

			return VSConstants.DISP_E_MEMBERNOTFOUND;
		}

		public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested) {
			ppHierarchyNested = IntPtr.Zero;
			pitemidNested = 0;

			//Return E_NOTIMPL when no nested hierarchy is present for the requested node.
			return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
		}

		private uint FirstChild(uint itemid) {
			VsTreeNode node = GetVsTreeNode(itemid);
			uint result = VSConstants.VSITEMID_NIL;
			if(node.ChildrenItems != null) {
				ITreeNodeData child = node.ChildrenItems.FirstOrDefault();
				if(child != null) {
					result = GetVsTreeNode(child).Id;
				}
			}
			return result;
		}

		/// <summary>
		/// The walk compares by reference until it reaches this node's item, then steps once more.
		/// The result is VSITEMID_NIL for the last child or for the root, which has no ParentItem.
		/// </summary>
		private uint NextSibling(uint itemid) {
			VsTreeNode node = GetVsTreeNode(itemid);
			uint result = VSConstants.VSITEMID_NIL;
			if(node.ParentItem != null) {
				VsTreeNode parent = GetVsTreeNode(node.ParentItem);
				if(parent.ChildrenItems != null) {
					using(IEnumerator<ITreeNodeData> iter = parent.ChildrenItems.GetEnumerator()) {
						iter.Reset();
						do {
							iter.MoveNext();
						} while(iter.Current != null && (iter.Current != node.Item));
						// Get the next node
						iter.MoveNext();
						if(iter.Current != null) {
							result = GetVsTreeNode(iter.Current).Id;
						}
					}
				}
			}
			return result;
		}

		public VsTreeNode FindItemInTree(IsEqualItem equalItem, Object target) {
			return FindItemInSubTree(VSConstants.VSITEMID_ROOT, equalItem, target);
		}

		/// <summary>
		/// This is a depth-first search in pre-order: the subtree root is tested first, then each
		/// child's subtree in turn. The first match wins, and null means there was no match.
		/// </summary>
		private VsTreeNode FindItemInSubTree(uint subTreeRootId, IsEqualItem equalItem, Object target) {
			VsTreeNode result = null;

			VsTreeNode current = GetVsTreeNode(subTreeRootId);
			if(current != null) {
				VsTreeNode currentVSTree = GetVsTreeNode(current.Item);

				if(equalItem(currentVSTree.Item, target)) {
					result = currentVSTree;
				} else {
					if(currentVSTree.ChildrenItems != null) {
						using(IEnumerator<ITreeNodeData> iter = currentVSTree.ChildrenItems.GetEnumerator()) {
							iter.Reset();
							do {
								iter.MoveNext();
								if(iter.Current != null) {
									uint childId = GetVsTreeNode(iter.Current).Id;
									result = FindItemInSubTree(childId, equalItem, target);
								}
							} while(result == null && iter.Current != null && !equalItem(iter.Current, target));
							if(result == null && iter.Current != null) {
								result = GetVsTreeNode(iter.Current);
							}
							iter.MoveNext();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// result trails one step behind the enumerator. When the loop stops at this node's item,
		/// it holds the id of the child seen just before it. For the first child it stays
		/// VSITEMID_NIL, which the shell reads as "insert at the front."
		/// </summary>
		private uint PrevSibling(uint itemid) {
			VsTreeNode node = GetVsTreeNode(itemid);
			uint result = VSConstants.VSITEMID_NIL;
			if(node.ParentItem != null) {
				VsTreeNode parent = GetVsTreeNode(node.ParentItem);
				if(parent.ChildrenItems != null) {
					using(IEnumerator<ITreeNodeData> iter = parent.ChildrenItems.GetEnumerator()) {
						iter.Reset();
						do {
							if(iter.Current != null) {
								result = GetVsTreeNode(iter.Current).Id;
							}
							iter.MoveNext();
						} while(iter.Current != null && (iter.Current != node.Item));

						// Get the next node
						iter.MoveNext();
					}
				}
			}
			return result;
		}

		private uint ParentId(uint itemid) {
			VsTreeNode node = GetVsTreeNode(itemid);
			uint result = VSConstants.VSITEMID_NIL;
			if(node.ParentItem != null) {
				result = GetVsTreeNode(node.ParentItem).Id;
			}
			return result;
		}

		/// <summary>
		/// Main Hierarchy property Server.
		/// Hierarchies that need to support extensibility have to overload this method.
		/// </summary>
		/// <param name="itemid">The itemId of the node the property is requested for</param>
		/// <param name="propid">The propid (an enum that symbolyzes the property. ex. Caption, IconHandle</param>
		/// <param name="pvar">object passed as a reference param where the property is set</param>
		/// <returns></returns>
		public virtual int GetProperty(uint itemid, Int32 propid, out object pvar) {
			// ParentHierarchy requests are left out of the Finer log. Every other property request
			// is logged.
			if(propid != (Int32)__VSHPROPID.VSHPROPID_ParentHierarchy) Log.LogMessage(Level.Finer, "GetProperty for itemId ({0}) called with propid = {1}", itemid.ToString(), ((__VSHPROPID)propid).ToString());
			pvar = null;
			// Unknown ids, and any property left null below, are reported as
			// DISP_E_MEMBERNOTFOUND, which the shell treats as "not supported."
			if(this.GetVsTreeNode(itemid) == null) {
				return VSConstants.DISP_E_MEMBERNOTFOUND;
			}

			switch((__VSHPROPID)propid) {

			case __VSHPROPID.VSHPROPID_Parent:
				pvar = ParentId(itemid);
				break;
			case __VSHPROPID.VSHPROPID_ExtObject:
				// VSHPROPID_ExtObject Set to default not implemented value.
				break;
			case __VSHPROPID.VSHPROPID_FirstChild:
			case __VSHPROPID.VSHPROPID_FirstVisibleChild:
				pvar = FirstChild(itemid);
				break;
			case __VSHPROPID.VSHPROPID_NextSibling:
			case __VSHPROPID.VSHPROPID_NextVisibleSibling:
				pvar = NextSibling(itemid);
				break;

			case __VSHPROPID.VSHPROPID_Expandable:
				pvar = true;
				break;

			case __VSHPROPID.VSHPROPID_ShowOnlyItemCaption:
				pvar = true;
				break;

			// For the root, ParentHierarchy is left null.
			case __VSHPROPID.VSHPROPID_ParentHierarchy:
				if(itemid == VSConstants.VSITEMID_ROOT)
					break;
				pvar = this;
				break;

			// In read-only mode no caption is returned, so the shell does not offer an inline
			// rename.
			case __VSHPROPID.VSHPROPID_EditLabel:
				if(this.visualTreeManager.ReadOnly)
					break;
				pvar = GetCaption(this.GetVsTreeNode(itemid));
				break;

			case __VSHPROPID.VSHPROPID_ProjectDir:
				break;

			case __VSHPROPID.VSHPROPID_CmdUIGuid:
				// The command UI guid is the runtime type's GUID, so a subclass reports its own
				// guid.
				pvar = GetType().GUID;
				break;

			case __VSHPROPID.VSHPROPID_BrowseObject:
				VsTreeNode currentNode = this.GetVsTreeNode(itemid);
				pvar = visualTreeManager.GetProperties(currentNode.Item);
				break;

			case __VSHPROPID.VSHPROPID_IconIndex:
				pvar = GetIconIndex(this.GetVsTreeNode(itemid));
				break;

			// The image list handle is narrowed to int with unchecked so that a handle above int
			// range wraps instead of throwing.
			case __VSHPROPID.VSHPROPID_IconImgList:
				if(visualTreeManager.ImageList != null) {
					pvar = unchecked((int)visualTreeManager.ImageList.Handle);
				}

				break;


			case __VSHPROPID.VSHPROPID_OpenFolderIconIndex:
				pvar = GetIconIndex(this.GetVsTreeNode(itemid));
				break;
			case __VSHPROPID.VSHPROPID_OpenFolderIconHandle:
				if(visualTreeManager.ImageList != null) {
					pvar = unchecked((int)visualTreeManager.ImageList.Handle);
				}
				break;

			case __VSHPROPID.VSHPROPID_Caption:
			case __VSHPROPID.VSHPROPID_Name:
				pvar = GetCaption(this.GetVsTreeNode(itemid));
				break;

			case __VSHPROPID.VSHPROPID_ExpandByDefault:
				pvar = visualTreeManager.ExpandedByDefault;
				break;

			default:
				break;
			}

			if(pvar != null)
				return VSConstants.S_OK;
			else
				return VSConstants.DISP_E_MEMBERNOTFOUND;

		}

		public int GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) {
			ppSP = this.serviceProvider.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)) as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
			return VSConstants.S_OK;
		}

		public int ParseCanonicalName(string pszName, out uint pitemid) {
			pitemid = 0;

			return VSConstants.E_NOTIMPL;
		}

		public int QueryClose(out int pfCanClose) {
			pfCanClose = 1;

			// Always set this to TRUE
			return VSConstants.S_OK;
		}

		public virtual int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, System.IntPtr pCmdText) {
			return (int)OleConstants.OLECMDERR_E_UNKNOWNGROUP;
		}

		public int SetGuidProperty(uint itemid, int propid, ref Guid rguid) {
			return VSConstants.E_NOTIMPL;
		}

		public virtual int SetProperty(uint itemid, int propid, object var) {
			var prop = (__VSHPROPID)propid;

			if(this.GetVsTreeNode(itemid) == null) {
				return VSConstants.DISP_E_MEMBERNOTFOUND;
			}

			switch(prop) {
			case __VSHPROPID.VSHPROPID_Expanded:
				VsTreeNode node1 = this.GetVsTreeNode(itemid);
				// Expansion state is kept on the node. The cast assumes the shell passes a bool.
				node1.IsExpanded = (bool)var;
				break;
			case __VSHPROPID.VSHPROPID_ShowOnlyItemCaption:
			case __VSHPROPID.VSHPROPID_BrowseObject:
			case __VSHPROPID.VSHPROPID_IsHiddenItem:
				break;
			// The order is the Before hook, then the caption change through the manager, then the
			// commit event. Handlers of the commit event therefore already see the new caption.
			case __VSHPROPID.VSHPROPID_EditLabel:
				VsTreeNode node11 = this.GetVsTreeNode(itemid);
				BeforeNodeCommitLabelEdit(node11.Item);
				visualTreeManager.SetCaption(node11.Item, (string)var);
				OnNodeCommitLabelEdit(node11.Item);
				break;
			default:
				break;
			}

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Give a perhibillity to node to perfom operations just before the execution of an inline label edit
		/// </summary>
		/// <param name="treeNodeData"></param>
		protected virtual void BeforeNodeCommitLabelEdit(ITreeNodeData treeNodeData) {
		}

		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) {
			// The service provider built here is what GetSite, DisplayContextMenu and the
			// selection code rely on.
			this.serviceProvider = new ServiceProvider(psp, true);	// We make the call this way so that the service provider is kept alive only as long as the single hierarchy node containing it and not longer.

			// Register for selection events
			this.monitorSelection = this.serviceProvider.GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
			// The cookie is kept so Dispose can unadvise. Selection changes then arrive in
			// OnSelectionChanged.
			this.monitorSelection.AdviseSelectionEvents(this, out this.eventsCookie);

			return VSConstants.S_OK;
		}

		public int UnadviseHierarchyEvents(uint dwCookie) {
			this.hierarchyEventSinks.RemoveAt(dwCookie);
			return VSConstants.S_OK;
		}

		#endregion



		#region IVsUIHierarchy Unused Members



		public int Unused0() {
			throw new Exception("The method or operation is not implemented.");
		}

		public int Unused1() {
			throw new Exception("The method or operation is not implemented.");
		}

		public int Unused2() {
			throw new Exception("The method or operation is not implemented.");
		}

		public int Unused3() {
			throw new Exception("The method or operation is not implemented.");
		}

		public int Unused4() {
			throw new Exception("The method or operation is not implemented.");
		}


		#endregion

		#region IVsHierarchyDeleteHandler Members

		/// <summary>
		/// Only the sinks are notified here. The node stays in both lookup tables until Remove is
		/// called.
		/// </summary>
		public int DeleteItem(uint dwDelItemOp, uint itemid) {
			if(this.GetVsTreeNode(itemid) == null) {
				return VSConstants.E_FAIL;
			}

			OnItemDeleted(itemid);//this call makes the tree update

			return VSConstants.S_OK;
		}

		/// <summary>
		/// The root can never be deleted, and a remove-from-project operation is always refused.
		/// Any other item may be deleted.
		/// </summary>
		public int QueryDeleteItem(uint dwDelItemOp, uint itemid, out int pfCanDelete) {
			// pfCanDelete is 0 for the root and 1 otherwise, before the operation type is checked.
			pfCanDelete = itemid == VSConstants.VSITEMID_ROOT ? 0 : 1;
			if(dwDelItemOp == (uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject)
				pfCanDelete = 0;

			return VSConstants.S_OK;
		}

		#endregion


		#region IDisposable Members

		/// <summary>
		/// The lookup tables are cleared first, so later id or data lookups return null. The cookie
		/// is unadvised at most once because it is reset to VSCOOKIE_NIL, and isDisposed stops a
		/// second pass.
		/// </summary>
		public void Dispose() {
			if(!isDisposed) {
				this.nodesByData.Clear();
				this.nodesByid.Clear();

				// Mutex is static, so Dispose calls from all instances are serialised on the same
				// lock.
				lock(Mutex) {
					if(this.eventsCookie != (uint)ShellConstants.VSCOOKIE_NIL && this.monitorSelection != null) {
						this.monitorSelection.UnadviseSelectionEvents(this.eventsCookie);
						this.eventsCookie = (uint)ShellConstants.VSCOOKIE_NIL;
					}


					isDisposed = true;
				}
			}
		}
		#endregion

		#region IVsHierarchyEvents Members

		/// <summary>
		/// Handles the event when an icon has changed.
		/// </summary>
		/// <param name="hicon">The icon handle.</param>
		/// <returns>A COM Result.</returns>
		public int OnInvalidateIcon(IntPtr hicon) {
			foreach(IVsHierarchyEvents sink in this.hierarchyEventSinks) {
				sink.OnInvalidateIcon(hicon);
			}

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Handles event when something is changed on object itemId.
		/// </summary>
		/// <param name="itemidParent">The identifier of changed object.</param>
		/// <returns>A COM Result.</returns>
		public int OnInvalidateItems(uint itemidParent) {
			foreach(IVsHierarchyEvents sink in hierarchyEventSinks) {
				sink.OnInvalidateItems(itemidParent);
			}

			return VSConstants.S_OK;
		}

		public int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded) {
			foreach(IVsHierarchyEvents sink in this.hierarchyEventSinks) {
				sink.OnItemAdded(itemidParent, itemidSiblingPrev, itemidAdded);
			}
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Handles event when an object itemId is deleted
		/// </summary>
		/// <param name="itemid">The identifier of deleted object.</param>
		/// <returns>A COM return code.</returns>
		public virtual int OnItemDeleted(uint itemid) {
			foreach(IVsHierarchyEvents sink in this.hierarchyEventSinks) {
				sink.OnItemDeleted(itemid);
			}
			return VSConstants.S_OK;
		}

		public int OnItemsAppended(uint itemidParent) {
			return VSConstants.E_NOTIMPL;
		}

		public int OnPropertyChanged(uint itemid, int propid, uint flags) {
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// After this event is fired, calls will be made to GetProperty() to get other properties (like caption)
		/// </summary>
		/// <param name="itemid">The node that needs to get the new Caption, Icon, etc</param>
		public virtual void ReDraw(uint itemid) {
			// Each sink is told that the icon, name, caption and state icon changed. The shell
			// then queries GetProperty again for those values.
			foreach(IVsHierarchyEvents sink in this.hierarchyEventSinks) {
				sink.OnPropertyChanged(itemid, (int)__VSHPROPID.VSHPROPID_IconIndex, 0);
				sink.OnPropertyChanged(itemid, (int)__VSHPROPID.VSHPROPID_Name, 0);
				sink.OnPropertyChanged(itemid, (int)__VSHPROPID.VSHPROPID_Caption, 0);
				sink.OnPropertyChanged(itemid, (int)__VSHPROPID.VSHPROPID_StateIconIndex, 0);
			}
		}

		/// <summary>
		/// Execs the specified GUID CMD group.
		/// </summary>
		/// <param name="guidCmdGroup">The GUID CMD group.</param>
		/// <param name="nCmdId">The n CMD ID.</param>
		/// <param name="nCmdExecOpt">The n CMD exec opt.</param>
		/// <param name="pvaIn">The pva in.</param>
		/// <param name="pvaOut">The pva out.</param>
		/// <returns></returns>
		public virtual int Exec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, System.IntPtr pvaIn, System.IntPtr pvaOut) {
			return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
		}

		/// <summary>
		/// Queries the status.
		/// </summary>
		/// <param name="guidCmdGroup">The GUID CMD group.</param>
		/// <param name="cCmds">The c CMDS.</param>
		/// <param name="prgCmds">The PRG CMDS.</param>
		/// <param name="pCmdText">The p CMD text.</param>
		/// <returns></returns>
		public virtual int QueryStatus(ref Guid guidCmdGroup, uint cCmds, OLECMD[] prgCmds, System.IntPtr pCmdText) {
			return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
		}

		#endregion

		#region IVsSelectionEvents Members

		public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive) {
			return VSConstants.S_OK;
		}

		public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew) {
			return VSConstants.S_OK;
		}

		// Summary:
		//     Notifies clients when a different node is selected. 
		//
		// Parameters:
		//   pHierOld:
		//     [in] Pointer to the IVsHierarchy interface of the previously selected
		//     hierarchy. 
		//
		//   itemidOld:
		//     [in] Previously selected item ID. 
		//
		//   pMISOld:
		//     [in] Pointer to the IVsMultiItemSelect interface of the multi-selector.
		//     
		//
		//   pSCOld:
		//     [in] Pointer to the ISelectionContainer interface of the previous selection
		//     container. 
		//
		//   pHierNew:
		//     [in] Pointer to the IVsHierarchy interface of the currently selected hierarchy.
		//     
		//
		//   itemidNew:
		//     [in] Newly selected item ID. 
		//
		//   pMISNew:
		//     [in] Pointer to the IVsMultiItemSelect interface of the multi-selector.
		//
		//   pSCNew:
		//     [in] Pointer to the ISelectionContainer interface of the new selection container.
		//
		// Returns:
		//     If the method succeeds, it returns S_OK. If it fails, it returns an error code.
		public int OnSelectionChanged(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierOld, uint itemidOld, Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect pMISOld, Microsoft.VisualStudio.Shell.Interop.ISelectionContainer pSCOld, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierNew, uint itemidNew, Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect pMISNew, Microsoft.VisualStudio.Shell.Interop.ISelectionContainer pSCNew) {
			log.DebugFormat("Selection changed from item id {0} of hierarchy {1} to item id {2} of hierarhcy {3}", itemidOld, pHierOld, itemidNew, pHierNew);
			// Only selections inside this hierarchy are forwarded. An id with no node is forwarded
			// as a null item.
			if(pHierNew == this) {
				VsTreeNode node = this.GetVsTreeNode(itemidNew);
				OnNodeSelected(node == null ? null : node.Item);
			}
			return VSConstants.S_OK;
		}

		#endregion

		#region IGuiTree Members

		List<ITreeNodeData> IGuiTree.GetSelectedNodes() {
			return GetSelectedNodes().Select(t => t.Item).ToList();
		}

		/// <summary>
		/// Handles delete of treeNodeData
		/// </summary>
		public event EventHandler<TreeNodeActionEventArgs> NodeDeleted;

		/// <summary>
		/// Handles a node selected event
		/// </summary>
		public event EventHandler<TreeNodeActionEventArgs> NodeSelected;

		/// <summary>
		/// Handles a node picked event
		/// </summary>
		public event EventHandler<TreeNodePickedEventArgs> NodePicked;

		/// <summary>
		/// Handles commit of inline label edit of TreeNodeData
		/// </summary>
		public event EventHandler<TreeNodeActionEventArgs> NodeCommitLabelEdit;

		/// <summary>
		/// Refresh the GUI representation of the node
		/// </summary>
		/// <param name="treeNodeData"></param>
		public void RefreshNode(ITreeNodeData treeNodeData) {
			VsTreeNode node = GetVsTreeNode(treeNodeData);
			ReDraw(node.Id);
		}

		/// <summary>
		/// Calls subscribed handlers of NodeDeleted event
		/// </summary>
		/// <param name="treeNodeData"></param>
		private void OnNodeDeleted(ITreeNodeData treeNodeData) {
			if(NodeDeleted != null) {
				NodeDeleted(this, new TreeNodeActionEventArgs(treeNodeData));
			}
		}

		/// <summary>
		/// Calls subscribed handlers of NodeSelected event
		/// </summary>
		/// <param name="treeNodeData"></param>
		private void OnNodeSelected(ITreeNodeData treeNodeData) {
			if(NodeSelected != null) {
				NodeSelected(this, new TreeNodeActionEventArgs(treeNodeData));
			}
		}

		/// <summary>
		/// Calls subscribed handlers of NodePicked event
		/// </summary>
		/// <param name="treeNodeData"></param>
		/// <param name="shouldActivateNodeDocument"></param>
		/// <param name="forceMove"></param>
		public virtual void OnNodePicked(ITreeNodeData treeNodeData, bool shouldActivateNodeDocument, bool forceMove) {
			if(NodePicked != null) {
				NodePicked(this, new TreeNodePickedEventArgs(treeNodeData, shouldActivateNodeDocument, forceMove));
			}
		}

		/// <summary>
		/// Calls subscribed handlers of NodeCommitLabelEdit event
		/// </summary>
		/// <param name="treeNodeData"></param>
		private void OnNodeCommitLabelEdit(ITreeNodeData treeNodeData) {
			if(NodeCommitLabelEdit != null) {
				NodeCommitLabelEdit(this, new TreeNodeActionEventArgs(treeNodeData));
			}
		}

		/// <summary>
		/// Add a node to the GUI representation (typically a tree)
		/// </summary>
		/// <param name="treeNodeData">Node to add</param>
		/// <param name="isRoot">Is the node a root ?</param>
		public void AddNode(ITreeNodeData treeNodeData, bool isRoot = false) {
			VsTreeNode node = this.Add(treeNodeData, isRoot);
			// The parent and previous sibling are computed after Add, so the shell learns where
			// the new item sits among its siblings.
			if(!isRoot) { //we DON'T want notification for the root element
				uint id = node.Id;
				uint idParent = ParentId(id);
				uint sibling = PrevSibling(id);
				this.OnItemAdded(idParent, sibling, id);
			}
		}

		public void RefreshAllNodes() {
			// Every registered node is redrawn, including the root.
			foreach(ITreeNodeData node in this.nodesByData.Keys) {
				this.RefreshNode(node);
			}
		}

		/// <summary>
		/// The hierarchy window expands the item's ancestors as needed and selects it.
		/// </summary>
		public void SelectItem(VsTreeNode node) {
			this.vsHierarchyWindow.ExpandItem(this, node.Id, EXPANDFLAGS.EXPF_SelectItem);
		}

		protected void SetCutItem(VsTreeNode node) {
			this.vsHierarchyWindow.ExpandItem(this, node.Id, EXPANDFLAGS.EXPF_CutHighlightItem);
		}

		protected void ResetCutItem(VsTreeNode node) {
			this.vsHierarchyWindow.ExpandItem(this, node.Id, EXPANDFLAGS.EXPF_UnCutHighlightItem);
		}

		#endregion

		#region IVsHierarchyDeleteHandler2 Members

		public virtual int ShowMultiSelDeleteOrRemoveMessage(uint dwDelItemOp, uint cDelItems, uint[] rgDelItems, out int pfCancelOperation) {
			pfCancelOperation = 0;

			return VSConstants.S_OK;
		}

		public virtual int ShowSpecificDeleteRemoveMessage(uint dwDelItemOps, uint cDelItems, uint[] rgDelItems, out int pfShowStandardMessage, out uint pdwDelItemOp) {
			pfShowStandardMessage = 1;
			pdwDelItemOp = 0;

			return VSConstants.S_OK;
		}

		#endregion

		#region Convenience methods for commands

		/// <summary>
		/// The flags are combined as uint and then stored. SUPPORTED is always set, together with
		/// INVISIBLE here.
		/// </summary>
		protected void SetCommandInvisible(ref OLECMD command) {
			//Operation on command, cast from uint to enum as per http://blogs.msdn.com/b/vseditor/archive/2011/04/30/once-upon-a-bitflag-bugged-by-olecmdf-enums.aspx
			uint current = (uint)OLECMDF.OLECMDF_SUPPORTED;
			current = current | (uint)OLECMDF.OLECMDF_INVISIBLE;
			command.cmdf = current;
		}

		/// <summary>
		/// SUPPORTED is always set, together with ENABLED here.
		/// </summary>
		protected void SetCommandEnabled(ref OLECMD command) {
			//Operation on command, cast from uint to enum as per http://blogs.msdn.com/b/vseditor/archive/2011/04/30/once-upon-a-bitflag-bugged-by-olecmdf-enums.aspx
			uint current = (uint)OLECMDF.OLECMDF_SUPPORTED;
			current = current | (uint)OLECMDF.OLECMDF_ENABLED;
			command.cmdf = current;
		}

		#endregion

	}
}
