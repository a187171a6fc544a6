// Stand-in for the runtime engine's native core (the host that runs the application's tasks),
// which can't be had here. It starts with neutral settings, opens a main program with the menus
// and the one task described in OrderTask.xml (its rows, its tree's nodes, its choice controls'
// values), takes the keys, actions and tree events the GUI sends (a key first through the menus'
// accelerators, with Alt the form's mnemonic; a right click answered with the context menu; a
// click parking on the control; a column title's click sorting the rows), computes the fields it
// shows from what was typed or chosen (in a task with rows, into the current row), refreshes the
// form and its property expressions through the engine's callbacks, runs the task's web-service
// gateway request and ends when the form is closed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using com.torrimex.util;

namespace com.torrimex.rte.core
{
	internal partial class RuntimeCore
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(RuntimeCore));
		private const long ContextID = 1;
		private const int MainProgramID = 1000;
		private const int KeyTab = 9, KeyEnter = 13, KeyControl = 17, KeyEscape = 27;
		private const int ActionNextField = 3, ActionPrevField = 4, ActionClose = 16, ActionLineUp = 30, ActionTableBottom = 35, ActionSelected = 40, ActionWide = 43, ActionDrop = 410,
			ActionEditNodeExit = 53, ActionContextMenu = 80, ActionNextWindow = 462, ActionPrevWindow = 463, ActionHyperlink = 500, ModifierCtrl = 1, ModifierShift = 2, ModifierAlt = 3;

		internal static RuntimeCore Instance { get; } = new RuntimeCore();

		private readonly BlockingCollection<Action> _events = new BlockingCollection<Action>();
		private readonly List<CoreField> _fields = new List<CoreField>();
		private readonly List<CoreControl> _controls = new List<CoreControl>();
		private List<XElement> _rows;
		private readonly Dictionary<int, XElement> _nodes = new Dictionary<int, XElement>();
		private XElement _task;
		private XElement _print;
		private XElement _form;
		private string _menus;
		private XElement _gateway;
		private string _folder = AppDomain.CurrentDomain.BaseDirectory;
		private int _taskId;
		private int _current = -1;
		private int _currentRow;
		private bool _closed;

		private class CoreField
		{
			internal string Name;
			internal char Attr;
			internal int Size;
			internal string Default;
			internal string Compute;
			internal string Value;
			internal bool IsNull;
		}

		private class CoreControl
		{
			internal XElement Element;
			internal int FieldIdx = -1;
			internal bool Modifiable;
		}

		/// <summary>
		/// Loads the task description: "/task=file" on the command line, else OrderTask.xml beside
		/// the program. False when there is none.
		/// </summary>
		internal bool InitializeCore(string commandLine)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OrderTask.xml");
			foreach (string arg in (commandLine ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				if (arg.StartsWith("/task=", StringComparison.OrdinalIgnoreCase))
					path = arg.Substring(6).Trim('"');
			if (!File.Exists(path))
			{
				Log.Error("task description not found: " + path);
				return false;
			}
			_folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Load(XDocument.Load(path).Root);
			return true;
		}

		internal void Load(XElement task)
		{
			_taskId = (int?)task.Attribute("id") ?? 1;
			_fields.Clear();
			_nodes.Clear();
			_controls.Clear();
			foreach (XElement f in task.Elements("field"))
			{
				CoreField field = new CoreField
				{
					Name = (string)f.Attribute("name"),
					Attr = ((string)f.Attribute("attr") ?? "A")[0],
					Size = (int?)f.Attribute("size") ?? 30,
					Default = (string)f.Attribute("default"),
					Compute = (string)f.Attribute("compute")
				};
				field.Value = field.Default ?? (field.Attr == 'N' ? "0" : "");
				_fields.Add(field);
			}
			_task = task;
			_rows = task.Elements("row").ToList();
			_print = task.Element("print");
			_form = task.Element("form");
			_menus = string.Concat(task.Elements("menu").Select(m => m.ToString(SaveOptions.DisableFormatting)));
			_gateway = task.Element("gateway");
			foreach (XElement c in _form.Elements("control"))
			{
				string fieldName = (string)c.Attribute("field");
				_controls.Add(new CoreControl
				{
					Element = c,
					FieldIdx = fieldName == null ? -1 : _fields.FindIndex(f => f.Name == fieldName),
					Modifiable = (string)c.Attribute("type") == "E" && (string)c.Attribute("modifiable") != "N"
				});
			}
			Recompute();
		}

		/// <summary>
		/// The task in the engine's XML: attributes, one "fldh" a field, the form and its controls.
		/// </summary>
		internal string SerializeTask(long contextID, int taskID)
		{
			StringBuilder xml = new StringBuilder("<xml>");
			xml.AppendFormat("<task id=\"{0}\" ctl_idx=\"0\" main_prg=\"N\" interactive=\"Y\">", _taskId);
			foreach (CoreField f in _fields)
				xml.AppendFormat("<fldh name=\"{0}\" attr=\"{1}\" size=\"{2}\"/>", Escape(f.Name), f.Attr, f.Size);
			xml.AppendFormat("<form name=\"{0}\" title=\"{0}\" width=\"{1}\" height=\"{2}\" window_type=\"{3}\">", Escape((string)_form.Attribute("title")),
				(string)_form.Attribute("width"), (string)_form.Attribute("height"), (int)Enum.Parse(typeof(WindowType), (string)_form.Attribute("window_type") ?? "MDIChild", true));
			AppendProps(xml, _form);
			foreach (CoreControl c in _controls)
			{
				xml.Append("<control");
				foreach (XAttribute a in c.Element.Attributes())
					xml.AppendFormat(" {0}=\"{1}\"", a.Name.LocalName, a.Name == "field" ? c.FieldIdx.ToString()
						: a.Name == "parent" ? _controls.FindIndex(p => (string)p.Element.Attribute("name") == a.Value).ToString() : Escape(a.Value));
				xml.Append(">");
				AppendProps(xml, c.Element);
				xml.Append("</control>");
			}
			xml.Append("</form></task></xml>");
			return xml.ToString();
		}

		/// <summary>
		/// The "prop" tags of a form or control: the property's id (a number, or its name without
		/// PROP_TYPE_), its value, and as exp the number of the field whose value the expression is.
		/// </summary>
		private void AppendProps(StringBuilder xml, XElement owner)
		{
			foreach (XElement p in owner.Elements("prop"))
			{
				string id = (string)p.Attribute("id");
				int number;
				if (!int.TryParse(id, out number))
					number = (int)Enum.Parse(typeof(com.torrimex.unipaas.PropInterface), "PROP_TYPE_" + id, true);
				xml.AppendFormat("<prop id=\"{0}\"", number);
				if (p.Attribute("val") != null)
					xml.AppendFormat(" val=\"{0}\"", Escape((string)p.Attribute("val")));
				if (p.Attribute("exp") != null)
					xml.AppendFormat(" exp=\"{0}\"", _fields.FindIndex(f => f.Name == (string)p.Attribute("exp")) + 1);
				xml.Append("/>");
			}
		}

		private static string Escape(string s)
		{
			return SecurityElement.Escape(s ?? "");
		}

		#region events loop
		/// <summary>
		/// Opens the task and its form, then handles the queued GUI events until the form closes.
		/// </summary>
		internal void EventsLoop()
		{
			_closed = false;
			RteExecutorEndpoint.OnContextCreation(ContextID, false);
			RteExecutorEndpoint.SetCurrentContextID(ContextID);
			RteExecutorEndpoint.OpenTask(ContextID, string.Format("<xml><task id=\"{0}\" ctl_idx=\"0\" main_prg=\"Y\" menus_file=\"{1}.menus\"></task></xml>",
				MainProgramID, _taskId), 0, 0);
			RteExecutorEndpoint.OpenTask(ContextID, SerializeTask(ContextID, _taskId), 0, 0);
			RteExecutorEndpoint.TaskPrefixWasExecuted(_taskId);
			RteExecutorEndpoint.OpenForm(_taskId, 0, 0);
			PushChoices();
			if (_menus.Length > 0)
				RteExecutorEndpoint.ReloadMenus(ContextID, 0, _menus);
			RefreshControls();
			ShowRows();
			ShowNodes(_task.Elements("node"), 0);
			if (_nodes.Count > 0)
				SelectNode(_nodes.Keys.Min());
			if (_print != null)
			{
				RteExecutorEndpoint.PrintPreviewStart(ContextID, IntPtr.Zero, (int?)_print.Attribute("copies") ?? 1, true, (uint)_taskId);
				RteExecutorEndpoint.PrintPreviewUpdate(IntPtr.Zero);
			}
			if (_gateway != null)
				RunGatewayRequest();
			Park(NextParkable(-1, 1));

			while (!_closed)
			{
				Action ev = _events.Take();
				ev();
			}

			RteExecutorEndpoint.CloseForm(_taskId);
			RteExecutorEndpoint.CloseTask(_taskId, false, 0, false, false);
			RteExecutorEndpoint.CloseTask(MainProgramID, false, 0, false, false);
			RteExecutorEndpoint.OnContextTermination(ContextID, false);
		}

		internal bool IsWaiting(long contextID)
		{
			return _events.Count == 0;
		}

		/// <summary>
		/// A key runs the menu entry whose accelerator it is; unless that entry was a program or an
		/// OS command, Ctrl+Tab activates the next window of the window list (its order kept when
		/// Ctrl is released), Tab and Enter move to the next field (Shift: previous), Escape
		/// closes, and a key with Alt is the form's mnemonic.
		/// </summary>
		internal void AddKeyboardEvent(long contextID, int keyCode, int modifier, bool isActChar, ushort chr, string destContext,
			int im0, int im1, int im2, int im3, int im4, int im5, int im6, int im7)
		{
			_events.Add(() =>
			{
				if (!RteExecutorEndpoint.ExecuteMenuForKeyboard(_taskId, keyCode, modifier))
					return;
				if (keyCode == KeyTab && modifier == ModifierCtrl)
					RteExecutorEndpoint.ActivateWindowFromWindowList(true, keyCode);
				else if (keyCode == KeyTab || keyCode == KeyEnter)
					MoveToNext(modifier == ModifierShift ? -1 : 1);
				else if (keyCode == KeyEscape)
					Close();
				else if (modifier == ModifierAlt)
					RteExecutorEndpoint.ExecuteMnemonic(_taskId, keyCode);
			});
		}

		/// <summary>
		/// Closing, a right click, which shows the context menu at its point (val, keyCode), the
		/// table's scrolling, which moves its current row, a button's click, which raises the
		/// internal event its "action" attribute names, the user's choice of a control (a click:
		/// parks there, a table's row made current; a check box's value: committed), the end of a
		/// tree node's edit (its text committed), a drop, handled as a drop request, and a wide,
		/// opened on the parked control where it is allowed.
		/// </summary>
		internal void AddAction(long contextID, int taskTag, int ditIdx, int actionCode, int val, int row, int keyCode,
			bool onWideWindow, bool allowParking, char raisedBy, bool isOnMultiMarking)
		{
			if (actionCode == ActionClose)
				_events.Add(Close);
			else if (actionCode == ActionContextMenu)
				_events.Add(() => RteExecutorEndpoint.ShowContextMenu(taskTag, ditIdx, val, keyCode, row));
			else if (actionCode >= ActionLineUp && actionCode <= ActionTableBottom && taskTag == _taskId && _rows.Count > 0)
				_events.Add(() => MoveToRow(actionCode));
			else if (actionCode == ActionSelected && taskTag == _taskId && ditIdx >= 1 && ditIdx <= _controls.Count)
				_events.Add(() => Select(ditIdx - 1, row, val));
			else if (actionCode == ActionEditNodeExit && taskTag == _taskId && _nodes.ContainsKey(row))
				_events.Add(() => CommitNode(ditIdx - 1, row));
			else if (actionCode == ActionWide && taskTag == _taskId && RteExecutorEndpoint.IsWideAllowed(taskTag, ditIdx))
				_events.Add(() => RteExecutorEndpoint.OnWide(taskTag, false));
			else if (actionCode == ActionDrop && taskTag == _taskId)
				_events.Add(() => RteExecutorEndpoint.HandleDrop(taskTag, ditIdx));
			else if (actionCode == ActionHyperlink && ditIdx >= 1 && ditIdx <= _controls.Count && _controls[ditIdx - 1].Element.Attribute("action") != null)
				HandleInternalEventMenuSelection(contextID, (int)_controls[ditIdx - 1].Element.Attribute("action"), null, null);
		}

		/// <summary>
		/// An internal event (of a menu entry or a button): next field, previous field or close.
		/// </summary>
		internal void HandleInternalEventMenuSelection(long contextID, int actionCode, int[] paramList, string destContext)
		{
			if (actionCode == ActionNextField || actionCode == ActionPrevField)
				_events.Add(() => MoveToNext(actionCode == ActionNextField ? 1 : -1));
			else if (actionCode == ActionClose)
				_events.Add(Close);
		}

		/// <summary>
		/// The task's gateway request: the engine loads the proxy's assembly, calls the proxy class's
		/// method with the request and hands back the reply, which the named field shows.
		/// </summary>
		private void RunGatewayRequest()
		{
			string assembly = Path.Combine(_folder, (string)_gateway.Attribute("assembly"));
			string name = Path.GetFileNameWithoutExtension(assembly);
			RteExecutorEndpoint.AddAssembly(string.Format("<assemblies><assembly name=\"{0}\" path=\"{1}\"/></assemblies>", Escape(name), Escape(assembly)));
			string reply = RteExecutorEndpoint.ExecuteWSGatewayRequest(com.torrimex.unipaas.util.ReflectionServices.GetHashCode(name), (string)_gateway.Attribute("proxy"),
				(string)_gateway.Attribute("method"), (string)_gateway.Attribute("endpoint") ?? "", string.Concat(_gateway.Nodes().Select(n => n.ToString(SaveOptions.DisableFormatting))), "", "", "");
			int fieldIdx = _fields.FindIndex(f => f.Name == (string)_gateway.Attribute("field"));
			if (fieldIdx >= 0)
				UpdateFieldValueAndStartRecompute(ContextID, _taskId, fieldIdx + 1, reply, false);
		}

		private void Close()
		{
			_closed = true;
		}

		/// <summary>
		/// Commits the parked control's value and parks on the next control.
		/// </summary>
		private void MoveToNext(int direction)
		{
			if (Commit())
				Park(NextParkable(_current, direction));
		}

		/// <summary>
		/// Takes the value typed in the parked control; when it is valid, stores it and recomputes
		/// the fields, else reports the error in the status bar, parks on the control again (a click
		/// elsewhere has taken the focus) and answers false.
		/// </summary>
		private bool Commit()
		{
			if (_current >= 0 && _controls[_current].FieldIdx >= 0)
			{
				string value = null;
				bool isNull = false;
				int result = RteExecutorEndpoint.ValidateAndGetControlValue(_taskId, _current + 1, ref value, ref isNull);
				if (result != 0)
				{
					RteExecutorEndpoint.UpdateStatusBar(ContextID, _taskId, 0, "Invalid value", true, true);
					Park(_current);
					return false;
				}
				Store(_controls[_current].FieldIdx, value, isNull);
				RteExecutorEndpoint.UpdateStatusBar(ContextID, _taskId, 0, "", false, false);
			}
			return true;
		}

		/// <summary>
		/// A committed value is the field's and, in a task with rows, the current row's; the fields
		/// are recomputed and shown.
		/// </summary>
		private void Store(int fieldIdx, string value, bool isNull)
		{
			if (_rows.Count > 0)
				_rows[_currentRow].SetAttributeValue(_fields[fieldIdx].Name, value ?? "");
			UpdateFieldValueAndStartRecompute(ContextID, _taskId, fieldIdx + 1, value, isNull);
		}

		/// <summary>
		/// The user's choice of a control: on a table's row, that row becomes the current one; a
		/// value chosen (a check box's, val from 0) is the control's field's; a control that takes
		/// typing is parked on once the parked one's value is committed, as Tab does.
		/// </summary>
		private void Select(int idx, int row, int val)
		{
			if (InTable(idx) && row >= 0 && row < _rows.Count && row != _currentRow)
			{
				if (!Commit())
					return;
				MakeCurrent(row);
			}
			if (val >= 0 && _controls[idx].FieldIdx >= 0)
				Store(_controls[idx].FieldIdx, ChoiceValue(idx, val), false);
			if (_controls[idx].Modifiable && idx != _current && Commit())
				Park(idx);
		}

		/// <summary>
		/// The values a choice control lists in the task file ("values", shown, and "links", its
		/// field's values, else the values shown; comma separated), pushed as its data control,
		/// numbered as the control.
		/// </summary>
		private void PushChoices()
		{
			for (int i = 0; i < _controls.Count; i++)
			{
				string values = (string)_controls[i].Element.Attribute("values");
				string links = (string)_controls[i].Element.Attribute("links") ?? values;
				if (values == null)
					continue;
				RteExecutorEndpoint.PushDcValues(_taskId, i + 1, 'A', 0, values, links, new string('0', links.Split(',').Length));
				RteExecutorEndpoint.SetDCValIdOnControl(_taskId, i + 1, i + 1, false);
			}
		}

		/// <summary>
		/// The value chosen in a control: a choice control's link value at the index chosen, else
		/// the value itself (a check box's).
		/// </summary>
		private string ChoiceValue(int idx, int val)
		{
			string[] links = ((string)_controls[idx].Element.Attribute("links") ?? (string)_controls[idx].Element.Attribute("values"))?.Split(',');
			return links != null && val < links.Length ? links[val] : val.ToString();
		}

		/// <summary>
		/// A tree node's edited text: the node's value of the tree's field, and the field's.
		/// </summary>
		private void CommitNode(int idx, int nodeId)
		{
			string value = null;
			bool isNull = false;
			if (RteExecutorEndpoint.ValidateAndGetControlValue(_taskId, idx + 1, ref value, ref isNull) == 0 && _controls[idx].FieldIdx >= 0)
			{
				_nodes[nodeId].SetAttributeValue(_fields[_controls[idx].FieldIdx].Name, value);
				UpdateFieldValueAndStartRecompute(ContextID, _taskId, _controls[idx].FieldIdx + 1, value, isNull);
			}
		}

		/// <summary>
		/// A click on a column's title: once the parked value is committed, the rows sorted by the
		/// field of the column's control (its value on each row, numbers as numbers), ascending (1)
		/// or descending (2), shown again with the sort mark.
		/// </summary>
		internal void AddColumnClickEvent(long contextID, int taskTag, int ditIdx, int direction, int colDitIdx, string colHeader)
		{
			if (taskTag != _taskId || ditIdx < 1 || ditIdx > _controls.Count || _controls[ditIdx - 1].FieldIdx < 0)
				return;
			CoreField field = _fields[_controls[ditIdx - 1].FieldIdx];
			_events.Add(() =>
			{
				if (!Commit())
					return;
				Func<XElement, string> text = row => { LoadRow(row); return field.Value; };
				decimal unused;
				bool numbers = field.Attr == 'N' && _rows.All(row => decimal.TryParse(text(row), NumberStyles.Number, CultureInfo.InvariantCulture, out unused));
				Func<XElement, IComparable> key = row => numbers ? (IComparable)decimal.Parse(text(row), NumberStyles.Number, CultureInfo.InvariantCulture) : text(row);
				_rows = (direction == 2 ? _rows.OrderByDescending(key) : _rows.OrderBy(key)).ToList();
				ShowRows();
				RteExecutorEndpoint.SetColumnSortMark(_taskId, ditIdx, direction);
				RteExecutorEndpoint.InvokeGuiCommangs();
			});
		}

		/// <summary>
		/// The actions the stand-in runs of those a menu entry may name: next and previous field,
		/// close.
		/// </summary>
		internal bool IsEnabled(long contextID, int actionCode)
		{
			return actionCode == ActionNextField || actionCode == ActionPrevField || actionCode == ActionClose;
		}

		/// <summary>
		/// The window list's key (Ctrl+Tab) is done when Ctrl is released.
		/// </summary>
		internal bool IsKeyAssociatedWithAction(int actionCode, int keyCode)
		{
			return (actionCode == ActionNextWindow || actionCode == ActionPrevWindow) && keyCode == KeyControl;
		}

		private int NextParkable(int from, int direction)
		{
			for (int i = 1; i <= _controls.Count; i++)
			{
				int idx = ((from + i * direction) % _controls.Count + _controls.Count) % _controls.Count;
				if (_controls[idx].Modifiable)
					return idx;
			}
			return -1;
		}

		/// <summary>
		/// Parks on the control, a table's column on the current row's line.
		/// </summary>
		private void Park(int idx)
		{
			_current = idx;
			if (idx >= 0)
				RteExecutorEndpoint.SetFocus(_taskId, idx + 1, InTable(idx) ? _currentRow : 0, 0, true);
		}

		private bool InTable(int idx)
		{
			return idx >= 0 && _controls[idx].Element.Attribute("parent") != null;
		}

		/// <summary>
		/// The row becomes the current one: its values are the fields', and a table's column parked
		/// on is parked on at its line.
		/// </summary>
		private void MakeCurrent(int row)
		{
			LoadRow(_rows[_currentRow = row]);
			RteExecutorEndpoint.SelectRow(_taskId, row);
			RefreshControls();
			if (InTable(_current))
				Park(_current);
		}

		/// <summary>
		/// The task's rows (one "row" element each, a field's value in the attribute of its name),
		/// shown one by one in the table.
		/// </summary>
		private void ShowRows()
		{
			if (_rows.Count == 0)
				return;
			RteExecutorEndpoint.SetNumberOfRowsInTable(_taskId, _rows.Count);
			for (int i = 0; i < _rows.Count; i++)
			{
				LoadRow(_rows[i]);
				RteExecutorEndpoint.DisplayRow(_taskId, i, false, "");
			}
			MakeCurrent(0);
			RteExecutorEndpoint.SetActiveRowState(_taskId, true);
		}

		/// <summary>
		/// The row's values are the fields', computed as the row is shown.
		/// </summary>
		private void LoadRow(XElement row)
		{
			foreach (CoreField field in _fields)
				field.Value = (string)row.Attribute(field.Name) ?? field.Default ?? "";
			Recompute();
		}

		/// <summary>
		/// A scroll of the table moves its current row, once the parked value is committed: a line
		/// (30 up, 31 down), a page (32, 33) or to the first or last row (34, 35).
		/// </summary>
		private void MoveToRow(int actionCode)
		{
			int page = RteExecutorEndpoint.GetNumberOfRowsInTable(_taskId);
			int[] moves = { -1, 1, -page, page, -_rows.Count, _rows.Count };
			if (Commit())
				MakeCurrent(Math.Max(0, Math.Min(_rows.Count - 1, _currentRow + moves[actionCode - ActionLineUp])));
		}

		/// <summary>
		/// The task's tree nodes (one "node" element each, under its parent node; a field's value in
		/// the attribute of its name), added to the tree and shown one by one.
		/// </summary>
		private void ShowNodes(IEnumerable<XElement> nodes, int parentId)
		{
			int nodeId = 0;
			foreach (XElement node in nodes)
			{
				nodeId = RteExecutorEndpoint.AddTreeNode(_taskId, parentId, nodeId, false);
				_nodes[nodeId] = node;
				LoadNode(node);
				RteExecutorEndpoint.DisplayRow(_taskId, nodeId, true, "");
				ShowNodes(node.Elements("node"), nodeId);
			}
		}

		/// <summary>
		/// The node's values (those it holds) are the fields', computed.
		/// </summary>
		private void LoadNode(XElement node)
		{
			foreach (CoreField field in _fields.Where(f => node.Attribute(f.Name) != null))
				field.Value = (string)node.Attribute(field.Name);
			Recompute();
		}

		/// <summary>
		/// The node becomes the tree's current one: its values are the fields'.
		/// </summary>
		private void SelectNode(int nodeId)
		{
			LoadNode(_nodes[nodeId]);
			RteExecutorEndpoint.UpdateSelectedTreeNode(_taskId, nodeId);
			RefreshControls();
		}

		/// <summary>
		/// The user's tree: a node selected becomes the current one, a node expanded or collapsed is
		/// kept so.
		/// </summary>
		internal void AddTreeEvent(long contextID, int taskTag, int actionCode, int currNode, int nextNode)
		{
			if (actionCode == (int)com.torrimex.unipaas.EventType.EVENT_TREE_CHILD_PARENT_CHANGE && _nodes.ContainsKey(nextNode))
				_events.Add(() => SelectNode(nextNode));
			else if (actionCode == (int)com.torrimex.unipaas.EventType.EVENT_EXPAD_NODE || actionCode == (int)com.torrimex.unipaas.EventType.EVENT_COLLAPSE_NODE)
				_events.Add(() => RteExecutorEndpoint.SetExpandTreeNode(_taskId, nextNode, actionCode == (int)com.torrimex.unipaas.EventType.EVENT_EXPAD_NODE));
		}

		private void RefreshControls()
		{
			for (int i = 0; i < _controls.Count; i++)
			{
				if (_controls[i].FieldIdx >= 0)
					RteExecutorEndpoint.ComputeAndRefreshControlValue(_taskId, i + 1);
				if (_controls[i].Element.Elements("prop").Any(p => p.Attribute("exp") != null))
					RteExecutorEndpoint.RefreshControlPropsWithExpressions(_taskId, i + 1);
			}
			if (_form.Elements("prop").Any(p => p.Attribute("exp") != null))
				RteExecutorEndpoint.RefreshFormPropsWithExpressions(_taskId);
		}
		#endregion

		#region fields
		internal void GetFieldValue(long contextID, int taskTag, int fldIdx, out string value, out bool isNull)
		{
			CoreField field = _fields[fldIdx - 1];
			value = field.Value;
			isNull = field.IsNull;
		}

		internal bool IsFieldNull(long contextID, int fldIdx, int taskTag)
		{
			return _fields[fldIdx - 1].IsNull;
		}

		internal void UpdateFieldValueAndStartRecompute(long contextID, int taskTag, int fldIdx, string value, bool isNull)
		{
			_fields[fldIdx - 1].Value = value;
			_fields[fldIdx - 1].IsNull = isNull;
			Recompute();
			RefreshControls();
		}

		/// <summary>
		/// Computes every field that has a formula, in field order.
		/// </summary>
		private void Recompute()
		{
			foreach (CoreField field in _fields.Where(f => f.Compute != null))
			{
				try
				{
					field.Value = new Formula(field.Compute, name => FieldNumber(name)).Evaluate().ToString(CultureInfo.InvariantCulture);
					field.IsNull = false;
				}
				catch (FormatException ex)
				{
					Log.Warn("cannot compute " + field.Name + ": " + ex.Message);
				}
			}
		}

		private decimal FieldNumber(string name)
		{
			CoreField field = _fields.Find(f => f.Name == name);
			if (field == null)
				throw new FormatException("unknown field " + name);
			decimal number;
			return decimal.TryParse(field.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : 0;
		}

		/// <summary>
		/// An expression the task asks for: here the value of the field whose number (from 1) is the
		/// expression id, converted to the requested type.
		/// </summary>
		internal string EvaluateExpression(long contextID, int taskTag, int expId, char resType)
		{
			if (expId < 1 || expId > _fields.Count || _fields[expId - 1].IsNull)
				return null;
			return _fields[expId - 1].Value;
		}

		internal string GetItemVal(long contextID, int itmIdx, out char attr)
		{
			if (itmIdx < 1 || itmIdx > _fields.Count)
			{
				attr = 'A';
				return null;
			}
			attr = _fields[itmIdx - 1].Attr;
			return _fields[itmIdx - 1].Value;
		}
		#endregion

		#region log
		internal void WriteErrorToLog(long contextID, string msg) { Log.Error(msg); }
		internal void WriteWarningToLog(long contextID, string msg) { Log.Warn(msg); }
		internal void WriteDebugToLog(long contextID, string msg) { Log.Debug(msg); }
		#endregion
	}

	/// <summary>
	/// A formula over field names and numbers with + - * / and parentheses.
	/// </summary>
	internal class Formula
	{
		private readonly string _text;
		private readonly Func<string, decimal> _variable;
		private int _pos;

		internal Formula(string text, Func<string, decimal> variable)
		{
			_text = text;
			_variable = variable;
		}

		internal decimal Evaluate()
		{
			decimal value = Sum();
			Skip();
			if (_pos < _text.Length)
				throw new FormatException("unexpected '" + _text[_pos] + "'");
			return value;
		}

		private void Skip()
		{
			while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
				_pos++;
		}

		private bool Take(char c)
		{
			Skip();
			if (_pos < _text.Length && _text[_pos] == c)
			{
				_pos++;
				return true;
			}
			return false;
		}

		private decimal Sum()
		{
			decimal value = Product();
			while (true)
			{
				if (Take('+')) value += Product();
				else if (Take('-')) value -= Product();
				else return value;
			}
		}

		private decimal Product()
		{
			decimal value = Operand();
			while (true)
			{
				if (Take('*')) value *= Operand();
				else if (Take('/')) value /= Operand();
				else return value;
			}
		}

		private decimal Operand()
		{
			if (Take('('))
			{
				decimal inner = Sum();
				if (!Take(')'))
					throw new FormatException("missing ')'");
				return inner;
			}
			if (Take('-'))
				return -Operand();
			Skip();
			int start = _pos;
			while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '.' || _text[_pos] == '_'))
				_pos++;
			string token = _text.Substring(start, _pos - start);
			if (token.Length == 0)
				throw new FormatException("operand expected");
			return char.IsDigit(token[0]) ? decimal.Parse(token, CultureInfo.InvariantCulture) : _variable(token);
		}
	}
}
