// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: menus, menu entries and the window list. The menus the core sends are kept by URL;
// the entries answer the runtime's queries, and the form's menu bar and the context menus
// (Commands.cs) draw them.
using System;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using com.torrimex.util.Xml;

namespace com.torrimex.unipaas.management.gui
{
	/// <summary>
	/// A key with its modifier, as a menu accelerator.
	/// </summary>
	public class KeyboardItem
	{
		private readonly int _keyCode;
		private readonly Modifiers _modifier;

		public KeyboardItem(int keyCode, Modifiers modifier)
		{
			_keyCode = keyCode;
			_modifier = modifier;
		}

		public int getKeyCode() { return _keyCode; }
		public Modifiers getModifier() { return _modifier; }

		public override bool Equals(object obj)
		{
			KeyboardItem other = obj as KeyboardItem;
			return other != null && other._keyCode == _keyCode && other._modifier == _modifier;
		}

		public override int GetHashCode()
		{
			return _keyCode * 16 + (int)_modifier;
		}
	}

	/// <summary>
	/// A menu of a main program (CtlIdx is the program's control index).
	/// </summary>
	public class MgMenu : GuiMgMenu
	{
		public int CtlIdx { get; set; }
		public string Name { get; set; }
		public List<MenuEntry> Entries { get; private set; }

		public MgMenu()
		{
			Entries = new List<MenuEntry>();
		}

		public object getToolbar(MgFormBase form)
		{
			return null;
		}
	}

	public abstract class MenuEntry : GuiMenuEntry
	{
		private static int _lastUid;
		private readonly int _uid = ++_lastUid;

		public MgMenu ParentMenu { get; set; }
		public string Name { get; set; }
		public KeyboardItem AccessKey { get; set; }
		public bool Checked { get; set; }
		public bool Visible { get; set; }
		public bool Enabled { get; set; }
		public bool ActionEnabled { get; set; }

		protected MenuEntry()
		{
			Visible = true;
			Enabled = true;
			ActionEnabled = true;
		}

		public int menuUid() { return _uid; }
		public MgMenu getParentMgMenu() { return ParentMenu; }
	}

	public class MenuEntryProgram : MenuEntry
	{
		public enum SrcContext { Main = 'M', Current = 'C' }

		public int Idx { get; set; }
		public int Comp { get; set; }
		public SrcContext SourceContext { get; set; }
		public int ReturnCtxIdVee { get; set; }
		public List<string> MainProgVars { get; set; }

		public override MenuType menuType() { return MenuType.PROGRAM; }
	}

	public class MenuEntryEvent : MenuEntry
	{
		private readonly MenuType _type;

		public MenuEntryEvent(MenuType type)
		{
			_type = type;
		}

		public KeyboardItem KbdEvent { get; set; }
		public int InternalEvent { get; set; }
		public int UserEvtIdx { get; set; }
		public int UserEvtCompIndex { get; set; }
		public string DestinationContext { get; set; }
		public List<string> MainProgVars { get; set; }

		public override MenuType menuType() { return _type; }
	}

	public class MenuEntryOSCommand : MenuEntry
	{
		public string OsCommand { get; set; }
		public bool Wait { get; set; }
		public CallOsShow Show { get; set; }

		public override MenuType menuType() { return MenuType.OSCOMMAND; }
	}

	public class MenuEntryWindowMenu : MenuEntry
	{
		public MgFormBase MgForm { get; set; }

		public override MenuType menuType() { return MenuType.WINDOW_MENU_ENTRY; }
	}
}

namespace com.torrimex.unipaas.gui.low
{
	/// <summary>
	/// The application menus and the modal state of the menus of each context.
	/// </summary>
	public class MenuManager
	{
		private readonly Dictionary<string, List<MgMenu>> _applicationMenus = new Dictionary<string, List<MgMenu>>();
		private readonly Dictionary<long, bool> _modal = new Dictionary<long, bool>();

		public WindowList WindowList { get; private set; }

		public MenuManager()
		{
			WindowList = new WindowList();
		}

		/// <summary>
		/// Sets whether the context's menus are modal; returns the state it had.
		/// </summary>
		public bool SetModal(long contextID, bool on)
		{
			lock (_modal)
			{
				bool previous;
				_modal.TryGetValue(contextID, out previous);
				_modal[contextID] = on;
				return previous;
			}
		}

		public bool IsModal(long contextID)
		{
			lock (_modal)
			{
				bool modal;
				return _modal.TryGetValue(contextID, out modal) && modal;
			}
		}

