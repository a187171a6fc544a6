// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the codes that travel between the GUI layer and the core.
namespace com.torrimex.unipaas
{
	/// <summary>
	/// Event codes the GUI layer raises; they reach the core as action codes through AddAction.
	/// </summary>
	public enum EventType
	{
		EVENT_NONE = 0,
		EVENT_NEXT_FIELD = 3,
		EVENT_PREV_FIELD = 4,
		EVENT_CLOSE = 16,
		EVENT_CUT = 21,
		EVENT_COPY = 22,
		EVENT_PASTE = 23,
		EVENT_CLEAR = 24,
		EVENT_UNDO = 25,
		EVENT_LINE_UP = 30,
		EVENT_LINE_DOWN = 31,
		EVENT_PAGE_UP = 32,
		EVENT_PAGE_DOWN = 33,
		EVENT_TABLE_TOP = 34,
		EVENT_TABLE_BOTTOM = 35,
		EVENT_WHEN_SELECTED = 40,
		EVENT_WHEN_CONTROL_EXIT = 41,
		EVENT_KILL_CONTROL_FOCUS = 42,
		EVENT_WIDE = 43,
		EVENT_COLLAPSE_NODE = 50,
		EVENT_EXPAD_NODE = 51,
		EVENT_TREE_CHILD_PARENT_CHANGE = 52,
		EVENT_TREE_EDIT_NODE_KEY_DOWN = 53,
		EVENT_ACTION_WINDOW_LIST = 60,
		EVENT_MM_LINE_UP = 70,
		EVENT_MM_LINE_DOWN = 71,
		EVENT_MM_PAGE_UP = 72,
		EVENT_MM_PAGE_DOWN = 73,
		EV_CONTEXT_MENU = 80,
		EV_RESIZE = 81,
		EV_RUN_CONTROL_VIA_SCRIPT = 82,
		EVENT_DROP = 410
	}

	/// <summary>
	/// Internal action codes of the core that the GUI layer sends.
	/// </summary>
	public enum InternalInterface
	{
		MG_ACT_HYPERLINK = 500,
		MG_ACT_BROWSER_LOAD = 501,
		MG_ACT_BROWSER_EXTERNAL = 502,
		MG_ACT_VMEM_BROWSER_TXT_CHANGE = 503,
		MG_ACT_DNCONTROL_VALUECHANGED = 504
	}

	/// <summary>
	/// Property ids of forms and controls.
	/// </summary>
	public enum PropInterface
	{
		PROP_TYPE_FORM_NAME = 1,
		PROP_TYPE_LEFT = 21,
		PROP_TYPE_TOP = 22,
		PROP_TYPE_WIDTH = 23,
		PROP_TYPE_HEIGHT = 24,
		PROP_TYPE_TEXT = 45,
		PROP_TYPE_MODIFIABLE = 53,
		PROP_TYPE_VISIBLE = 61,
		PROP_TYPE_ENABLED = 62,
		PROP_TYPE_EDITABLE = 63,
		PROP_TYPE_MULTI_LINE = 64,
		PROP_TYPE_THREE_STATES = 65,
		PROP_TYPE_FORM_ON_ZOOM = 66,
		PROP_TYPE_BROWSER_BEFORE_UPDATE = 67,
		PROP_TYPE_DV_CONTROL_UPDATE_CURRENT_ROW_VIA_ISN = 68,
		PROP_TYPE_DV_CONTROL_UPDATE_COLUMN_VALUE_DN_OBJECT_KEY = 69,
		PROP_TYPE_DEFAULT_BUTTON = 70,
		PROP_TYPE_CONTEXT_MENU = 71,
		PROP_TYPE_DATAVIEW_CONTROL = 72,
		PROP_TYPE_TAB_ORDER = 314,
		PROP_TYPE_ACTIVATE_UPON_ENTRY = 315
	}

