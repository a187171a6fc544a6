// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the GUI manager the runtime drives.
using System;
using System.Threading;
using System.Windows.Forms;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.management.env;
using com.torrimex.unipaas.management.events;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;

namespace com.torrimex.unipaas
{
	/// <summary>
	/// Entry point of the GUI layer: its thread, its settings and the operations the runtime asks
	/// of the forms and controls.
	/// </summary>
	public static class Manager
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(Manager));

		private static long _currentContextID;

		public static IEnvironment Environment { get; set; }
		public static IEventsManager EventsManager { get; set; }
		public static IMGDataTable MGDataTable { get; set; }
		public static UtilDateJpn UtilImeJpn { get; set; }
		public static MenuManager MenuManager { get; private set; } = new MenuManager();
		public static TextMaskEditor TextMaskEditor { get; private set; } = new TextMaskEditor();
		private static readonly FontsTable _fontsTable = new FontsTable();
		private static readonly ColorsTable _colorsTable = new ColorsTable();
		private static DataObject _dragData;
		private static string _dragCursorFile;
		private static IDataObject _dropData;
		private static System.Drawing.Point _dropPoint;

		/// <summary>
		/// Creates the hidden main window of the GUI thread; commands queued from the worker thread
		/// are run through it.
		/// </summary>
		public static void Init(bool useWindowsXPThemes, object startupImage)
		{
			if (useWindowsXPThemes)
				Application.EnableVisualStyles();
			GuiThread.Init();
		}

		/// <summary>
		/// Runs the GUI message loop until Exit is called.
		/// </summary>
		public static void MessageLoop()
		{
			Application.Run(new ApplicationContext());
		}

		/// <summary>
		/// Ends the message loop; a modal form's loop that ends instead asks again once its form
		/// is closed (see ShowModal).
		/// </summary>
		public static void Exit()
		{
			Exiting = true;
			GuiThread.Invoke(() => Application.ExitThread(), false);
		}

		internal static bool Exiting { get; private set; }

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool SetProcessDPIAware();

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool ShowCaret(IntPtr hWnd);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool HideCaret(IntPtr hWnd);

		[System.Runtime.InteropServices.DllImport("hhctrl.ocx", CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "HtmlHelpW")]
		private static extern IntPtr HtmlHelp(IntPtr hwndCaller, string file, int command, IntPtr data);

		private const int HH_CLOSE_ALL = 0x12;

		/// <summary>
		/// The windows of the process are drawn at the screen's resolution instead of being scaled.
		/// </summary>
		public static void SetProcessDPIAwareness()
		{
			try
			{
				SetProcessDPIAware();
			}
			catch (Exception ex)
			{
				// no user32 (e.g. under Mono): the windows keep the resolution they have
				Log.Warn("the process could not be made DPI aware", ex);
			}
		}

		/// <summary>
		/// Shows or hides the caret of the window (WinForms has no call of its own for it).
		/// </summary>
		internal static void SetCaretVisible(IntPtr window, bool show)
		{
			try
			{
				if (show)
					ShowCaret(window);
				else
					HideCaret(window);
			}
			catch (Exception ex)
			{
				// no user32 (e.g. under Mono): the caret stays as it is
				Log.Warn("the caret could not be shown or hidden", ex);
			}
		}

		public static void SetCurrentContextID(long contextID)
		{
			_currentContextID = contextID;
		}

		/// <summary>
		/// The context set on this thread, else the one of the form being handled.
		/// </summary>
		public static long GetCurrentContextID()
		{
			return _currentContextID;
		}

		public static RuntimeContextBase GetCurrentRuntimeContext()
		{
			return Events.GetRuntimeContext(GetCurrentContextID());
		}

		public static FontsTable GetFontsTable()
		{
			return _fontsTable;
		}

		public static ColorsTable GetColorsTable()
		{
			return _colorsTable;
		}

		/// <summary>
		/// Opens the form and creates its controls, then shows it.
		/// </summary>
		public static void OpenForm(MgFormBase form)
		{
			form.Open();
			if (form.IsValidWindowTypeForWidowList)
				MenuManager.WindowList.SetRecent(form);
			Commands.beginInvoke();
		}

		public static void DoFirstRefreshTable(MgFormBase form)
		{
			if (form.HasTable())
				Commands.addAsync(CommandType.TABLE_REFRESH, form.getTableCtrl());
			Commands.beginInvoke();
		}

		/// <summary>
		/// Closes the form on the GUI thread.
		/// </summary>
		public static void Abort(MgFormBase form, object reserved)
		{
			if (form == null)
				return;
			form.Opened = false;
			MenuManager.WindowList.Remove(form);
			Commands.addAsync(CommandType.ACCESS_CLOSE, form);
			Commands.beginInvoke();
		}

		/// <summary>
		/// Parks on the control (or on the task's form when there is none).
		/// </summary>
		public static void SetFocus(ITask task, MgControlBase ctrl, int line, bool activateForm)
		{
			if (ctrl != null)
			{
				Commands.addAsync(CommandType.PARK_CTRL, ctrl, line, activateForm);
			}
			else if (task != null && ((TaskBase)task).getForm() != null)
			{
				Commands.addAsync(CommandType.SET_FULL_FOCUS, ((TaskBase)task).getForm().getTopMostForm(), activateForm);
			}
		}

		public static void SetSelect(MgControlBase ctrl)
		{
			Commands.addAsync(CommandType.SET_SELECTION, ctrl, 0, -1);
		}

		public static void SetSelection(MgControlBase ctrl, int start, int end, int caretPos)
		{
			Commands.addAsync(CommandType.SET_SELECTION, ctrl, start, end);
		}

		public static void SetUnselect(MgControlBase ctrl)
		{
			Commands.addAsync(CommandType.SET_UNSELECT, ctrl);
		}

		/// <summary>
		/// The text the control shows now, read on the GUI thread.
		/// </summary>
		public static string GetCtrlVal(MgControlBase ctrl)
		{
			return Commands.GetText(ctrl);
		}

		public static void ClearStatusBar(ITask task)
		{
			MgFormBase form = ((TaskBase)task).getForm();
			if (form != null)
				form.UpdateStatusBar(0, "", false);
		}

		/// <summary>
		/// The text on the system clipboard, null when it holds none.
		/// </summary>
		public static string ClipboardRead()
		{
			return GuiThread.Invoke(() => Clipboard.ContainsText() ? Clipboard.GetText() : null);
		}

		public static void ClipboardWrite(MgControlBase ctrl, string data)
		{
			GuiThread.Invoke(() =>
			{
				if (string.IsNullOrEmpty(data))
					Clipboard.Clear();
				else
					Clipboard.SetText(data);
			}, true);
		}

		/// <summary>
		/// The frame of the current context keeps the form (no longer, when not store) as the one
		/// to activate when it closes.
		/// </summary>
		public static void StoreLastOrphanFormInFrame(MgFormBase form, bool store)
		{
			MgFormBase frame = GetCurrentRuntimeContext()?.FrameForm;
			if (frame != null && frame != form)
				frame.FormToBoActivatedOnClosingCurrentForm = store ? form : null;
		}

		/// <summary>
		/// The help command that shows a topic by its context number.
		/// </summary>
		public const int HelpContext = 1;

		/// <summary>
		/// Opens the help file: the topic of a context number (HelpContext), else a keyword's entry
		/// when one is given.
		/// </summary>
		public static void ShowWindowHelp(string filePath, HelpCommand helpCmd, string helpKey)
		{
			Log.InfoFormat("help requested: {0} {1} {2}", filePath, helpCmd, helpKey);
			GuiThread.Invoke(() =>
			{
				if (string.IsNullOrEmpty(helpKey))
					Help.ShowHelp(null, filePath);
				else
					Help.ShowHelp(null, filePath, (int)helpCmd == HelpContext ? HelpNavigator.TopicId : HelpNavigator.KeywordIndex, helpKey);
			}, false);
		}

		/// <summary>
		/// Closes the help windows the help file was opened in.
		/// </summary>
		public static void CloseHelp()
		{
			try
			{
				HtmlHelp(IntPtr.Zero, null, HH_CLOSE_ALL, IntPtr.Zero);
			}
			catch (Exception ex)
			{
				// no HTML Help (e.g. under Mono, whose help viewer is a program of its own): it stays
				Log.Warn("the help could not be closed", ex);
			}
		}

		#region drag and drop
		/// <summary>
		/// The data of the drag that starts on the control: its shown text, to which DragSetData()
		/// of expressions adds other formats.
		/// </summary>
		public static void DragSetData(MgControlBase ctrl, int line)
		{
			_dragData = new DataObject();
			_dragCursorFile = null;
			// a choice control's value is its index: its text is the display value there
			string text = GetCtrlVal(ctrl);
			com.torrimex.unipaas.management.data.DcValues values = ctrl.isChoiceControl() ? ctrl.ChoiceValues : null;
			int index;
			if (values != null && int.TryParse(text, out index))
				text = index >= 0 && index < values.DisplayValues.Length ? values.DisplayValues[index] : null;
			if (!string.IsNullOrEmpty(text))
				_dragData.SetText(text);
		}

		/// <summary>
		/// Starts dragging the data set for the control, showing the cursor DragSetCursor() set.
		/// </summary>
		public static void BeginDrag(MgControlBase ctrl, MgFormBase form, int line)
		{
			DataObject data = _dragData ?? new DataObject();
			string cursorFile = _dragCursorFile;
			GuiThread.Invoke(() =>
			{
				Control control = ctrl.MapObject as Control;
				if (control == null)
					return;
				using (Cursor cursor = cursorFile != null ? new Cursor(cursorFile) : null)
				{
					GiveFeedbackEventHandler feedback = (s, e) =>
					{
						e.UseDefaultCursors = cursor == null;
						if (cursor != null)
							Cursor.Current = cursor;
					};
					control.GiveFeedback += feedback;
					control.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
					control.GiveFeedback -= feedback;
				}
			}, false);
		}

		internal static void SetDragCursor(string fileName)
		{
			_dragCursorFile = fileName;
		}

		internal static DataObject DragData
		{
			get { return _dragData ?? (_dragData = new DataObject()); }
		}

		/// <summary>
		/// The data and the point (in the control's pixels) of the last drop on a control.
		/// </summary>
		internal static void SetDropData(IDataObject data, System.Drawing.Point point)
		{
			_dropData = data;
			_dropPoint = point;
		}

		internal static IDataObject DropData { get { return _dropData; } }
		internal static System.Drawing.Point DropPoint { get { return _dropPoint; } }
		#endregion
	}
}