		/// <summary>
		/// Drops the menus kept for the URL and builds them again from the menus content of the main
		/// program that refers to it.
		/// </summary>
		public void destroyAndRebuild(string menusFileURL, TaskBase mainProg)
		{
			if (menusFileURL != null)
				_applicationMenus.Remove(menusFileURL);
			getApplicationMenu(mainProg);
		}

		/// <summary>
		/// The menus of the task's main program, built from the program's menus content the first
		/// time they are asked for: each "menu" tag (name) a menu holding one "entry" tag an entry
		/// (type, name, text, key and modifier of its accelerator; program and comp, command and
		/// wait, event, or event_key and event_modifier, by type). The first is the application
		/// menu; the others are known by their number, from 1, as context menus and menus to add.
		/// </summary>
		public List<MgMenu> GetMenus(TaskBase task)
		{
			TaskBase mainProg = task == null || task.isMainProg() ? task : (TaskBase)Events.GetMainProgram(task.ContextID, task.getCtlIdx());
			if (mainProg == null || mainProg.getMenusFileURL() == null || mainProg.getMenusContent().Length == 0)
				return new List<MgMenu>();
			List<MgMenu> menus;
			if (!_applicationMenus.TryGetValue(mainProg.getMenusFileURL(), out menus))
			{
				menus = new List<MgMenu>();
				XmlParser parser = new XmlParser(System.Text.Encoding.Unicode.GetString(mainProg.getMenusContent()));
				string tag;
				while ((tag = parser.getNextTag()) != null)
				{
					if (tag == "menu")
						menus.Add(new MgMenu { CtlIdx = mainProg.getCtlIdx(), Name = Attr(XmlAttributes.Read(parser), "name") });
					else if (tag == "entry" && menus.Count > 0)
						menus[menus.Count - 1].Entries.Add(CreateEntry(XmlAttributes.Read(parser), menus[menus.Count - 1]));
					else
						parser.setCurrIndex2EndOfTag();
				}
				_applicationMenus[mainProg.getMenusFileURL()] = menus;
			}
			return menus;
		}

		/// <summary>
		/// The menu of the task's main program: the first of its menus.
		/// </summary>
		public MgMenu getApplicationMenu(TaskBase task)
		{
			return GetMenu(task, 1);
		}

		/// <summary>
		/// The menu by its number (from 1) among the menus of the task's main program, null when
		/// there is none.
		/// </summary>
		public MgMenu GetMenu(TaskBase task, int number)
		{
			List<MgMenu> menus = GetMenus(task);
			return number > 0 && number <= menus.Count ? menus[number - 1] : null;
		}

		private static string Attr(Dictionary<string, string> attributes, string name)
		{
			string value;
			return attributes.TryGetValue(name, out value) ? value : null;
		}

		private static int IntAttr(Dictionary<string, string> attributes, string name)
		{
			string value = Attr(attributes, name);
			return value != null ? Int32.Parse(value) : 0;
		}

		private static Modifiers ModifierAttr(Dictionary<string, string> attributes, string name)
		{
			string value = Attr(attributes, name);
			return value != null ? (Modifiers)Enum.Parse(typeof(Modifiers), value, true) : Modifiers.NONE;
		}

		private static MenuEntry CreateEntry(Dictionary<string, string> attributes, MgMenu menu)
		{
			MenuEntry entry;
			GuiMenuEntry.MenuType type = (GuiMenuEntry.MenuType)Enum.Parse(typeof(GuiMenuEntry.MenuType), Attr(attributes, "type"), true);
			switch (type)
			{
				case GuiMenuEntry.MenuType.PROGRAM:
					entry = new MenuEntryProgram { Idx = IntAttr(attributes, "program"), Comp = IntAttr(attributes, "comp"), SourceContext = MenuEntryProgram.SrcContext.Current };
					break;
				case GuiMenuEntry.MenuType.OSCOMMAND:
					entry = new MenuEntryOSCommand { OsCommand = Attr(attributes, "command"), Wait = Attr(attributes, "wait") == "Y" };
					break;
				case GuiMenuEntry.MenuType.EVENTKEYBOARD:
					entry = new MenuEntryEvent(type) { KbdEvent = new KeyboardItem(IntAttr(attributes, "event_key"), ModifierAttr(attributes, "event_modifier")) };
					break;
				case GuiMenuEntry.MenuType.USEREVENT:
					entry = new MenuEntryEvent(type) { UserEvtIdx = IntAttr(attributes, "event") };
					break;
				case GuiMenuEntry.MenuType.INTERNALEVENT:
					entry = new MenuEntryEvent(type) { InternalEvent = IntAttr(attributes, "event") };
					break;
				default:
					throw new ArgumentException("menu entry type " + type + " is not kept");
			}
			entry.ParentMenu = menu;
			entry.Name = Attr(attributes, "name");
			entry.TextMLS = Attr(attributes, "text");
			if (Attr(attributes, "key") != null)
				entry.AccessKey = new KeyboardItem(IntAttr(attributes, "key"), ModifierAttr(attributes, "modifier"));
			return entry;
		}

