// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the objects the GUI layer knows forms, controls and menus by.
using System;
using com.torrimex.util;

namespace com.torrimex.unipaas.gui
{
	/// <summary>
	/// A form as the GUI layer sees it; MapObject is its window.
	/// </summary>
	public class GuiMgForm
	{
		public object MapObject { get; set; }

		public object getMapObject()
		{
			return MapObject;
		}
	}

	/// <summary>
	/// A control as the GUI layer sees it; MapObject is its window.
	/// </summary>
	public class GuiMgControl
	{
		public object MapObject { get; set; }
		public MgControlType Type { get; set; }
		public string Name { get; set; }
		public GuiMgControl ConnectedControl { get; set; }
		public bool IsTableChild { get; set; }

		/// <summary>
		/// The form the control is on.
		/// </summary>
		public virtual GuiMgForm GuiMgForm
		{
			get { return null; }
		}

		public bool isButton()
		{
			return Type == MgControlType.CTRL_TYPE_BUTTON;
		}

		public bool IsStatusBar()
		{
			return Type == MgControlType.CTRL_TYPE_STATUSBAR_SCREEN_LOCATER;
		}

		public bool isColumnControl()
		{
			return Type == MgControlType.CTRL_TYPE_COLUMN;
		}

		public bool isComboBox()
		{
			return Type == MgControlType.CTRL_TYPE_COMBO_LIST;
		}

		public bool isListBox()
		{
			return Type == MgControlType.CTRL_TYPE_LIST;
		}
	}

	/// <summary>
	/// Input method details of a keyboard message.
	/// </summary>
	public class ImeParam
	{
		public IntPtr HWnd { get; private set; }
		public int Msg { get; private set; }
		public IntPtr WParam { get; private set; }
		public IntPtr LParam { get; private set; }
		public char CompChar { get; private set; }
		public bool isComposition { get; private set; }
		public bool isCandidateWin { get; private set; }

		public ImeParam(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, char compChar, bool composition, bool candidateWin)
		{
			HWnd = hWnd;
			Msg = msg;
			WParam = wParam;
			LParam = lParam;
			CompChar = compChar;
			isComposition = composition;
			isCandidateWin = candidateWin;
		}
	}

	public class GuiMgMenu
	{
	}

	/// <summary>
	/// An entry of a menu as the GUI layer sees it.
	/// </summary>
	public abstract class GuiMenuEntry
	{
		public enum MenuType
		{
			PROGRAM, OSCOMMAND, EVENTKEYBOARD, USEREVENT, INTERNALEVENT, WINDOW_MENU_ENTRY, SEPARATOR, MENU,
			AS400 = EVENTKEYBOARD, USR = USEREVENT, INTERNAL_EVT = INTERNALEVENT
		}

		public string TextMLS { get; set; }
		public int Help { get; set; }

		public abstract MenuType menuType();
	}
}

namespace com.torrimex.unipaas.gui.low
{
	/// <summary>
	/// Process-wide GUI settings.
	/// </summary>
	public class GUIMain
	{
		private static readonly GUIMain _instance = new GUIMain();

		public object Filter { get; set; }
		internal char ExtendedKeyboardBuffering { get; private set; }
		internal bool SpecialAcceleratorTiming { get; private set; }
		internal bool SpecialEditOwnerDrawBorder { get; private set; }

		public static GUIMain getInstance()
		{
			return _instance;
		}

		public void AllowExtendedKeyboardBuffering(char mode)
		{
			ExtendedKeyboardBuffering = mode;
		}

		public void SetSpecialAcceleratorTiming()
		{
			SpecialAcceleratorTiming = true;
		}

		public void SetSpecialEditOwnerDrawBorder()
		{
			SpecialEditOwnerDrawBorder = true;
		}
	}
}

namespace com.torrimex.unipaas.gui.low.filtering
{
	/// <summary>
	/// Message filter of the online runtime: messages pass unchanged.
	/// </summary>
	public class OnlineFilter
	{
	}
}