	public enum RaisedBy
	{
		Unknown = 0,
		ControlNone = 0,
		ControlFunction,
		ControlGui,
		ControlWindows,
		ControlKeyboard,
		ExternalProc,
		ControlInternal,
		RAISEDBY_PROGRAM = ControlFunction,
		RAISED_BY_PROG = ControlFunction,
		PROGRAM_GOTO = ControlFunction,
		RAISEDBY_GUI = ControlGui,
		RAISEDBY_WINDOW = ControlWindows,
		RAISEDBY_KEYBOARD = ControlKeyboard,
		RAISEDBY_FIELD = ControlInternal,
		RAISED_BY_MOUSE_WHEEL = ControlGui,
		RAISED_BY_VIA_CTX_MENU = ControlGui
	}

	public enum Modifiers
	{
		NONE = 0,
		CTRL,
		SHIFT,
		ALT,
		VK_X,
		VK_Y,
		VK_Z,
		ALT_CTRL,
		SHIFT_CTRL,
		SHIFT_ALT,
		MKEY_NONE = NONE,
		MKEY_CTRL = CTRL,
		MKEY_SHIFT = SHIFT,
		MKEY_ALT = ALT,
		MKEY_ALT_CTRL = ALT_CTRL,
		MKEY_SHIFT_CTRL = SHIFT_CTRL,
		MKEY_SHIFT_ALT = SHIFT_ALT
	}

	/// <summary>
	/// Function codes of the GUI-side expression evaluation the core asks for.
	/// </summary>
	public static class OpCode
	{
		public const int OP_CTRL_X = 600;
		public const int OP_CTRL_Y = 601;
		public const int OP_CTRL_WIDTH = 602;
		public const int OP_CTRL_HEIGHT = 603;
		public const int OP_CTRL_CLIENT_WIDTH = 604;
		public const int OP_CTRL_CLIENT_HEIGHT = 605;
		public const int OP_CTRL_NAME = 606;
		public const int OP_LAST_PARKED = 607;
		public const int OP_CARET_POS_GET = 608;
		public const int OP_EDITGET = 609;
		public const int OP_EDITSET = 610;
		public const int OP_TEXT_MARKED = 611;
		public const int OP_TEXT_MARKED_GET = 612;
		public const int OP_TEXT_MARKED_SET = 613;
		public const int OP_UNIT_PIX_CONVERT = 614;
		public const int OP_PIX_UNIT_CONVERT = 615;
		public const int OP_COLOR_SET = 616;
		public const int OP_FONT_SET = 617;
		public const int OP_SET_CRSR = 618;
		public const int OP_FORMHANDLE = 619;
		public const int OP_GET_CTRLHANDLE = 620;
		public const int OP_GOTO_CTRL = 621;
		public const int OP_SET_WINDOW_FOCUS = 622;
		public const int OP_STATUS_BAR_SET = 623;
		public const int OP_WIN_BOX = 624;
		public const int OP_WIN_HELP = 625;
		public const int OP_IMAGE = 626;
		public const int OP_CTRLS_RETAIN_CLEAR = 627;
		public const int OP_FORM_STATE_CLEAR = 628;
		public const int OP_BROWSER_EXECUTE = 629;
		public const int OP_BROWSER_GET_CONTENT = 630;
		public const int OP_BROWSER_SET_CONTENT = 631;
		public const int OP_DRAG_SET_CURSOR = 632;
		public const int OP_DRAG_SET_DATA = 633;
		public const int OP_DROP_FORMAT = 634;
		public const int OP_DROP_GET_DATA = 635;
		public const int OP_DROP_MOUSE_X = 636;
		public const int OP_DROP_MOUSE_Y = 637;
		public const int OP_FILEOPEN_DLG = 638;
		public const int OP_FILESAVE_DLG = 639;
		public const int OP_FOLDERDIR_DLG = 640;
		public const int OP_ZIME_READ = 641;
		public const int OP_DATAVIEW_TO_DNDATATABLE = 642;
		public const int OP_DNCTOR = 643;
		public const int OP_DNMEMBER = 644;
		public const int OP_DNMETHOD = 645;
		public const int OP_DNPROPERTY_GET = 646;
		public const int OP_DN_ARR_CTOR = 647;
		public const int OP_DN_ARR_MEM = 648;
		public const int OP_DN_CAST = 649;
		public const int OP_DN_ENUM = 650;
		public const int OP_DN_EXCEPTION = 651;
		public const int OP_DN_EXCEPTION_OCCURED = 652;
		public const int OP_DN_INDEXER = 653;
		public const int OP_DN_SET = 654;
		public const int OP_DN_STATIC_MEMBER = 655;
		public const int OP_DN_STATIC_METHOD = 656;
		public const int OP_DN_STATIC_PROPERTY = 657;
		public const int OP_DN_TYPE = 658;
	}
}