		public void removeApplicationMenu(string menusFileURL)
		{
			if (menusFileURL != null)
				_applicationMenus.Remove(menusFileURL);
		}

		public void removeApplicationMenus()
		{
			_applicationMenus.Clear();
		}

		private IEnumerable<MenuEntry> Entries(TaskBase task)
		{
			MgMenu menu = getApplicationMenu(task);
			return menu != null ? menu.Entries : new List<MenuEntry>();
		}

		private MenuEntry Find(TaskBase task, string entryName)
		{
			foreach (MenuEntry entry in Entries(task))
				if (string.Equals(entry.Name, entryName, StringComparison.OrdinalIgnoreCase))
					return entry;
			return null;
		}

		public string GetMenuPath(TaskBase mainProg, int menuUid)
		{
			foreach (MenuEntry entry in Entries(mainProg))
				if (entry.menuUid() == menuUid)
					return entry.Name;
			return string.Empty;
		}

		public bool MenuCheckByName(TaskBase task, string entryName, bool check)
		{
			MenuEntry entry = Find(task, entryName);
			if (entry != null)
				entry.Checked = check;
			return entry != null;
		}

		public bool MenuShowByName(TaskBase task, string entryName, bool show)
		{
			MenuEntry entry = Find(task, entryName);
			if (entry != null)
				entry.Visible = show;
			return entry != null;
		}

		public bool MenuEnableByName(TaskBase task, string entryName, bool enable)
		{
			MenuEntry entry = Find(task, entryName);
			if (entry != null)
				entry.Enabled = enable;
			return entry != null;
		}

		public bool SetMenuName(TaskBase task, string entryName, string entryText)
		{
			MenuEntry entry = Find(task, entryName);
			if (entry != null)
				entry.TextMLS = entryText;
			return entry != null;
		}

		/// <summary>
		/// The position (from 1) of the entry in the main program's menu, 0 when absent.
		/// </summary>
		public int GetMenuIdx(TaskBase mainProg, string entryName, bool isPublic)
		{
			int idx = 0;
			foreach (MenuEntry entry in Entries(mainProg))
			{
				idx++;
				if (string.Equals(entry.Name, entryName, StringComparison.OrdinalIgnoreCase))
					return idx;
			}
			return 0;
		}

		/// <summary>
		/// Where entries go at the path of the menu: after the entry it names, at the end when it is
		/// empty; -1 when it names none.
		/// </summary>
		private static int PathPosition(MgMenu menu, string menuPath)
		{
			if (string.IsNullOrEmpty(menuPath))
				return menu.Entries.Count;
			int idx = menu.Entries.FindIndex(entry => string.Equals(entry.Name, menuPath, StringComparison.OrdinalIgnoreCase));
			return idx < 0 ? -1 : idx + 1;
		}

		/// <summary>
		/// Adds the entries of the menu numbered menuIndex to the task's menu at the path.
		/// </summary>
		public bool MenuAdd(TaskBase mainProg, TaskBase task, int menuIndex, string menuPath)
		{
			MgMenu menu = getApplicationMenu(task), added = GetMenu(mainProg, menuIndex);
			int position = menu != null ? PathPosition(menu, menuPath) : -1;
			if (added == null || position < 0)
				return false;
			menu.Entries.InsertRange(position, added.Entries);
			return true;
		}

		/// <summary>
		/// Removes the entries of the menu numbered menuIndex from the path of the task's menu, where
		/// MenuAdd put them; false when they are not there.
		/// </summary>
		public bool MenuRemove(TaskBase mainProg, TaskBase task, int menuIndex, string menuPath)
		{
			MgMenu menu = getApplicationMenu(task), removed = GetMenu(mainProg, menuIndex);
			if (menu == null || removed == null)
				return false;
			int count = removed.Entries.Count, position = string.IsNullOrEmpty(menuPath) ? menu.Entries.Count - count : PathPosition(menu, menuPath);
			if (position < 0 || !menu.Entries.Skip(position).Take(count).SequenceEqual(removed.Entries))
				return false;
			menu.Entries.RemoveRange(position, count);
			return true;
		}

