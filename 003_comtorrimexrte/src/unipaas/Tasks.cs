// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: tasks, runtime contexts, trees and timers.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.events;
using com.torrimex.unipaas.management.gui;
using com.torrimex.util;
using com.torrimex.util.Xml;

namespace com.torrimex.unipaas.management.tasks
{
	public interface ITask
	{
		long ContextID { get; }
		string getTaskTag();
	}

	/// <summary>
	/// A task of the runtime: its attributes, its fields (DataView) and its form, read from the
	/// task XML the core sends; field values and expressions are asked of the core by the
	/// subclass.
	/// </summary>
	public abstract class TaskBase : ITask
	{
		private string _taskTag;
		private int _ctlIdx;
		private int _compIdx;
		private bool _isMainProg;
		private char _mode = 'M';
		private string _menusFileURL;
		private byte[] _menusContent = new byte[0];
		private MgControlBase _lastParkedCtrl;
		protected char _refreshType = 'N';
		private readonly Dictionary<int, bool> _keyboardMappingStates = new Dictionary<int, bool>();

		public long ContextID { get; set; }
		public IActionManager ActionManager { get; set; }
		public DataViewBase DataView { get; set; }
		protected MgFormBase Form { get; set; }
		public bool IsSubForm { get; set; }
		public bool IsInteractive { get; set; }
		public bool IsBlockingBatch { get; set; }
		public string IconFileName { get; set; }
		public bool DataViewWasRetrieved { get; set; }
		public bool TaskPrefixExecuted { get; set; }
		public ITask StudioParentTask { get; set; }
		public MgControlBase CurrentEditingControl { get; set; }
		public bool ActiveHighlightRowState { get; private set; }

		protected TaskBase()
		{
			IsInteractive = true;
		}

		#region attributes
		public string getTaskTag() { return _taskTag; }
		public void setTaskId(string taskTag) { _taskTag = taskTag; }
		public int getCtlIdx() { return _ctlIdx; }
		public int getCompIdx() { return _compIdx; }
		public bool isMainProg() { return _isMainProg; }
		public char getMode() { return _mode; }
		public void setMode(char mode) { _mode = mode; }
		public string getMenusFileURL() { return _menusFileURL; }
		public byte[] getMenusContent() { return _menusContent; }
		public void setMenusContent(byte[] content) { _menusContent = content; }
		public MgFormBase getForm() { return Form; }
		public MgControlBase getLastParkedCtrl() { return _lastParkedCtrl; }
		public void setLastParkedCtrl(MgControlBase ctrl) { _lastParkedCtrl = ctrl; }
		public void SetActiveHighlightRowState(bool state) { ActiveHighlightRowState = state; }

		public void setKeyboardMappingState(int state, bool on)
		{
			_keyboardMappingStates[state] = on;
		}

		public MgControlBase getCtrl(int ditIdx)
		{
			return Form != null ? Form.getCtrl(ditIdx) : null;
		}

		public MgFormBase getTopMostForm()
		{
			return Form != null ? Form.getTopMostForm() : null;
		}
		#endregion

		#region XML
		/// <summary>
		/// Reads the attributes of the current tag: id, ctl_idx, comp_idx, main_prg ("Y"),
		/// interactive ("N" for batch), blocking_batch, icon and menus_file.
		/// </summary>
		protected void fillAttributes()
		{
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;
			foreach (KeyValuePair<string, string> attr in XmlAttributes.Read(parser))
			{
				switch (attr.Key)
				{
					case "id": setTaskId(attr.Value); break;
					case "ctl_idx": _ctlIdx = Int32.Parse(attr.Value); break;
					case "comp_idx": _compIdx = Int32.Parse(attr.Value); break;
					case "main_prg": _isMainProg = attr.Value == "Y"; break;
					case "interactive": IsInteractive = attr.Value != "N"; break;
					case "blocking_batch": IsBlockingBatch = attr.Value == "Y"; break;
					case "icon": IconFileName = attr.Value; break;
					case "menus_file": _menusFileURL = attr.Value; break;
				}
			}
		}

		/// <summary>
		/// Reads one inner object of the task: a field ("fldh") or the form; "/task" ends the task
		/// and is left for the caller.
		/// </summary>
		protected bool initInnerObjects(string tagName, MgFormBase parentForm)
		{
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;
			switch (tagName)
			{
				case null:
				case "/task":
					return false;
				case "fldh":
					DataView.GetFieldsTab().fillData(DataView);
					break;
				case "form":
					bool alreadySetParentForm = false;
					Form = ConstructMgForm(ref alreadySetParentForm);
					if (!alreadySetParentForm)
						Form.ParentForm = parentForm;
					Form.fillData(this);
					break;
				default:
					parser.setCurrIndex2EndOfTag();
					break;
			}
			return true;
		}
		#endregion