namespace com.torrimex.unipaas.gui
{
	/// <summary>
	/// GUI commands queued through Commands.addAsync and run on the GUI thread.
	/// </summary>
	public enum CommandType
	{
		OPEN, SHOW, SHOW_WINDOW, SHOW_MODAL, ACCESS_CLOSE, REMOVE_CONTROL, REMOVE_FORM_COMPLETELY, CONSTRUCT_MG_CONTROL,
		SET_TEXT, SET_FORM_TITLE, MOVE_FORM, PROP_SET_VISIBLE, PROP_SET_ENABLE, PROP_SET_READ_ONLY, SET_FULL_FOCUS, PARK_CTRL, XPARK,
		START_TIMER, STOP_TIMER, SET_BORDER_STYLE, WIN_SET_ASPECT_WITH_ALIGNMENT, SET_EXECUTING_STATE,
		SET_SYSTEM_MENU_STATE, SET_RES_ICON, SET_CTRl_ALIGNMENT, SET_STYLE_AND_SIZE, SET_STATUS_BAR_TEXT, TOFRONT, BRING_TO_TOP,
		DEACTIVATE_FORM, RUN_ON_MAIN_THREAD, ENABLE_XP_STYLES, POST_DATA_TEST, SET_OPTIMAL_DISPLAY_TABLE_EDITORS,
		ALLOW_TEXT_SIZE_FACTORING, SET_FLAT_EDIT_ON_CLASSIC_THEME, RENDER_EDIT_AND_TEXT_AS_CONTROLS,
		USE_BGCOLOR_FOR_DISABLED_EDIT, SET_SWIPE_FLICKERING_REMOVAL, SET_LANGUAGE, SET_TOOLTIP_TIMEOUT,
		REFRESH_LANGUAGE_BAR_STATE, ADD_MENU_AND_TOOLBAR, REMOVE_MENU_AND_TOOLBAR, ASSIGN_APP_MENU, SET_MENU, SET_TOOLBAR,
		ADD_CARET, ADD_TABLE_ROWS, REMOVE_TABLE_ROWS, REMOVE_ALL_TABLE_ROWS, REMOVE_ALL_TABLE_VISIBLE_ROWS, TABLE_REFRESH,
		SEL_CHANGE, SET_VISIBLE_ROW, SET_VSCROLL_PAGE_SIZE, SET_VSCROLL_THUMB_POS, SET_TABLE_VSCROLL_BY_ROW_NUM,
		SET_TABLE_COLUMN_SORT_MARK, TOGGLE_ALTERNATE_COLOR_TABLE, VIRTUAL_TABLE_ITEM_COUNT, SUSPEND_TABLE_PAINT,
		RESUME_TABLE_PAINT, SHOW_TMP_EDITOR, APPLY_TABPAGE_PROPERTY_EVAL_LOGIC, SET_SELECTION, SET_UNSELECT,
		CREATE_TREE_NODE, DELETE_TREE_NODE, MOVE_TREE_NODE, SET_EXPANDED
	}

	public enum MenuStyle { STANDARD, StyleMenu, MENU_STYLE_PULLDOWN, MENU_STYLE_CONTEXT }
}
