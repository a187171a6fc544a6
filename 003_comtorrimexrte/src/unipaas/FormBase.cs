// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the form of a task.
using System;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using com.torrimex.util.Xml;

namespace com.torrimex.unipaas.management.gui
{
	/// <summary>
	/// A form: read from the "form" tag of the task XML (name, title, width, height) with its
	/// "control" tags, opened through GUI commands and refreshed from the task's fields.
	/// </summary>
	public abstract class MgFormBase : GuiMgForm, PropParent
	{
		private readonly PropTable _props = new PropTable();
		protected TaskBase _task;
		protected MgControlBase _tableMgControl;
		protected MgTreeBase _mgTree;
		protected int _rowsInPage = 1;
		protected int _tableItemsCount;
		public readonly List<object> Rows = new List<object>();
		protected MgStatusBar _statusBar;
		protected MgControlBase _subFormCtrl;

		public ControlTable CtrlTab { get; private set; }
		public string Name { get; set; }
		public string Title { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public MgFormBase ParentForm { get; set; }
		public bool Opened { get; set; }
		public bool ErrorOccured { get; set; }
		public bool FormRefreshed { get; set; }
		public int DisplayLine { get; set; }
		public int LastDvRowCreated { get; set; }
		public DVControlManager DVControlManager { get; set; }
		public WindowType ConcreteWindowType { get; set; }
		public bool IsHelpWindow { get; set; }
		public bool DoNotActivateParentOnClose { get; set; }
		public MgFormBase FormToBoActivatedOnClosingCurrentForm { get; set; }
		public bool ShouldCreateToolbar { get; set; }
		public List<MgControlBase> TableChildren { get; protected set; }
		public Dictionary<MgControlBase, Dictionary<string, object>> DesignerInfoDictionary { get; private set; }
		public virtual bool SupportActiveRowHightlightState { get { return _tableMgControl != null; } }

		protected MgFormBase()
		{
			CtrlTab = new ControlTable();
			DesignerInfoDictionary = new Dictionary<MgControlBase, Dictionary<string, object>>();
			ConcreteWindowType = WindowType.MDIChild;
			Width = 400;
			Height = 300;
		}

		#region construction
		public abstract MgControlBase ConstructMgControl();
		public abstract MgControlBase ConstructMgControl(MgControlType type, TaskBase task, int parentControl);
		protected abstract MgControlBase ConstructMgControl(MgControlType type, MgFormBase parentMgForm, int parentControlIdx);

		/// <summary>
		/// Reads the form from the "form" tag the parser stands on, up to "/form".
		/// </summary>
		public virtual void fillData(TaskBase taskRef)
		{
			_task = taskRef;
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;
			foreach (KeyValuePair<string, string> attr in XmlAttributes.Read(parser))
			{
				switch (attr.Key)
				{
					case "name": Name = attr.Value; break;
					case "title": Title = attr.Value; break;
					case "width": Width = Int32.Parse(attr.Value); break;
					case "height": Height = Int32.Parse(attr.Value); break;
					case "window_type": ConcreteWindowType = (WindowType)Int32.Parse(attr.Value); break;
				}
			}
			setProp((int)PropInterface.PROP_TYPE_LEFT, "0");
			setProp((int)PropInterface.PROP_TYPE_TOP, "0");
			setProp((int)PropInterface.PROP_TYPE_WIDTH, Width.ToString());
			setProp((int)PropInterface.PROP_TYPE_HEIGHT, Height.ToString());

			string tag;
			MgControlBase ctrl = null;
			while ((tag = parser.getNextTag()) != null && tag != "/form")
			{
				if (tag == "control")
				{
					ctrl = ConstructMgControl();
					ctrl.fillData(this, CtrlTab.getSize());
					CtrlTab.addControl(ctrl);
					if (ctrl.isTableControl())
						_tableMgControl = ctrl;
					if (ctrl.IsRepeatable)
						(TableChildren ?? (TableChildren = new List<MgControlBase>())).Add(ctrl);
				}
				else if (tag == "prop")
					fillProp(XmlAttributes.Read(parser), ctrl);
				else
					parser.setCurrIndex2EndOfTag();
			}
			if (tag != null)
				parser.setCurrIndex2EndOfTag();
			MgControlBase dvControl = CtrlTab.GetControls(c => c.GetComputedBooleanProperty(PropInterface.PROP_TYPE_DATAVIEW_CONTROL, false)).LastOrDefault();
			if (dvControl != null)
				DVControlManager = new DVControlManager(dvControl);
		}

		/// <summary>
		/// A "prop" tag: id, val and exp, the id of the expression the core computes the value by.
		/// Before the first control it is the form's, after a control that control's.
		/// </summary>
		private void fillProp(Dictionary<string, string> attributes, MgControlBase ctrl)
		{
			int id = Int32.Parse(attributes["id"]);
			string value, exp;
			attributes.TryGetValue("val", out value);
			if (ctrl != null)
				ctrl.setProp(id, value);
			else
				setProp(id, value);
			if (attributes.TryGetValue("exp", out exp))
				(ctrl != null ? ctrl.getProp(id) : getProp(id)).ExpressionId = Int32.Parse(exp);
		}

		/// <summary>
		/// Binds the controls to their fields.
		/// </summary>
		public void InitControls()
		{
			for (int i = 0; i < CtrlTab.getSize(); i++)
				CtrlTab.getCtrl(i).InitField();
		}

		/// <summary>
		/// Queues the commands that create the window and its controls and show it.
		/// </summary>
		public void Open()
		{
			Opened = true;
			string title = Title ?? Name;
			string userState = Name != null && !FormUserState.GetInstance().IsDisabled ? FormUserState.GetInstance().Get(Name) : null;
			if (userState != null)
			{
				Width = Int32.Parse(userState.Split(',')[0]);
				Height = Int32.Parse(userState.Split(',')[1]);
			}
			Commands.addAsync(CommandType.OPEN, ParentForm, this, ConcreteWindowType, title, false, false, _task != null && _task.IsBlockingBatch, false);
			Commands.addAsync(CommandType.MOVE_FORM, this, 0, -999999, -999999, Width, Height, false, false);
			for (int i = 0; i < CtrlTab.getSize(); i++)
			{
				MgControlBase ctrl = CtrlTab.getCtrl(i);
				Commands.addAsync(CommandType.CONSTRUCT_MG_CONTROL, this, ctrl, 0, 0, null, null, 0, false, true, 0, null, 0, null);
				Commands.addAsync(CommandType.MOVE_FORM, ctrl, 0, ctrl.X, ctrl.Y, ctrl.Width, ctrl.Height, false, false);
				ctrl.refreshProperties(true);
			}
			refreshControls(false);
			Commands.addAsync(CommandType.SHOW, this, false, title);
		}
		#endregion

		#region properties
		public Property getProp(int id) { return _props.get(id); }
		public Property GetComputedProperty(int id) { Property prop = _props.get(id); if (prop != null) prop.ComputeValue(); return prop; }
		public void setProp(int id, string value) { _props.set(id, value, this); }

		public bool GetComputedBooleanProperty(int id, bool defaultValue)
		{
			Property prop = GetComputedProperty(id);
			return prop != null ? prop.getValueBoolean() : defaultValue;
		}

		TaskBase PropParent.GetTask() { return _task; }

		void PropParent.RefreshProperty(Property prop)
		{
			if (prop.Id == (int)PropInterface.PROP_TYPE_TEXT)
				Commands.addAsync(CommandType.SET_FORM_TITLE, this, 0, prop.getValue(), 0);
		}

		public void refreshProps()
		{
			Property text = GetComputedProperty((int)PropInterface.PROP_TYPE_TEXT);
			if (text != null)
				text.RefreshDisplay(true);
			else if (Title != null)
				Commands.addAsync(CommandType.SET_FORM_TITLE, this, 0, Title, 0);
		}

		public void refreshPropsOnExpression()
		{
			refreshProps();
		}

		/// <summary>
		/// Shows the current value of every data control.
		/// </summary>
		public void refreshControls(bool repeatableOnly)
		{
			for (int i = 0; i < CtrlTab.getSize(); i++)
			{
				MgControlBase ctrl = CtrlTab.getCtrl(i);
				if (ctrl.getField() != null && (!repeatableOnly || ctrl.IsRepeatable))
					ctrl.ComputeAndRefreshDisplayValue(false);
			}
		}

		/// <summary>
		/// Shows the values of the row: the table's controls show them on that line.
		/// </summary>
		protected void refreshRow(int rowIdx, bool repeatableOnly)
		{
			int displayLine = DisplayLine;
			DisplayLine = rowIdx;
			checkAndCreateRow(rowIdx);
			refreshControls(repeatableOnly);
			DisplayLine = displayLine;
		}
		#endregion

		#region tree and navigation
		public TaskBase getTask() { return _task; }
		public MgControlBase getCtrl(int idx) { return CtrlTab.getCtrl(idx); }
		public MgControlBase getCtrl(string name) { return CtrlTab.getCtrl(name); }
		public bool isSubForm() { return getSubFormCtrl() != null; }
		public virtual MgControlBase getSubFormCtrl() { return _subFormCtrl; }
		public int getCtrlCount() { return CtrlTab.getSize(); }
		public void InitMenuInfo() { }

		/// <summary>
		/// The link values (or display values) of a choice control, comma separated.
		/// </summary>
		public string GetChoiceControlItemList(MgControlBase ctrl)
		{
			return ctrl.GetChoiceList(true);
		}

		public string GetChoiceControlDisplayList(MgControlBase ctrl)
		{
			return ctrl.GetChoiceList(false);
		}
		public bool IsMDIFrame { get { return ConcreteWindowType == WindowType.MDI; } }
		public bool IsSDIFrame { get { return ConcreteWindowType == WindowType.SDI; } }
		public bool IsMDIChild { get { return ConcreteWindowType == WindowType.MDIChild || ConcreteWindowType == WindowType.FitToMdiChild; } }
		public bool IsModal { get { return ConcreteWindowType == WindowType.MODAL; } }
		public bool IsFloatingToolOrModal { get { return IsModal; } }
		public bool IsValidWindowTypeForWidowList { get { return !IsHelpWindow && !isSubForm() && !IsMDIFrame && !IsModal; } }

		public MgFormBase getTopMostForm()
		{
			MgFormBase form = this;
			while (form.isSubForm() && form.ParentForm != null)
				form = form.ParentForm;
			return form;
		}

		public MgFormBase getTopMostFrameForm()
		{
			MgFormBase form = this;
			while (form.ParentForm != null)
				form = form.ParentForm;
			return form;
		}

		public virtual MgFormBase getTopMostFrameFormForMenuRefresh()
		{
			return getTopMostFrameForm();
		}

		public bool HasTable() { return _tableMgControl != null; }
		public MgControlBase getTableCtrl() { return _tableMgControl; }

		/// <summary>
		/// The form's tree control, null when it has none.
		/// </summary>
		public MgControlBase getTreeCtrl()
		{
			for (int i = 0; i < CtrlTab.getSize(); i++)
				if (CtrlTab.getCtrl(i).isTreeControl())
					return CtrlTab.getCtrl(i);
			return null;
		}

		public bool hasTree() { return _mgTree != null; }
		public MgTreeBase getMgTree() { return _mgTree; }
		internal void setMgTree(MgTreeBase mgTree) { _mgTree = mgTree; }
		public int getRowsInPage() { return _rowsInPage; }
		public void setRowsInPage(int rows) { _rowsInPage = rows; }
		public bool IsValidRow(int row) { return row >= 0 && row < Math.Max(_tableItemsCount, 1); }
		public bool isLineMode() { return _tableMgControl != null; }
		public bool isRefreshRepeatableAllowed() { return true; }
		public bool wideIsOpen() { return false; }
		public MgControlBase getWideControl() { return null; }
		public MgControlBase getWideParentControl() { return null; }
		public void closeWide() { }

		/// <summary>
		/// The table column the control stands in, null when it is in none.
		/// </summary>
		public MgControlBase getControlColumn(MgControlBase ctrl)
		{
			MgControlBase parent = ctrl != null ? ctrl.getParent() as MgControlBase : null;
			return parent != null && parent.isColumnControl() ? parent : null;
		}

		public MgFormBase GetInternalHelpWindowForm() { return null; }
		public void CloseInternalHelp() { Manager.CloseHelp(); }
		public MgMenu getPulldownMenu() { return Manager.MenuManager.getApplicationMenu(_task); }

		/// <summary>
		/// The entry of the form's menu whose accelerator is the key, while it and its action are
		/// enabled.
		/// </summary>
		public MenuEntry getMenuEntrybyAccessKey(KeyboardItem key, MenuStyle menuStyle)
		{
			MgMenu menu = getPulldownMenu();
			return menu != null ? menu.Entries.Find(entry => key.Equals(entry.AccessKey) && entry.Enabled && entry.ActionEnabled) : null;
		}

		public void SetMenuAndToolBar() { }

		/// <summary>
		/// Enables the entries of the form's menu that raise the action as the action is.
		/// </summary>
		public void EnableActionMenu(int action, bool enable)
		{
			MgMenu menu = getPulldownMenu();
			if (menu != null)
				foreach (MenuEntry entry in menu.Entries.FindAll(entry => entry is MenuEntryEvent && entry.menuType() == GuiMenuEntry.MenuType.INTERNALEVENT && ((MenuEntryEvent)entry).InternalEvent == action))
					entry.ActionEnabled = enable;
		}

		/// <summary>
		/// The number (in the menus content) of the context menu the form names, 0 when none.
		/// </summary>
		public int getContextMenuNumber()
		{
			Property prop = GetComputedProperty((int)PropInterface.PROP_TYPE_CONTEXT_MENU);
			return prop != null ? prop.getValueInt() : 0;
		}

		/// <summary>
		/// Keeps the size the user gave the window, for the next time the form opens.
		/// </summary>
		public void SaveUserState()
		{
			if (FormUserState.GetInstance().IsDisabled || Name == null)
				return;
			System.Drawing.Size? size = GuiThread.Invoke(() => (MapObject as System.Windows.Forms.Control)?.ClientSize);
			if (size != null)
				FormUserState.GetInstance().Set(Name, size.Value.Width + "," + size.Value.Height);
		}

		/// <summary>
		/// The window lays its controls out again only once ResumeLayout is called (after the
		/// commands queued before).
		/// </summary>
		public void SuspendLayout()
		{
			Commands.beginInvoke();
			GuiThread.Invoke(() => (MapObject as System.Windows.Forms.Control)?.SuspendLayout(), false);
		}

		public void ResumeLayout()
		{
			Commands.beginInvoke();
			GuiThread.Invoke(() => (MapObject as System.Windows.Forms.Control)?.ResumeLayout(), false);
		}

		public void ReinitControls() { }

		public void removeRefsToCtrls()
		{
			for (int i = 0; i < CtrlTab.getSize(); i++)
				CtrlTab.getCtrl(i).MapObject = null;
		}

		public void Activate(bool setFocus)
		{
			Commands.addAsync(CommandType.SET_FULL_FOCUS, this, setFocus);
			Commands.beginInvoke();
		}

		public void ControlsRefreshDimensionsAndFont(bool refreshTable, int zoomPercent)
		{
			for (int i = 0; i < CtrlTab.getSize(); i++)
			{
				MgControlBase ctrl = CtrlTab.getCtrl(i);
				Commands.addAsync(CommandType.MOVE_FORM, ctrl, 0, ctrl.X * zoomPercent / 100, ctrl.Y * zoomPercent / 100,
					ctrl.Width * zoomPercent / 100, ctrl.Height * zoomPercent / 100, false, false);
			}
		}
		#endregion

		#region table
		/// <summary>
		/// Shows the display line as the selected one: in a tree, the node of that id; in a table,
		/// the current row.
		/// </summary>
		public virtual void SelectRow(bool sendAlways)
		{
			if ((getTreeCtrl() ?? _tableMgControl) != null)
				Commands.addAsync(CommandType.SEL_CHANGE, getTreeCtrl() ?? _tableMgControl, DisplayLine, false);
		}

		public void SelectRow(int rowIdx, bool sendAlways) { DisplayLine = rowIdx; SelectRow(sendAlways); }

		/// <summary>
		/// Marks the table's row (multi-marking) or takes its mark away.
		/// </summary>
		public void MarkRow(int rowIdx, bool isMarked)
		{
			Commands.beginInvoke();
			GuiThread.Invoke(() => (_tableMgControl?.MapObject as TableView)?.MarkRow(rowIdx, isMarked), false);
		}

		public virtual void firstTableRefresh() { }

		protected void InitTableControl(int rowsInPage, bool removeAll, int tableItemsCount)
		{
			if (_tableMgControl != null)
				Commands.addAsync(CommandType.VIRTUAL_TABLE_ITEM_COUNT, _tableMgControl, 0, rowsInPage);
		}
		protected void checkAndCreateRow(int rowIdx) { while (Rows.Count <= rowIdx) Rows.Add(null); }

		public virtual void SetTableItemsCount(int size, bool removeAll, int tableItemsCount = 0)
		{
			_tableItemsCount = size;
		}

		public void setDCValIdOnControl(int ditIdx, int dcValId, bool refreshControl)
		{
			MgControlBase ctrl = getCtrl(ditIdx);
			if (ctrl != null)
			{
				ctrl.DcValId = dcValId;
				if (refreshControl)
					ctrl.ComputeAndRefreshDisplayValue(true);
			}
		}
		#endregion

		#region status bar
		public MgStatusBar GetStatusBar(bool create)
		{
			if (_statusBar == null && create)
				InitStatusBar(true);
			return _statusBar;
		}

		public virtual MgStatusBar GetStatusBarFromContext()
		{
			return _statusBar;
		}

		protected virtual bool InitStatusBar(bool createAllPanes)
		{
			if (_statusBar != null)
				return false;
			_statusBar = new MgStatusBar(this);
			return true;
		}

		/// <summary>
		/// Shows the text in the status bar pane of the form, with a beep when asked.
		/// </summary>
		public void UpdateStatusBar(int paneIdx, string text, bool soundBeep)
		{
			GetStatusBar(true);
			if (soundBeep)
				System.Media.SystemSounds.Beep.Play();
			Commands.addAsync(CommandType.SET_STATUS_BAR_TEXT, this, paneIdx, text);
			Commands.beginInvoke();
		}
		#endregion

		#region designer
		public virtual WindowType GetConcreteWindowTypeForMDIChild(bool isFitToMdi) { return isFitToMdi ? WindowType.FitToMdiChild : WindowType.MDIChild; }
		public virtual bool ShouldPutActOnFormClose() { return true; }
		protected virtual void UpdateTabbingOrderFromRuntimeDesigner() { }
		protected virtual void UpdateHiddenControlsList() { }

		/// <summary>
		/// The runtime designer closed: the tab order and the hidden controls it left.
		/// </summary>
		public void UpdateFromRuntimeDesigner()
		{
			UpdateTabbingOrderFromRuntimeDesigner();
			UpdateHiddenControlsList();
		}
		protected bool IncludeControlInTabbingOrder(MgControlBase ctrl, bool includeNonParkable) { return !ctrl.isStatic(); }
		#endregion

		#region placement
		protected WindowPosition GetStartupPosition() { return WindowPosition.CENTERED; }
		protected void startupPosition() { }
		protected bool isDialog() { return IsModal; }

		/// <summary>
		/// Form units are pixels here.
		/// </summary>
		protected int uom2pix(int value, bool isXaxis, bool isDialog)
		{
			return value;
		}
		#endregion
	}

	/// <summary>
	/// The status bar of a form; pane 0 is the message pane, the others are kept by their index.
	/// </summary>
	public class MgStatusBar
	{
		private readonly MgFormBase _form;
		private readonly SortedList<int, MgControlBase> _panes = new SortedList<int, MgControlBase>();

		/// <summary>
		/// The highest pane index.
		/// </summary>
		public int PanesCount { get { return _panes.Count > 0 ? _panes.Keys[_panes.Count - 1] : 0; } }

		internal MgStatusBar(MgFormBase form)
		{
			_form = form;
		}

		public MgControlBase getPane(int idx)
		{
			MgControlBase pane;
			return _panes.TryGetValue(idx, out pane) ? pane : null;
		}

		/// <summary>
		/// Adds a pane of the type and width at the index.
		/// </summary>
		public void AddPane(MgControlType type, int idx, int width, bool showSeparator)
		{
			MgControlBase pane = _form.ConstructMgControl(type, _form.getTask(), -1);
			pane.Width = width;
			_panes[idx] = pane;
		}
		public void RefreshPanes() { }
	}
}