		#region runtime
		public virtual ITask GetTaskAncestor(int generation) { return generation == 0 ? this : null; }
		public virtual bool isAborting() { return false; }
		public abstract MgFormBase ConstructMgForm(ref bool alreadySetParentForm);
		public virtual ITask GetContextTask() { return this; }
		public virtual int GetTaskDepth() { return 0; }
		public virtual void OnDNControlCreate(int ditIdx) { }
		public virtual void GetDNControlEventsDetails(int ditIdx, out int dnObjectsCollectionKey, out List<string> allTasksDNEventsNames)
		{
			dnObjectsCollectionKey = 0;
			allTasksDNEventsNames = new List<string>();
		}

		public virtual void RefreshDisplay()
		{
			Form.refreshControls(false);
		}

		public virtual int GetDVControlPosition() { return 0; }

		public virtual void getFieldValue(FieldDef fieldDef, ref string value, ref bool isNull)
		{
			value = fieldDef.getDefaultValue();
			isNull = false;
		}

		public virtual void getFieldDisplayValue(FieldDef fieldDef, ref string value, ref bool isNull)
		{
			getFieldValue(fieldDef, ref value, ref isNull);
		}

		public virtual FieldDef getField(int fldId)
		{
			return DataView.GetFieldsTab().getField(fldId);
		}

		public virtual void UpdateFieldValueAndStartRecompute(FieldDef fieldDef, string value, bool isNull) { }
		public virtual bool IsFieldNull(FieldDef fieldDef) { return false; }
		public abstract string CalculateExpression(int expId, StorageAttribute resType, int length, bool contentTypeUnicode, StorageAttribute resCellType);

		/// <summary>
		/// Readies the form for opening: its controls get their field definitions.
		/// </summary>
		public virtual void InitForm()
		{
			if (Form != null)
				Form.InitControls();
		}
		#endregion
	}

	/// <summary>
	/// Attributes of the tag the parser stands on; reading them moves the parser past the tag.
	/// </summary>
	internal static class XmlAttributes
	{
		private static readonly Regex AttributeRegex = new Regex("([\\w:.-]+)\\s*=\\s*\"([^\"]*)\"");

		internal static Dictionary<string, string> Read(XmlParser parser)
		{
			string xml = parser.getXMLdata();
			int start = parser.getCurrIndex();
			int end = xml.IndexOf('>', start);
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			foreach (Match m in AttributeRegex.Matches(xml.Substring(start, end - start)))
				attributes[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
			parser.setCurrIndex(end + 1);
			return attributes;
		}
	}

	/// <summary>
	/// State of one runtime context (one thread of execution in the core).
	/// </summary>
	public abstract class RuntimeContextBase
	{
		public long ContextID { get; private set; }
		public XmlParser Parser { get; set; }
		public MgFormBase FrameForm { get; set; }
		public int LastClickedMenuUid { get; set; }
		public string LastClickedCtrlName { get; set; }
		public MgControlBase CurrentClickedCtrl { get; set; }
		public string DefaultStatusMsg { get; set; }
		public bool InsertMode { get; private set; }
		public dotnet.DNException DNException { get; private set; }
		public int LastClickX { get; private set; }
		public int LastClickY { get; private set; }
		public int LastClickCtrlX { get; private set; }
		public int LastClickCtrlY { get; private set; }

		protected RuntimeContextBase(long contextID)
		{
			ContextID = contextID;
			DefaultStatusMsg = string.Empty;
			InsertMode = true;
			DNException = new dotnet.DNException();
		}

		/// <summary>
		/// Remembers where the user last clicked.
		/// </summary>
		public void SaveLastClickInfo(string controlName, int x, int y, int offsetX, int offsetY, bool coordinatesInPixels)
		{
			LastClickedCtrlName = controlName;
			LastClickX = x + offsetX;
			LastClickY = y + offsetY;
			LastClickCtrlX = x;
			LastClickCtrlY = y;
		}

		public void EraseLastControlInfo()
		{
			LastClickedCtrlName = string.Empty;
			LastClickX = 0;
			LastClickY = 0;
			LastClickCtrlX = 0;
			LastClickCtrlY = 0;
		}

		public void ToggleInsertMode()
		{
			InsertMode = !InsertMode;
		}