		/// <summary>
		/// Builds the task's menu again from the menus content.
		/// </summary>
		public bool MenuReset(TaskBase mainProg, TaskBase task)
		{
			destroyAndRebuild(mainProg.getMenusFileURL(), mainProg);
			return getApplicationMenu(task) != null;
		}

		/// <summary>
		/// Draws the menu bar of the context's frame form again, with the entries' texts as they are
		/// now.
		/// </summary>
		public void RefreshMenusText(long contextID)
		{
			RuntimeContextBase context = Events.GetRuntimeContext(contextID);
			if (context != null && context.FrameForm != null)
			{
				Commands.addAsync(CommandType.ASSIGN_APP_MENU, context.FrameForm);
				Commands.beginInvoke();
			}
		}

		/// <summary>
		/// Enables each internal-event entry of the task's menu as its action is enabled in the task.
		/// </summary>
		public void refreshMenuActionForTask(TaskBase task)
		{
			if (task == null || task.ActionManager == null)
				return;
			foreach (MenuEntry entry in Entries(task))
				if (entry is MenuEntryEvent && entry.menuType() == GuiMenuEntry.MenuType.INTERNALEVENT)
					entry.ActionEnabled = task.ActionManager.isEnabled(((MenuEntryEvent)entry).InternalEvent);
		}

		/// <summary>
		/// Enables the entries of the form's menu as their actions are in the task its context last
		/// focused (else the form's own).
		/// </summary>
		public void RefreshPulldownMenuActions(MgFormBase form)
		{
			RuntimeContextBase context = Events.GetRuntimeContext(form.getTask().ContextID);
			refreshMenuActionForTask(context != null && context.GetLastFocusedTask() != null ? context.GetLastFocusedTask() : form.getTask());
		}
	}

	/// <summary>
	/// The open forms in the order they were last activated, for the Window menu and for moving
	/// between windows with the keyboard.
	/// </summary>
	public class WindowList
	{
		private readonly List<MgFormBase> _forms = new List<MgFormBase>();
		private int _current;

		public int LastProcessedAction { get; set; }
		public bool SourceIsKbd { get; set; }

		/// <summary>
		/// Makes the form the most recent one.
		/// </summary>
		public void SetRecent(MgFormBase form)
		{
			lock (_forms)
			{
				_forms.Remove(form);
				_forms.Insert(0, form);
				_current = 0;
			}
		}

		public void Remove(MgFormBase form)
		{
			lock (_forms)
				_forms.Remove(form);
		}

		public MgFormBase GetNext()
		{
			lock (_forms)
			{
				if (_forms.Count == 0)
					return null;
				_current = (_current + 1) % _forms.Count;
				return _forms[_current];
			}
		}

		public MgFormBase GetPrevious()
		{
			lock (_forms)
			{
				if (_forms.Count == 0)
					return null;
				_current = (_current - 1 + _forms.Count) % _forms.Count;
				return _forms[_current];
			}
		}

		public int GetCount()
		{
			lock (_forms)
				return _forms.Count;
		}

		/// <summary>
		/// Asks the core to close each listed window's task.
		/// </summary>
		public void CloseAllWindow()
		{
			List<MgFormBase> forms;
			lock (_forms)
				forms = new List<MgFormBase>(_forms);
			foreach (MgFormBase form in forms)
				if (Manager.EventsManager != null && form.getTask() != null)
					Manager.EventsManager.addGuiTriggeredEvent(form.getTask(), (int)EventType.EVENT_CLOSE);
		}

		public void RemoveAll()
		{
			lock (_forms)
				_forms.Clear();
		}

		/// <summary>
		/// One window menu entry a listed form, added (after a separator) to the WinForms menu
		/// given, where a click on one selects its window.
		/// </summary>
		public List<MenuEntryWindowMenu> CreateWindowMenuEntries(GuiMgForm form, object menuObject, MenuStyle menuStyle)
		{
			List<MenuEntryWindowMenu> entries = new List<MenuEntryWindowMenu>();
			lock (_forms)
				foreach (MgFormBase listed in _forms)
					entries.Add(new MenuEntryWindowMenu { MgForm = listed, TextMLS = listed.Title ?? listed.Name });
			System.Windows.Forms.Menu menu = menuObject as System.Windows.Forms.Menu;
			if (menu != null && entries.Count > 0)
			{
				menu.MenuItems.Add("-");
				foreach (MenuEntryWindowMenu entry in entries)
					menu.MenuItems.Add(entry.TextMLS, (s, e) => Events.OnMenuSelection(entry, (MgFormBase)form));
			}
			return entries;
		}
	}
}