		public abstract TaskBase GetLastFocusedTask();
	}

	/// <summary>
	/// A tree of nodes shown by the form's tree control; node ids start at 1, node 0 is the root.
	/// </summary>
	public abstract class MgTreeBase
	{
		protected readonly Dictionary<int, NodeBase> _nodes = new Dictionary<int, NodeBase>();
		private int _lastNodeId;
		private bool _updateAllowed = true;

		public TaskBase Task { get; protected set; }

		protected MgTreeBase(TaskBase task)
		{
			Task = task;
			if (task.getForm() != null)
				task.getForm().setMgTree(this);
		}

		/// <summary>
		/// The tree control of the form, which the node commands go to (none: they change nothing).
		/// </summary>
		internal MgControlBase TreeCtrl
		{
			get { return Task.getForm() != null ? Task.getForm().getTreeCtrl() : null; }
		}

		private NodeBase Node(int nodeId)
		{
			NodeBase node;
			_nodes.TryGetValue(nodeId, out node);
			return node;
		}

		private List<NodeBase> ChildrenOf(NodeBase parent)
		{
			List<NodeBase> children = new List<NodeBase>();
			foreach (NodeBase node in _nodes.Values)
				if (node.Parent == parent)
					children.Add(node);
			children.Sort((a, b) => a.Order.CompareTo(b.Order));
			return children;
		}

		public int GetTreeNodeFirstChild(int parentNodeId)
		{
			List<NodeBase> children = ChildrenOf(Node(parentNodeId));
			return children.Count > 0 ? children[0].NodeId : 0;
		}

		public int GetTreeNodeNextSibling(int nodeId)
		{
			NodeBase node = Node(nodeId);
			if (node == null)
				return 0;
			List<NodeBase> siblings = ChildrenOf(node.Parent);
			int idx = siblings.IndexOf(node);
			return idx + 1 < siblings.Count ? siblings[idx + 1].NodeId : 0;
		}

		public void setExpanded(int nodeId, bool expanded, bool updateGui)
		{
			NodeBase node = Node(nodeId);
			if (node != null)
				node.setExpanded(expanded, updateGui);
		}

		public void setChildrenRetrieved(int nodeId, bool retrieved)
		{
			NodeBase node = Node(nodeId);
			if (node != null)
				node.setChildrenRetrieved(retrieved);
		}

		public int getLevel(int nodeId)
		{
			int level = 0;
			for (NodeBase node = Node(nodeId); node != null; node = node.Parent)
				level++;
			return level;
		}

		public int getParent(int nodeId)
		{
			NodeBase node = Node(nodeId);
			return node != null && node.Parent != null ? node.Parent.NodeId : 0;
		}

		public int GetNumberOfChildNodes(int nodeId, bool directChildsOnly)
		{
			List<NodeBase> children = ChildrenOf(Node(nodeId));
			int count = children.Count;
			if (!directChildsOnly)
				foreach (NodeBase child in children)
					count += GetNumberOfChildNodes(child.NodeId, false);
			return count;
		}

		/// <summary>
		/// The nodes in display order: each node, then its expanded children.
		/// </summary>
		private List<NodeBase> VisibleNodes()
		{
			List<NodeBase> visible = new List<NodeBase>();
			AddVisible(null, visible);
			return visible;
		}

		private void AddVisible(NodeBase parent, List<NodeBase> visible)
		{
			foreach (NodeBase child in ChildrenOf(parent))
			{
				visible.Add(child);
				if (child.Expanded)
					AddVisible(child, visible);
			}
		}

		/// <summary>
		/// The node a move from nodeId reaches: direction 'N' (next) or 'P' (previous), unit 'L'
		/// (a line) or 'B'/'E' (to the beginning or end).
		/// </summary>
		public int calculateLine(char direction, char unit, int nodeId)
		{
			List<NodeBase> visible = VisibleNodes();
			if (visible.Count == 0)
				return 0;
			int idx = Math.Max(0, visible.IndexOf(Node(nodeId)));
			if (unit == 'B')
				idx = 0;
			else if (unit == 'E')
				idx = visible.Count - 1;
			else
				idx = Math.Min(visible.Count - 1, Math.Max(0, idx + (direction == 'P' ? -1 : 1)));
			return visible[idx].NodeId;
		}

		/// <summary>
		/// The node that is selected once nodeId is removed: the next visible one, else the
		/// previous one.
		/// </summary>
		public int calcLineForRemove(bool gotoNextNode, int nodeId)
		{
			List<NodeBase> visible = VisibleNodes();
			int idx = visible.IndexOf(Node(nodeId));
			int descendants = GetNumberOfChildNodes(nodeId, false);
			if (gotoNextNode && idx >= 0 && idx + 1 + descendants < visible.Count)
				return visible[idx + 1 + descendants].NodeId;
			return idx > 0 ? visible[idx - 1].NodeId : 0;
		}

		public void delete(int nodeId)
		{
			NodeBase node = Node(nodeId);
			if (node == null)
				return;
			foreach (NodeBase child in ChildrenOf(node))
				delete(child.NodeId);
			node.deleteFromMappings();
			Commands.addAsync(CommandType.DELETE_TREE_NODE, TreeCtrl, nodeId);
		}

		public void moveNode(int nodeId, int afterNodeId)
		{
			NodeBase node = Node(nodeId), after = Node(afterNodeId);
			if (node != null)
				node.Order = after != null ? after.Order + 0.5 : -1;
			Commands.addAsync(CommandType.MOVE_TREE_NODE, TreeCtrl, nodeId, afterNodeId);
		}

		public bool isAncestor(int ancestorNodeId, int childNodeId)
		{
			NodeBase ancestor = Node(ancestorNodeId);
			for (NodeBase node = Node(childNodeId); node != null; node = node.Parent)
				if (node.Parent == ancestor && ancestor != null)
					return true;
			return false;
		}

		/// <summary>
		/// While updates are not allowed, the tree control is not drawn again; its changes show
		/// once they are.
		/// </summary>
		public void allowUpdate(bool allow)
		{
			if (_updateAllowed == allow)
				return;
			_updateAllowed = allow;
			Commands.beginInvoke();
			GuiThread.Invoke(() =>
			{
				// the window as the commands run before made it
				System.Windows.Forms.TreeView tree = TreeCtrl != null ? TreeCtrl.MapObject as System.Windows.Forms.TreeView : null;
				if (tree != null && allow)
					tree.EndUpdate();
				else if (tree != null)
					tree.BeginUpdate();
			}, false);
		}

		public void clean()
		{
			_nodes.Clear();
			_lastNodeId = 0;
			Commands.addAsync(CommandType.DELETE_TREE_NODE, TreeCtrl, 0);
		}

		protected abstract NodeBase ConstructNode(NodeBase parent, NodeBase afterSibling);

		public NodeBase addAndSendToGui(int parentNodeId, int afterNodeId, bool addedByUser)
		{
			NodeBase parent, after;
			_nodes.TryGetValue(parentNodeId, out parent);
			_nodes.TryGetValue(afterNodeId, out after);
			NodeBase node = ConstructNode(parent, after);
			node.NodeId = ++_lastNodeId;
			node.Order = after != null ? after.Order + 0.5 : node.NodeId;
			_nodes[node.NodeId] = node;
			Commands.addAsync(CommandType.CREATE_TREE_NODE, TreeCtrl, parentNodeId, afterNodeId, node);
			return node;
		}

		internal void remove(NodeBase node)
		{
			_nodes.Remove(node.NodeId);
		}
	}

	public abstract class NodeBase
	{
		private readonly MgTreeBase _tree;

		public int NodeId { get; internal set; }
		internal double Order { get; set; }
		public NodeBase Parent { get; private set; }
		public bool Expanded { get; private set; }
		public bool ChildrenRetrieved { get; private set; }

		protected NodeBase(MgTreeBase enclosingInstance, NodeBase parent, NodeBase afterSibling)
		{
			_tree = enclosingInstance;
			Parent = parent;
		}

		public void setExpanded(bool expanded, bool updateGui)
		{
			Expanded = expanded;
			if (updateGui)
				Commands.addAsync(CommandType.SET_EXPANDED, _tree.TreeCtrl, NodeId, expanded);
		}

		public void setChildrenRetrieved(bool retrieved)
		{
			ChildrenRetrieved = retrieved;
		}

		public virtual void deleteFromMappings()
		{
			_tree.remove(this);
		}
	}

	/// <summary>
	/// A timer that raises Events.TimerEvent on the GUI thread every interval while started.
	/// </summary>
	public class MgTimer
	{
		private readonly System.Windows.Forms.Timer _timer;

		public int Interval { get { return _timer.Interval; } }

		public MgTimer(int milliseconds)
		{
			_timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, milliseconds) };
			_timer.Tick += (sender, e) => Events.OnTimer(this);
		}

		public void Start()
		{
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
		}
	}
}
