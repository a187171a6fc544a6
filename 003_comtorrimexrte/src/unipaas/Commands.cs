// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the GUI command queue and the thread that runs it.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;

namespace com.torrimex.unipaas
{
	/// <summary>
	/// The GUI thread: a hidden window created by Manager.Init; without it (no GUI started) work
	/// runs on the calling thread.
	/// </summary>
	internal static class GuiThread
	{
		private static Form _mainWindow;

		internal static void Init()
		{
			_mainWindow = new Form { ShowInTaskbar = false, Text = "RTE" };
			IntPtr handle = _mainWindow.Handle; // creates the window, so Invoke can reach this thread
		}

		internal static bool IsGuiThread
		{
			get { return _mainWindow == null || !_mainWindow.InvokeRequired; }
		}

		internal static void Invoke(Action action, bool wait)
		{
			if (IsGuiThread)
				action();
			else if (wait)
				_mainWindow.Invoke(action);
			else
				_mainWindow.BeginInvoke(action);
		}

		/// <summary>
		/// Runs the action on the GUI thread after what it is running now.
		/// </summary>
		internal static void Post(Action action)
		{
			_mainWindow.BeginInvoke(action);
		}

		internal static T Invoke<T>(Func<T> func)
		{
			if (IsGuiThread)
				return func();
			return (T)_mainWindow.Invoke(func);
		}
	}

	/// <summary>
	/// Queues GUI commands from any thread; beginInvoke hands the queued ones to the GUI thread in
	/// the order they were added.
	/// </summary>
	public static class Commands
	{
		private static readonly List<GuiCommand> _queue = new List<GuiCommand>();
		private static readonly object _queueLock = new object();

		internal class GuiCommand
		{
			internal CommandType Type;
			internal object[] Args;
		}

		public static void addAsync(CommandType commandType, params object[] args)
		{
			lock (_queueLock)
				_queue.Add(new GuiCommand { Type = commandType, Args = args ?? new object[] { null } });
		}

		public static void beginInvoke()
		{
			lock (_queueLock)
				if (_queue.Count == 0)
					return;
			// the commands are taken when the GUI thread runs, so that they run in the order they
			// were added even where Mono runs the calls in another order
			GuiThread.Invoke(() => GuiCommandExecutor.Execute(TakeQueued()), false);
		}

		/// <summary>
		/// Runs the queued commands and waits for them.
		/// </summary>
		internal static void invoke()
		{
			GuiThread.Invoke(() => GuiCommandExecutor.Execute(TakeQueued()), true);
		}

		private static List<GuiCommand> TakeQueued()
		{
			lock (_queueLock)
			{
				List<GuiCommand> commands = new List<GuiCommand>(_queue);
				_queue.Clear();
				return commands;
			}
		}

		internal static string GetText(GuiMgControl ctrl)
		{
			invoke();
			return GuiThread.Invoke(() =>
			{
				// a choice control's value is its selected item's index, a tree's its selected node's
				// text, a table cell's the text of its column on the control's line (its editor's
				// while the editor is on that line)
				Control c = ctrl.MapObject as Control;
				TableView.Cell cell = ctrl.MapObject as TableView.Cell;
				int line = ((MgControlBase)ctrl).getDisplayLine(false);
				if (cell != null)
					return cell.Line == line ? cell.Editor.Text : cell.Table.GetText(line, cell.Column);
				return c is ListControl || c is TabControl || ((MgControlBase)ctrl).isRadio() ? GuiCommandExecutor.ChoiceIndex(c).ToString() : c is TreeView ? ((TreeView)c).SelectedNode?.Text : c?.Text;
			});
		}

		public static int messageBox(GuiMgForm parent, string title, string message, int style)
		{
			invoke();
			// no form is locked while the box is shown
			bool allowFormsLock = Events.AllowFormsLockGet();
			Events.AllowFormsLockSet(false);
			try
			{
				return GuiThread.Invoke(() => (int)MessageBox.Show(parent != null ? parent.MapObject as IWin32Window : null, message, title, (MessageBoxButtons)(style & 0x0F)));
			}
			finally
			{
				Events.AllowFormsLockSet(allowFormsLock);
			}
		}

		public static void MapWidget(object obj)
		{
		}

		public static void ActivateForm(GuiMgForm form)
		{
			if (form != null)
			{
				addAsync(CommandType.SET_FULL_FOCUS, form, true);
				beginInvoke();
			}
		}

		/// <summary>
		/// Shows, at the point asked in the control's (else the form's) window, the menu the control
		/// (else the form) names by its number in the menus content; its entries run as the menu
		/// bar's do.
		/// </summary>
		public static void ShowContextMenu(GuiMgControl ctrl, GuiMgForm form, int left, int top, int line)
		{
			MgFormBase mgForm = (MgFormBase)form;
			MgMenu menu = Manager.MenuManager.GetMenu(mgForm.getTask(), ctrl != null ? ((MgControlBase)ctrl).getContextMenuNumber() : mgForm.getContextMenuNumber());
			invoke();
			GuiThread.Invoke(() =>
			{
				Control owner = (ctrl != null ? ctrl.MapObject : form.MapObject) as Control;
				if (menu == null || owner == null)
					return;
				owner.ContextMenuStrip?.Dispose();
				owner.ContextMenuStrip = new ContextMenuStrip();
				foreach (MenuEntry entry in menu.Entries)
					owner.ContextMenuStrip.Items.Add(new ToolStripMenuItem(entry.TextMLS ?? entry.Name, null, (s, e) => Events.OnMenuSelection(entry, mgForm))
						{ Checked = entry.Checked, Visible = entry.Visible, Enabled = entry.Enabled && entry.ActionEnabled });
				owner.ContextMenuStrip.Show(owner, new Point(left, top));
			}, false);
		}

		/// <summary>
		/// The key of a mnemonic: the control of the form's window whose text marks it with &amp; is
		/// clicked (a button) or focused (else the control after it, as for a label).
		/// </summary>
		public static void processMnemonic(object mapObject, int keyCode)
		{
			invoke();
			GuiThread.Invoke(() =>
			{
				Control window = mapObject as Control;
				Control target = window?.Controls.Cast<Control>().FirstOrDefault(c => Control.IsMnemonic((char)keyCode, c.Text));
				if (target is IButtonControl)
					((IButtonControl)target).PerformClick();
				else if (target != null && target.CanSelect)
					target.Focus();
				else if (target != null)
					window.SelectNextControl(target, true, true, false, false);
			}, false);
		}

		/// <summary>
		/// Opens the form in WinForms' designer: a design surface with a copy of each of its
		/// controls (of the nearest type with a public constructor; an unnamed or twice named
		/// control's copy named by the designer), which the user moves and sizes. When the
		/// designer closes, the controls take the places they were given, which the form keeps in
		/// its designer information and its controls' places, and the core hears of the tab order
		/// and the hidden controls. A failure is logged as the GUI commands' are.
		/// </summary>
		public static void OpenFormDesigner(GuiMgForm form, bool adminMode)
		{
			invoke();
			GuiThread.Invoke(() =>
			{
				Form window = form.MapObject as Form;
				if (window == null)
					return;
				try
				{
					OpenFormDesigner(window, (MgFormBase)form);
				}
				catch (Exception ex)
				{
					Events.WriteExceptionToLog(ex);
				}
			}, false);
		}

		private static void OpenFormDesigner(Form window, MgFormBase form)
		{
			DesignSurface surface = new DesignSurface(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			Form root = (Form)host.RootComponent;
			root.ClientSize = window.ClientSize;
			Dictionary<Control, Control> copies = new Dictionary<Control, Control>();
			foreach (Control control in window.Controls.Cast<Control>().Where(c => c.Tag is MgControlBase))
			{
				Type type = control.GetType();
				while (type.GetConstructor(Type.EmptyTypes) == null)
					type = type.BaseType;
				bool named = !string.IsNullOrEmpty(control.Name) && host.Container.Components[control.Name] == null;
				copies[control] = (Control)(named ? host.CreateComponent(type, control.Name) : host.CreateComponent(type));
				if (named)
					copies[control].Name = control.Name;
				copies[control].Bounds = control.Bounds;
				copies[control].Text = control.Text;
				copies[control].TabIndex = control.TabIndex;
				root.Controls.Add(copies[control]);
			}
			Form designer = new Form { Text = window.Text, Size = window.Size };
			Control view = (Control)surface.View;
			view.Dock = DockStyle.Fill;
			designer.Controls.Add(view);
			designer.FormClosed += (s, e) =>
			{
				foreach (KeyValuePair<Control, Control> copy in copies)
				{
					MgControlBase ctrl = (MgControlBase)copy.Key.Tag;
					copy.Key.Bounds = copy.Value.Bounds;
					ctrl.X = copy.Value.Left;
					ctrl.Y = copy.Value.Top;
					ctrl.Width = copy.Value.Width;
					ctrl.Height = copy.Value.Height;
					ctrl.setProp((int)PropInterface.PROP_TYPE_TAB_ORDER, copy.Value.TabIndex.ToString());
					form.DesignerInfoDictionary[ctrl] = new Dictionary<string, object>
						{ { "Left", copy.Value.Left }, { "Top", copy.Value.Top }, { "Width", copy.Value.Width }, { "Height", copy.Value.Height } };
					// the designer keeps its copies shown, but has their own visibility
					if (!(bool)System.ComponentModel.TypeDescriptor.GetProperties(copy.Value)["Visible"].GetValue(copy.Value))
						form.DesignerInfoDictionary[ctrl]["Visible"] = false;
				}
				form.UpdateFromRuntimeDesigner();
				surface.Dispose();
			};
			designer.Show(window);
		}

		/// <summary>
		/// Whether rows of the table are marked.
		/// </summary>
		public static bool IsTableInMultimark(GuiMgControl table)
		{
			invoke();
			return GuiThread.Invoke(() => { TableView view = table.MapObject as TableView; return view != null && view.MarkedRows.Count > 0; });
		}

		public static int GetHiddenRowsCountInTable(GuiMgControl table)
		{
			invoke();
			return GuiThread.Invoke(() => { TableView view = table.MapObject as TableView; return view != null ? view.HiddenRows.Count : 0; });
		}

		/// <summary>
		/// The wide of a text box: a larger editor of its text, shown once the commands being run
		/// are done; OK puts the text back in the text box.
		/// </summary>
		public static bool ShowWide(GuiMgControl ctrl)
		{
			invoke();
			// a table's column is edited in its editor
			TextBox textBox = (ctrl.MapObject as TableView.Cell)?.Editor as TextBox ?? ctrl.MapObject as TextBox;
			if (textBox == null)
				return false;
			GuiThread.Post(() =>
			{
				using (Form wide = new Form { Text = textBox.Name, Size = new Size(400, 300), StartPosition = FormStartPosition.CenterParent })
				{
					TextBox editor = new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = textBox.Text, ScrollBars = ScrollBars.Both };
					Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
					wide.Controls.Add(editor);
					wide.Controls.Add(ok);
					if (wide.ShowDialog(textBox.FindForm()) == DialogResult.OK)
						textBox.Text = editor.Text;
				}
			});
			return true;
		}

		public static bool IsComboBoxInDroppedDownState(GuiMgControl ctrl, int line)
		{
			invoke();
			return GuiThread.Invoke(() => { ComboBox c = ctrl.MapObject as ComboBox; return c != null && c.DroppedDown; });
		}

		public static bool getHasIndent(GuiMgControl ctrl) { return false; }

		/// <summary>
		/// The selected item indexes of a list control, comma separated.
		/// </summary>
		public static string getSelectedIndice(GuiMgControl ctrl)
		{
			invoke();
			return GuiThread.Invoke(() =>
			{
				ListBox list = ctrl.MapObject as ListBox;
				if (list != null)
				{
					List<string> indexes = new List<string>();
					foreach (int idx in list.SelectedIndices)
						indexes.Add(idx.ToString());
					return string.Join(",", indexes.ToArray());
				}
				Control choice = ctrl.MapObject as Control;
				return choice is ComboBox || choice is TabControl || ((MgControlBase)ctrl).isRadio() ? GuiCommandExecutor.ChoiceIndex(choice).ToString() : string.Empty;
			});
		}

		/// <summary>
		/// While the control is being modified (value), a combo box suggests its items that begin
		/// with what is typed.
		/// </summary>
		public static void setGetSuggestedValueOfChoiceControlOnTagData(GuiMgControl ctrl, int line, bool value)
		{
			invoke();
			GuiThread.Invoke(() =>
			{
				ComboBox combo = ctrl.MapObject as ComboBox;
				if (combo != null)
					combo.AutoCompleteMode = value ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
			}, false);
		}

		/// <summary>
		/// A combo box's list drops down.
		/// </summary>
		public static void dropDownCombo(GuiMgControl ctrl)
		{
			invoke();
			GuiThread.Invoke(() =>
			{
				ComboBox combo = ctrl.MapObject as ComboBox;
				if (combo != null)
					combo.DroppedDown = true;
			}, false);
		}

		public static void setSuggestedValue(GuiMgControl ctrl, string suggestedValue)
		{
			addAsync(CommandType.SET_TEXT, ctrl, 0, suggestedValue);
			beginInvoke();
		}

		/// <summary>
		/// Whether the caret of a text box is on its first (or last) line.
		/// </summary>
		public static bool getIsTopOfTextBox(GuiMgControl ctrl, int line)
		{
			invoke();
			return GuiThread.Invoke(() => { TextBox t = ctrl.MapObject as TextBox; return t == null || t.GetLineFromCharIndex(t.SelectionStart) == 0; });
		}

		public static bool getIsEndOfTextBox(GuiMgControl ctrl, int line)
		{
			invoke();
			return GuiThread.Invoke(() => { TextBox t = ctrl.MapObject as TextBox; return t == null || t.GetLineFromCharIndex(t.SelectionStart) == t.GetLineFromCharIndex(t.TextLength); });
		}

		/// <summary>
		/// The file chosen in an open-file dialog ("|" between several), null when cancelled.
		/// </summary>
		public static string fileOpenDialogBox(string caption, string initialDir, string fileName, string filter, bool checkExist, bool multiSelect)
		{
			return ShowFileDialog(() => new OpenFileDialog { Title = caption, InitialDirectory = Events.TranslateLogicalName(initialDir), FileName = Events.TranslateLogicalName(fileName), CheckFileExists = checkExist, Multiselect = multiSelect },
				filter, dialog => string.Join("|", dialog.FileNames));
		}

		public static string fileSaveDialogBox(string caption, string initialDir, string filter, string defaultExt, bool overwritePrompt)
		{
			return ShowFileDialog(() => new SaveFileDialog { Title = caption, InitialDirectory = Events.TranslateLogicalName(initialDir), DefaultExt = defaultExt, OverwritePrompt = overwritePrompt },
				filter, dialog => dialog.FileName);
		}

		/// <summary>
		/// Shows the file dialog, made on the GUI thread, with the filter unless it is not a valid one:
		/// what the dialog answers, null when cancelled.
		/// </summary>
		private static string ShowFileDialog(Func<FileDialog> create, string filter, Func<FileDialog, string> answer)
		{
			invoke();
			return GuiThread.Invoke(() =>
			{
				using (FileDialog dialog = create())
				{
					try
					{
						dialog.Filter = filter;
					}
					catch (ArgumentException)
					{
					}
					return dialog.ShowDialog() == DialogResult.OK ? answer(dialog) : null;
				}
			});
		}

		public static string folderDialogBox(string description, string initialDir, bool showNewFolderButton)
		{
			invoke();
			return GuiThread.Invoke(() =>
			{
				using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = description, SelectedPath = initialDir, ShowNewFolderButton = showNewFolderButton })
					return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
			});
		}

		/// <summary>
		/// Sends a character to the control as if typed: a text box's (a table cell's editor while it
		/// is on the line), or a table cell's on the line.
		/// </summary>
		public static void postCharEvent(GuiMgControl ctrl, int line, char chr)
		{
			invoke();
			GuiThread.Invoke(() =>
			{
				TableView.Cell cell = ctrl.MapObject as TableView.Cell;
				TextBox t = cell != null && cell.Line == line ? cell.Editor as TextBox : ctrl.MapObject as TextBox;
				if (t != null)
					t.SelectedText = chr.ToString();
				else if (cell != null)
					cell.Table.SetText(line, cell.Column, cell.Table.GetText(line, cell.Column) + chr);
			}, true);
		}

		/// <summary>
		/// Makes the button the one Enter presses in the form's window (none when null).
		/// </summary>
		public static void setDefaultButton(GuiMgForm form, GuiMgControl button)
		{
			beginInvoke();
			GuiThread.Invoke(() =>
			{
				Form window = form.MapObject as Form;
				if (window != null)
					window.AcceptButton = button != null ? button.MapObject as IButtonControl : null;
			}, false);
		}

		/// <summary>
		/// The open MDI child windows.
		/// </summary>
		public static int GetMDIChildCount()
		{
			invoke();
			return GuiThread.Invoke(() => Application.OpenForms.Cast<Form>().Count(window => window.IsMdiChild));
		}

		public static void ClearImagesCache() { }
		/// <summary>
		/// The control's window is the .NET object of the key.
		/// </summary>
		public static void AttachDnKeyToObject(GuiMgControl ctrl, int dnKey)
		{
			com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.Update(dnKey, ctrl.MapObject);
		}

		/// <summary>
		/// Runs a user procedure on the GUI thread.
		/// </summary>
		public static int invokeUDP(double contextID)
		{
			return GuiThread.Invoke(() => Events.OnInvokeUDP(contextID));
		}

		#region print preview
		private static PrintPreviewDialog _printPreview;

		/// <summary>
		/// Opens the print preview of the form the print started from: its pages show the form's
		/// window (the core's own page data stays with the core). With enablePDlg the print
		/// dialog comes before printing.
		/// </summary>
		public static void printPreviewStart(long contextID, IntPtr ioPtr, int copies, bool enablePDlg, GuiMgForm form)
		{
			invoke();
			GuiThread.Invoke(() =>
			{
				Control window = form != null ? form.MapObject as Control : null;
				PrintDocument document = new PrintDocument { DocumentName = window != null ? window.Text : "" };
				document.PrinterSettings.Copies = (short)Math.Max(1, copies);
				document.BeginPrint += (s, e) => e.Cancel = enablePDlg && e.PrintAction == PrintAction.PrintToPrinter && showPrintDialog(document.PrinterSettings) != 1;
				document.PrintPage += (s, e) =>
				{
					if (window != null && !window.IsDisposed)
						using (Bitmap image = new Bitmap(window.Width, window.Height))
						{
							window.DrawToBitmap(image, new Rectangle(Point.Empty, window.Size));
							e.Graphics.DrawImage(image, e.MarginBounds.Location);
						}
				};
				printPreviewClose(IntPtr.Zero, IntPtr.Zero);
				_printPreview = new PrintPreviewDialog { Document = document, Text = document.DocumentName };
				_printPreview.FormClosed += (s, e) => PrintPreviewFocusManager.GetInstance().ShouldPrintPreviewBeFocused = false;
				_printPreview.Show(window as Form);
				PrintPreviewFocusManager.GetInstance().PrintPreviewFormHandle = _printPreview.Handle;
				PrintPreviewFocusManager.GetInstance().ShouldPrintPreviewBeFocused = true;
			}, true);
		}

		public static void printPreviewSetCursor(IntPtr printPreviewData)
		{
			GuiThread.Invoke(() => { if (_printPreview != null) _printPreview.Cursor = Cursors.WaitCursor; }, false);
		}

		/// <summary>
		/// Draws the pages again.
		/// </summary>
		public static void printPreviewUpdate(IntPtr printPreviewData)
		{
			GuiThread.Invoke(() =>
			{
				if (_printPreview != null && !_printPreview.IsDisposed)
				{
					_printPreview.PrintPreviewControl.InvalidatePreview();
					_printPreview.Cursor = Cursors.Default;
				}
			}, false);
		}

		public static void printPreviewClose(IntPtr printPreviewData, IntPtr hWnd)
		{
			GuiThread.Invoke(() =>
			{
				if (_printPreview != null && !_printPreview.IsDisposed)
					_printPreview.Close();
				_printPreview = null;
			}, true);
		}

		public static IntPtr printPreviewGetActiveForm()
		{
			return GuiThread.Invoke(() => _printPreview != null && !_printPreview.IsDisposed ? _printPreview.Handle : IntPtr.Zero);
		}

		public static void printPreviewShow(IntPtr hWnd)
		{
			GuiThread.Invoke(() =>
			{
				if (_printPreview != null && !_printPreview.IsDisposed)
				{
					_printPreview.Show();
					_printPreview.Activate();
				}
			}, false);
		}

		/// <summary>
		/// The print dialog: 1 when the user prints, 0 when cancelled (the core's PRINTDLG stays
		/// with the core).
		/// </summary>
		public static int showPrintDialog(IntPtr gpd)
		{
			return showPrintDialog(new PrinterSettings());
		}

		private static int showPrintDialog(PrinterSettings settings)
		{
			return GuiThread.Invoke(() =>
			{
				using (PrintDialog dialog = new PrintDialog { PrinterSettings = settings, UseEXDialog = true })
					return dialog.ShowDialog() == DialogResult.OK ? 1 : 0;
			});
		}
		#endregion

		/// <summary>
		/// A rich edit window filling the window ctrlPtr is the handle of.
		/// </summary>
		public static void CreateRichWindow(long contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle)
		{
			GuiThread.Invoke(() => new RichTextBox { Parent = Control.FromHandle(ctrlPtr), Dock = DockStyle.Fill }.CreateControl(), true);
		}

		/// <summary>
		/// A window (a WinForms control) with the name as its text, at the place given in the
		/// parent's window; its handle.
		/// </summary>
		public static IntPtr CreateGuiWindow(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam)
		{
			return GuiThread.Invoke(() => new Control(Control.FromHandle(hwndParent), windowName, x, y, width, height).Handle);
		}

		public static void DestroyGuiWindow(IntPtr hWnd)
		{
			GuiThread.Invoke(() => Control.FromHandle(hWnd)?.Dispose(), true);
		}

		public static bool canFocus(GuiMgControl ctrl)
		{
			invoke();
			return GuiThread.Invoke(() => { Control c = ctrl.MapObject as Control; return c != null && c.CanFocus; });
		}
	}

	/// <summary>
	/// What a browser control's page calls as window.external: its text goes to the runtime.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class BrowserExternal
	{
		internal GuiMgControl Ctrl;

		public void Raise(string text)
		{
			Events.OnBrowserExternal(Ctrl, text);
		}
	}

	/// <summary>
	/// A table over 021's table control: a column of the task is a column under the header, and
	/// the texts of the controls in the columns are drawn row by row below it, from the row the
	/// scroll bar is at. The current row and the marked rows are highlighted, a column's sort mark
	/// is drawn in its title; the runtime hears of the table's resizing and scrolling.
	/// </summary>
	internal class TableView : com.torrimex.controls.TableControl
	{
		internal readonly List<List<string>> Rows = new List<List<string>>();
		internal readonly HashSet<List<string>> HiddenRows = new HashSet<List<string>>();
		internal readonly HashSet<List<string>> MarkedRows = new HashSet<List<string>>();
		internal readonly Dictionary<com.torrimex.controls.TableColumn, int> SortMarks = new Dictionary<com.torrimex.controls.TableColumn, int>();
		internal int TopRow;
		internal int CurrentRow = -1;
		internal bool PaintSuspended;
		private int _rowsInPage;

		/// <summary>
		/// The cells of the columns that take typing, whose editors follow their rows.
		/// </summary>
		internal readonly List<Cell> Cells = new List<Cell>();

		/// <summary>
		/// Where a control in a column shows its values: the table and the column's index. A
		/// column that takes typing has an editor, shown over its cell on the line parked on.
		/// </summary>
		internal class Cell
		{
			internal TableView Table;
			internal int Column;
			internal Control Editor;
			internal int Line = -1;

			/// <summary>
			/// Parks on the line: the editor's text goes back to the cell it leaves, and it shows
			/// the line's text, focused.
			/// </summary>
			internal void Edit(int line)
			{
				if (Editor == null)
					return;
				if (Line >= 0)
					Table.SetText(Line, Column, Editor.Text);
				Line = line;
				Editor.Text = Table.GetText(line, Column);
				Place();
				Editor.Focus();
			}

			/// <summary>
			/// The editor left: its text goes back to the cell, and it is hidden.
			/// </summary>
			internal void Leave()
			{
				if (Line >= 0)
					Table.SetText(Line, Column, Editor.Text);
				Line = -1;
				Editor.Visible = false;
			}

			/// <summary>
			/// Over the cell of its line while that row is in sight, else above the rows, out of
			/// sight, still parked on.
			/// </summary>
			internal void Place()
			{
				if (Line < 0)
					return;
				int shown = Line < Table.Rows.Count ? Table.Shown.IndexOf(Table.Rows[Line]) - Table.TopRow : -1;
				Rectangle column = Table.GetColumnRectangle(Column, false);
				Editor.Bounds = new Rectangle(column.Left, shown >= 0 && shown < Table.RowsInPage ? Table.InnerRectangle.Top + Table.TitleHeight + shown * Table.RowHeight : -Table.RowHeight,
					column.Width, Table.RowHeight);
				Editor.Visible = true;
			}
		}

		internal TableView()
		{
			vScrollBar.Enabled = true;
			vScrollBar.Scroll += (s, e) =>
			{
				// the rows scrolled count from the table's top row (Mono gives -1 as the old value of
				// the arrows and the track)
				if (e.Type == ScrollEventType.EndScroll || e.NewValue == TopRow)
					return;
				com.torrimex.unipaas.Events.OnScrollTable(Tag, CurrentRow, e.NewValue - TopRow, e.Type == ScrollEventType.LargeIncrement || e.Type == ScrollEventType.LargeDecrement,
					e.Type == ScrollEventType.First || e.Type == ScrollEventType.Last, false, false);
				ScrollTo(e.NewValue);
			};
			// sort marks, 1 ascending and 2 descending, at the right of the columns' titles
			Header.Paint += (s, e) =>
			{
				foreach (KeyValuePair<com.torrimex.controls.TableColumn, int> mark in SortMarks.Where(m => Columns.Contains(m.Key) && (m.Value == 1 || m.Value == 2)))
				{
					int x = GetColumnRectangle(Columns.IndexOf(mark.Key), true).Right - 10, y = Header.Height / 2, tip = mark.Value == 1 ? -3 : 3;
					e.Graphics.FillPolygon(SystemBrushes.ControlDark, new[] { new Point(x - 4, y - tip), new Point(x + 4, y - tip), new Point(x, y + tip) });
				}
			};
		}

		/// <summary>
		/// The rows drawn, those not hidden.
		/// </summary>
		private List<List<string>> Shown
		{
			get { return Rows.Where(row => !HiddenRows.Contains(row)).ToList(); }
		}

		/// <summary>
		/// The rows that fit under the header.
		/// </summary>
		internal int RowsInPage
		{
			get { return Math.Max(1, (InnerRectangle.Height - TitleHeight) / RowHeight); }
		}

		internal string GetText(int row, int column)
		{
			return row >= 0 && row < Rows.Count && column < Rows[row].Count ? Rows[row][column] : string.Empty;
		}

		internal void SetText(int row, int column, string text)
		{
			while (Rows.Count <= row)
				Rows.Add(new List<string>());
			while (Rows[row].Count <= column)
				Rows[row].Add(string.Empty);
			Rows[row][column] = text;
			Cells.Where(cell => cell.Line == row && cell.Column == column).ToList().ForEach(cell => cell.Editor.Text = text);
			ScrollTo(TopRow);
		}

		internal void SetRowCount(int count)
		{
			while (Rows.Count > count)
				RemoveRow(Rows.Count - 1);
			while (Rows.Count < count)
				Rows.Add(new List<string>());
			ScrollTo(TopRow);
		}

		internal void RemoveRow(int row)
		{
			HiddenRows.Remove(Rows[row]);
			MarkedRows.Remove(Rows[row]);
			Rows.RemoveAt(row);
		}

		/// <summary>
		/// Shows or hides the row (made when missing).
		/// </summary>
		internal void SetRowVisible(int row, bool show)
		{
			if (Rows.Count <= row)
				SetRowCount(row + 1);
			if (show)
				HiddenRows.Remove(Rows[row]);
			else
				HiddenRows.Add(Rows[row]);
			ScrollTo(TopRow);
		}

		internal void MarkRow(int row, bool marked)
		{
			if (row >= 0 && row < Rows.Count && marked)
				MarkedRows.Add(Rows[row]);
			else if (row >= 0 && row < Rows.Count)
				MarkedRows.Remove(Rows[row]);
			Invalidate();
		}

		/// <summary>
		/// The row drawn at the point, -1 where none is.
		/// </summary>
		internal int RowAt(Point point)
		{
			int top = InnerRectangle.Top + TitleHeight, shown = TopRow + (point.Y - top) / RowHeight;
			List<List<string>> rows = Shown;
			return point.Y >= top && shown < rows.Count ? Rows.IndexOf(rows[shown]) : -1;
		}

		/// <summary>
		/// Draws the rows from the given one of those shown; the scroll bar follows.
		/// </summary>
		internal void ScrollTo(int topRow)
		{
			int shown = Shown.Count;
			TopRow = Math.Max(0, Math.Min(topRow, shown - RowsInPage));
			vScrollBar.Maximum = Math.Max(0, shown - 1);
			vScrollBar.Value = TopRow;
			Cells.ForEach(cell => cell.Place());
			Invalidate();
		}

		/// <summary>
		/// The rows a page of the scroll bar scrolls.
		/// </summary>
		internal void SetPageSize(int rows)
		{
			vScrollBar.LargeChange = Math.Max(1, rows);
		}

		/// <summary>
		/// Makes the row the current one (none when negative), scrolled into sight.
		/// </summary>
		internal void SelectRow(int row)
		{
			CurrentRow = row;
			int shown = row >= 0 && row < Rows.Count ? Shown.IndexOf(Rows[row]) : -1;
			ScrollTo(shown < 0 || shown >= TopRow && shown < TopRow + RowsInPage ? TopRow : shown < TopRow ? shown : shown - RowsInPage + 1);
		}

		/// <summary>
		/// The current row is highlighted while the core has its task's highlight on and the task's
		/// data view is not empty.
		/// </summary>
		internal bool HighlightsCurrentRow
		{
			get
			{
				TaskBase task = Tag is MgControlBase ? ((MgControlBase)Tag).getForm().getTask() : null;
				return task != null && task.ActiveHighlightRowState && !task.DataView.isEmptyDataview();
			}
		}

		/// <summary>
		/// A change of the rows that fit goes to the runtime, and is the scroll bar's page.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if (Tag != null && RowsInPage != _rowsInPage)
			{
				_rowsInPage = RowsInPage;
				SetPageSize(_rowsInPage);
				com.torrimex.unipaas.Events.OnTableResize((GuiMgControl)Tag, _rowsInPage);
				ScrollTo(TopRow);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (PaintSuspended)
				return;
			base.OnPaint(e);
			List<List<string>> shown = Shown;
			bool highlight = HighlightsCurrentRow;
			for (int line = 0; TopRow + line < shown.Count && line < RowsInPage; line++)
			{
				List<string> row = shown[TopRow + line];
				bool current = highlight && CurrentRow >= 0 && CurrentRow < Rows.Count && Rows[CurrentRow] == row, marked = MarkedRows.Contains(row);
				Rectangle cells = new Rectangle(InnerRectangle.Left, InnerRectangle.Top + TitleHeight + line * RowHeight, InnerRectangle.Width, RowHeight - 1);
				if (current || marked)
					e.Graphics.FillRectangle(current ? SystemBrushes.Highlight : SystemBrushes.ControlDark, cells);
				for (int column = 0; column < Columns.Count && column < row.Count; column++)
				{
					Rectangle cell = GetColumnRectangle(column, false);
					TextRenderer.DrawText(e.Graphics, row[column], Font, new Rectangle(cell.Left + 2, cells.Top, cell.Width - 4, RowHeight), current || marked ? SystemColors.HighlightText : ForeColor,
						TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				}
			}
		}
	}

	/// <summary>
	/// Runs GUI commands on the GUI thread over WinForms windows and controls; the form or control
	/// object keeps its window in MapObject (a table's column its TableColumn, a control in a
	/// column its cell). A tree's node is the TreeNode named by its id, the form's application
	/// menu its menu bar. Commands for features this layer does not draw are accepted and change
	/// nothing.
	/// </summary>
	internal static class GuiCommandExecutor
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(GuiCommandExecutor));

		/// <summary>
		/// Runs the commands; where the engine allows it, the open forms are locked (their layout
		/// waits) until all have run.
		/// </summary>
		internal static void Execute(List<Commands.GuiCommand> commands)
		{
			List<Form> locked = Events.IsFormLockAllowed() ? Application.OpenForms.Cast<Form>().ToList() : new List<Form>();
			locked.ForEach(window => window.SuspendLayout());
			foreach (Commands.GuiCommand command in commands)
			{
				try
				{
					Events.WriteToLog(Logger.LogLevels.Debug, "GUI command " + command.Type);
					Execute(command.Type, command.Args);
				}
				catch (Exception ex)
				{
					Log.Error("GUI command " + command.Type + " failed", ex);
					Events.WriteExceptionToLog(ex);
				}
			}
			locked.ForEach(window => window.ResumeLayout());
		}

		private static Control ControlOf(object obj)
		{
			if (obj is GuiMgForm)
				return ((GuiMgForm)obj).MapObject as Control;
			if (obj is GuiMgControl)
				return ((GuiMgControl)obj).MapObject as Control;
			return null;
		}

		/// <summary>
		/// The value of a property command: (object, value) or (object, line, value, ...).
		/// </summary>
		private static bool ValueArg(object[] args)
		{
			return (bool)(args.Length == 2 ? args[1] : args[2]);
		}

		private static void Execute(CommandType type, object[] args)
		{
			object obj = args.Length > 0 ? args[0] : null;
			Control control = ControlOf(obj);
			switch (type)
			{
				case CommandType.OPEN:
					OpenForm((GuiMgForm)args[1], (string)args[3]);
					break;

				case CommandType.CONSTRUCT_MG_CONTROL:
					ConstructControl((GuiMgForm)args[0], (GuiMgControl)args[1]);
					break;

				case CommandType.SET_TEXT:
				case CommandType.SET_FORM_TITLE:
					if (control is TreeView)
					{
						TreeNode node = NodeOf((TreeView)control, (int)args[1]);
						if (node != null)
							node.Text = (string)args[2];
					}
					else if (control is ListControl || control is TabControl || control is Panel && ((MgControlBase)obj).isRadio())
						ShowChoices(control, (MgControlBase)obj, (string)args[2]);
					else if (control is CheckBox && ((MgControlBase)obj).getField() != null)
						((CheckBox)control).Checked = (string)args[2] == "1";
					else if (control != null)
						control.Text = control is TextBoxBase ? (string)args[2] : Events.Translate((string)args[2]);
					else if (obj is GuiMgControl && ((GuiMgControl)obj).MapObject is TableView.Cell)
					{
						TableView.Cell cell = (TableView.Cell)((GuiMgControl)obj).MapObject;
						cell.Table.SetText((int)args[1], cell.Column, (string)args[2]);
					}
					break;

				case CommandType.ADD_TABLE_ROWS:
					if (control is TableView)
					{
						TableView table = (TableView)control;
						for (int i = 0; i < (int)args[3]; i++)
							table.Rows.Insert(Math.Min((int)args[2], table.Rows.Count), new List<string>());
						table.ScrollTo(table.TopRow);
					}
					break;

				case CommandType.REMOVE_TABLE_ROWS:
					if (control is TableView)
					{
						TableView table = (TableView)control;
						for (int i = 0; i < (int)args[3] && (int)args[2] < table.Rows.Count; i++)
							table.RemoveRow((int)args[2]);
						table.ScrollTo(table.TopRow);
					}
					break;

				case CommandType.REMOVE_ALL_TABLE_ROWS:
					if (control is TableView)
						((TableView)control).SetRowCount(0);
					break;

				case CommandType.REMOVE_ALL_TABLE_VISIBLE_ROWS:
					// the rows left (those of the page, made again) are all shown and unmarked
					if (control is TableView)
					{
						((TableView)control).HiddenRows.Clear();
						((TableView)control).MarkedRows.Clear();
						((TableView)control).ScrollTo(0);
					}
					break;

				case CommandType.VIRTUAL_TABLE_ITEM_COUNT:
					if (control is TableView)
						((TableView)control).SetRowCount((int)args[2]);
					break;

				case CommandType.SET_VISIBLE_ROW:
					if (control is TableView)
						((TableView)control).SetRowVisible((int)args[1], (bool)args[2]);
					break;

				case CommandType.SEL_CHANGE:
				case CommandType.TABLE_REFRESH:
					if (control is TreeView)
						((TreeView)control).SelectedNode = NodeOf((TreeView)control, (int)args[1]);
					else if (control is TableView && type == CommandType.SEL_CHANGE)
						((TableView)control).SelectRow((int)args[1]);
					else if (control != null)
						control.Invalidate();
					break;

				case CommandType.SET_VSCROLL_THUMB_POS:
					if (control is TableView)
						((TableView)control).ScrollTo((int)args[2]);
					break;

				case CommandType.SET_VSCROLL_PAGE_SIZE:
					if (control is TableView)
						((TableView)control).SetPageSize((int)args[2]);
					break;

				case CommandType.SET_TABLE_VSCROLL_BY_ROW_NUM:
					// the scroll bar follows the current row
					if (control is TableView)
						((TableView)control).SelectRow(((TableView)control).CurrentRow);
					break;

				case CommandType.SUSPEND_TABLE_PAINT:
				case CommandType.RESUME_TABLE_PAINT:
					if (control is TableView)
					{
						((TableView)control).PaintSuspended = type == CommandType.SUSPEND_TABLE_PAINT;
						control.Invalidate();
					}
					break;

				case CommandType.TOGGLE_ALTERNATE_COLOR_TABLE:
					// the rows' colours swap, so the first row takes the alternate one
					if (control is TableView && !((TableView)control).AlternateColor.IsEmpty)
					{
						TableView table = (TableView)control;
						Color background = table.MagicBgColor;
						table.MagicBgColor = table.AlternateColor;
						table.AlternateColor = background;
					}
					break;

				case CommandType.SET_TABLE_COLUMN_SORT_MARK:
					com.torrimex.controls.TableColumn column = ((GuiMgControl)obj).MapObject as com.torrimex.controls.TableColumn;
					if (column != null && column.TableControl is TableView)
					{
						((TableView)column.TableControl).SortMarks[column] = (int)args[1];
						column.TableControl.Header.Invalidate();
					}
					break;

				case CommandType.CREATE_TREE_NODE:
					if (control is TreeView)
					{
						TreeNode parent = NodeOf((TreeView)control, (int)args[1]), after = NodeOf((TreeView)control, (int)args[2]);
						TreeNodeCollection nodes = parent != null ? parent.Nodes : ((TreeView)control).Nodes;
						NodeBase node = (NodeBase)args[3];
						nodes.Insert(after != null ? after.Index + 1 : nodes.Count, new TreeNode { Name = node.NodeId.ToString(), Tag = node });
					}
					break;

				case CommandType.DELETE_TREE_NODE:
					if (control is TreeView)
					{
						// node 0, the root: every node
						TreeNode node = NodeOf((TreeView)control, (int)args[1]);
						if ((int)args[1] == 0)
							((TreeView)control).Nodes.Clear();
						else if (node != null)
							node.Remove();
					}
					break;

				case CommandType.MOVE_TREE_NODE:
					TreeNode moved = control is TreeView ? NodeOf((TreeView)control, (int)args[1]) : null;
					if (moved != null)
					{
						// among its siblings, after the other node (first without it)
						TreeNode after = NodeOf((TreeView)control, (int)args[2]);
						TreeNodeCollection nodes = moved.Parent != null ? moved.Parent.Nodes : ((TreeView)control).Nodes;
						moved.Remove();
						nodes.Insert(after != null ? after.Index + 1 : 0, moved);
					}
					break;

				case CommandType.SHOW_TMP_EDITOR:
					// the node's text is edited in place
					TreeNode edited = control is TreeView ? NodeOf((TreeView)control, (int)args[1]) : null;
					if (edited != null)
					{
						((TreeView)control).LabelEdit = true;
						edited.BeginEdit();
					}
					break;

				case CommandType.SET_EXPANDED:
					TreeNode expanded = control is TreeView ? NodeOf((TreeView)control, (int)args[1]) : null;
					if (expanded != null)
					{
						if ((bool)args[2])
							expanded.Expand();
						else
							expanded.Collapse();
					}
					break;

				case CommandType.ASSIGN_APP_MENU:
				case CommandType.ADD_MENU_AND_TOOLBAR:
					if (control is Form)
						((Form)control).Menu = MenuBarOf((MgFormBase)obj);
					break;

				case CommandType.REMOVE_MENU_AND_TOOLBAR:
					if (control is Form)
						((Form)control).Menu = null;
					break;

				case CommandType.MOVE_FORM:
					if (control != null)
					{
						int x = (int)args[2], y = (int)args[3], w = (int)args[4], h = (int)args[5];
						if (control is Form)
							((Form)control).ClientSize = new Size(w, h);
						else
							control.Bounds = new Rectangle(x, y, w, h);
					}
					break;

				case CommandType.PROP_SET_VISIBLE:
					if (control != null && !(control is Form))
						control.Visible = ValueArg(args);
					break;

				case CommandType.PROP_SET_ENABLE:
					if (control != null)
						control.Enabled = ValueArg(args);
					break;

				case CommandType.PROP_SET_READ_ONLY:
					if (control is TextBox)
						((TextBox)control).ReadOnly = ValueArg(args);
					break;

				case CommandType.SHOW:
				case CommandType.SHOW_WINDOW:
					if (control is Form && !control.IsDisposed && ((MgFormBase)obj).IsModal)
						ShowModal((Form)control, (MgFormBase)obj);
					else if (control is Form && !control.IsDisposed)
						((Form)control).Show();
					break;

				case CommandType.SHOW_MODAL:
					if (control is Form && (bool)args[1])
						ShowModal((Form)control, (MgFormBase)obj);
					else if (control is Form && ((Form)control).Modal)
						control.Hide();
					break;

				case CommandType.TOFRONT:
				case CommandType.BRING_TO_TOP:
				case CommandType.SET_FULL_FOCUS:
					if (control is Form && control.Visible)
						((Form)control).Activate();
					break;

				case CommandType.PARK_CTRL:
				case CommandType.XPARK:
					if (obj is GuiMgControl && ((GuiMgControl)obj).MapObject is TableView.Cell)
						((TableView.Cell)((GuiMgControl)obj).MapObject).Edit((int)args[1]);
					else if (control != null && control.CanFocus)
						control.Focus();
					break;

				case CommandType.SET_SELECTION:
					if (control is TextBox)
					{
						TextBox textBox = (TextBox)control;
						int start = (int)args[1], end = (int)args[2];
						if (end < 0)
							textBox.SelectAll();
						else
							textBox.Select(start, Math.Max(0, end - start));
					}
					break;

				case CommandType.SET_UNSELECT:
					if (control is TextBox)
						((TextBox)control).SelectionLength = 0;
					break;

				case CommandType.SET_STATUS_BAR_TEXT:
					if (control is Form)
						StatusLabelOf((Form)control, (int)args[1]).Text = (string)args[2];
					break;

				case CommandType.ENABLE_XP_STYLES:
					Application.VisualStyleState = (bool)args[1] ? VisualStyleState.ClientAndNonClientAreasEnabled : VisualStyleState.NoneEnabled;
					break;

				case CommandType.ADD_CARET:
					// the caret of the control parked on in the form
					Control parked = ControlOf(((MgFormBase)obj).getTask().getLastParkedCtrl());
					if (parked != null)
						Manager.SetCaretVisible(parked.Handle, (bool)args[1]);
					break;

				case CommandType.ACCESS_CLOSE:
				case CommandType.REMOVE_CONTROL:
					if (control is Form)
					{
						// a modal window is closed, which ends its dialog, and disposed once it has
						((GuiMgForm)obj).MapObject = null;
						if (((Form)control).Modal)
							((Form)control).Close();
						else
							control.Dispose();
					}
					break;

				case CommandType.SET_BORDER_STYLE:
					com.torrimex.util.BorderType border = (com.torrimex.util.BorderType)args[2];
					if (control is Form)
						((Form)control).FormBorderStyle = border == com.torrimex.util.BorderType.FIXED_DOUBLE ? FormBorderStyle.FixedDialog : border == com.torrimex.util.BorderType.THIN ? FormBorderStyle.FixedSingle
							: border == com.torrimex.util.BorderType.BT_NO_BORDER || border == com.torrimex.util.BorderType.NoBorder ? FormBorderStyle.None : FormBorderStyle.Sizable;
					break;

				case CommandType.WIN_SET_ASPECT_WITH_ALIGNMENT:
					if (control is Form)
					{
						((Form)control).StartPosition = (WindowPosition)args[2] == WindowPosition.CENTERED ? FormStartPosition.CenterParent : FormStartPosition.Manual;
						((Form)control).WindowState = (WindowPosition)args[2] == WindowPosition.MAXIMIZED ? FormWindowState.Maximized : FormWindowState.Normal;
					}
					break;

				case CommandType.SET_RES_ICON:
					// "@name" is a resource's, else an icon file's
					string icon = (string)args[2];
					if (control is Form && icon != null)
						((Form)control).Icon = icon.StartsWith("@") ? Events.GetResourceObject(icon.Substring(1)) as Icon ?? ((Form)control).Icon
							: System.IO.File.Exists(icon) ? new Icon(icon) : ((Form)control).Icon;
					break;

				case CommandType.SET_CTRl_ALIGNMENT:
					// 0 right, 1 left, else (the default) centred
					if (control is Label)
						((Label)control).TextAlign = (int)args[2] == 0 ? System.Drawing.ContentAlignment.MiddleRight : (int)args[2] == 1 ? System.Drawing.ContentAlignment.MiddleLeft : System.Drawing.ContentAlignment.MiddleCenter;
					break;

				case CommandType.SET_STYLE_AND_SIZE:
					// a dialog neither minimizes nor maximizes, nor stands in the task bar
					if (control is Form)
						((Form)control).MinimizeBox = ((Form)control).MaximizeBox = ((Form)control).ShowInTaskbar = !(bool)args[1];
					break;

				case CommandType.START_TIMER:
					((MgTimer)obj).Start();
					break;

				case CommandType.STOP_TIMER:
					((MgTimer)obj).Stop();
					break;

				default:
					// not drawn by this layer
					break;
			}
		}

		/// <summary>
		/// The window of the form: an MDI frame holds MDI children, an MDI child stands inside the
		/// window of its frame.
		/// </summary>
		private static void OpenForm(GuiMgForm form, string title)
		{
			if (form.MapObject != null)
				return;
			MgFormBase mgForm = (MgFormBase)form;
			MgFormBase frame = mgForm.ParentForm != null ? mgForm.ParentForm.getTopMostFrameForm() : null;
			Form window = new Form { Text = Events.Translate(title), KeyPreview = true, StartPosition = FormStartPosition.CenterScreen, IsMdiContainer = mgForm.IsMDIFrame,
				RightToLeft = Events.IsLogonRTL() && !Events.IsSpecialEngLogon() ? RightToLeft.Yes : RightToLeft.No, Icon = Events.GetResourceObject("Mgxpa") as Icon };
			if (mgForm.IsMDIChild && frame != null && frame.IsMDIFrame)
				window.MdiParent = frame.MapObject as Form;
			window.Tag = form;
			form.MapObject = window;
			window.FormClosing += (sender, e) =>
			{
				// the runtime decides: the form is closed by the core through ACCESS_CLOSE; a help
				// window's closing is told as the help's
				if (form.MapObject != null && e.CloseReason == CloseReason.UserClosing && mgForm.IsHelpWindow)
					Events.OnHelpClose(form);
				else if (form.MapObject != null && e.CloseReason == CloseReason.UserClosing)
					e.Cancel = !Events.OnFormClose(form);
			};
			window.Activated += (sender, e) =>
			{
				// the wait cursor while a batch task runs in the form's context
				window.UseWaitCursor = Events.IsBatchRunningInContext(Events.GetContextID(form));
				Events.OnFormActivate(form);
				Events.OnNCActivate(form);
			};
			window.Shown += (sender, e) => Events.OnShowForm(form);
			// a key released (the window list's order is kept when its key is), Ctrl with the mouse
			// wheel zooming by tens of percent, F1 on a menu entry its help
			window.KeyUp += (sender, e) => Events.OnHandleKeyUpMessage(form, (int)e.KeyCode);
			int zoom = 100;
			window.MouseWheel += (sender, e) =>
			{
				if ((Control.ModifierKeys & Keys.Control) != 0)
					Events.OnZoom(form, zoom = Math.Max(10, zoom + Math.Sign(e.Delta) * 10));
			};
			window.HelpRequested += (sender, e) =>
			{
				if (_selectedMenuEntry != null)
				{
					Events.OnHelpInVokedOnMenu(_selectedMenuEntry, form);
					e.Handled = true;
				}
			};
		}

		/// <summary>
		/// Shows the window modally to its parent form's window, once the commands being run are
		/// done; when the form was closed meanwhile, the window is disposed after.
		/// </summary>
		private static void ShowModal(Form window, MgFormBase form)
		{
			Form owner = form.ParentForm != null ? form.ParentForm.MapObject as Form : null;
			GuiThread.Post(() =>
			{
				if (!window.Visible && !window.IsDisposed)
				{
					Events.OnSetModal(form, true);
					window.ShowDialog(owner);
					Events.OnSetModal(form, false);
					if (Manager.Exiting)
						Manager.Exit();
				}
				if (form.MapObject == null)
					window.Dispose();
			});
		}

		/// <summary>
		/// The items of a combo or list box, the pages of a tab control, the buttons of a radio
		/// control: the display values of its data control; selected, the one whose link value the
		/// control's value is. A radio button or a tab the user chooses goes to the runtime as its
		/// index.
		/// </summary>
		private static void ShowChoices(Control control, MgControlBase ctrl, string value)
		{
			DcValues values = ctrl.ChoiceValues;
			int selected = ctrl.getIndexOfChoice(value, 0, false)[0];
			_showingChoices = true;
			if (control is ListControl)
			{
				((ListControl)control).DataSource = values != null ? values.DisplayValues.Clone() : null;
				((ListControl)control).SelectedIndex = selected;
			}
			else if (control is TabControl)
			{
				TabControl tabs = (TabControl)control;
				if (values != null && !tabs.TabPages.Cast<TabPage>().Select(page => page.Text).SequenceEqual(values.DisplayValues))
				{
					tabs.TabPages.Clear();
					tabs.TabPages.AddRange(values.DisplayValues.Select(text => new TabPage(text)).ToArray());
				}
				if (selected >= 0)
					tabs.SelectedIndex = selected;
			}
			else
			{
				control.Controls.Clear();
				for (int i = 0; values != null && i < values.DisplayValues.Length; i++)
				{
					int index = i;
					RadioButton radio = new RadioButton { Text = values.DisplayValues[i], Checked = i == selected, AutoSize = true, Top = i * 22 };
					radio.Click += (s, e) => Events.OnSelection(index.ToString(), ctrl, ctrl.getDisplayLine(false), false);
					control.Controls.Add(radio);
				}
			}
			_showingChoices = false;
		}

		private static bool _showingChoices;

		/// <summary>
		/// The index chosen in a choice control (-1 none): a list's or tab control's selected one,
		/// a radio control's checked button.
		/// </summary>
		internal static int ChoiceIndex(Control control)
		{
			if (control is ListControl)
				return ((ListControl)control).SelectedIndex;
			if (control is TabControl)
				return ((TabControl)control).SelectedIndex;
			List<RadioButton> buttons = control != null ? control.Controls.OfType<RadioButton>().ToList() : new List<RadioButton>();
			return buttons.FindIndex(button => button.Checked);
		}

		/// <summary>
		/// A pane of the status bar of the window, made on first use: pane 0 a label docked at its
		/// bottom, each other pane a label docked at the right of pane 0.
		/// </summary>
		private static Label StatusLabelOf(Form window, int paneIdx)
		{
			Control bar = paneIdx == 0 ? (Control)window : StatusLabelOf(window, 0);
			string name = paneIdx == 0 ? "status" : "status" + paneIdx;
			Label status = bar.Controls[name] as Label;
			if (status == null)
			{
				status = new Label { Name = name, Dock = paneIdx == 0 ? DockStyle.Bottom : DockStyle.Right, BorderStyle = BorderStyle.Fixed3D, AutoSize = paneIdx != 0 };
				bar.Controls.Add(status);
			}
			return status;
		}

		/// <summary>
		/// The node of a tree by its id (none for 0, the root).
		/// </summary>
		private static TreeNode NodeOf(TreeView tree, int nodeId)
		{
			TreeNode[] found = tree.Nodes.Find(nodeId.ToString(), true);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// The menu bar of the form's application menu: one pull-down of its entries, which shows
		/// the entries as they are (added, removed, text and state) when it opens; a click on an
		/// entry runs it in the runtime.
		/// </summary>
		private static MainMenu MenuBarOf(MgFormBase form)
		{
			MgMenu menu = form.getPulldownMenu();
			if (menu == null)
				return null;
			MenuItem pulldown = new MenuItem(menu.Name);
			FillMenu(pulldown, menu, form);
			pulldown.Popup += (s, e) => FillMenu(pulldown, form.getPulldownMenu() ?? menu, form);
			MainMenu bar = new MainMenu(new[] { pulldown });
			bar.Collapse += (s, e) => _selectedMenuEntry = null;
			return bar;
		}

		/// <summary>
		/// The entry highlighted in an open menu, whose help F1 asks for.
		/// </summary>
		private static MenuEntry _selectedMenuEntry;

		/// <summary>
		/// The menu's entries, then the window list.
		/// </summary>
		private static void FillMenu(MenuItem pulldown, MgMenu menu, MgFormBase form)
		{
			pulldown.MenuItems.Clear();
			foreach (MenuEntry entry in menu.Entries)
			{
				MenuItem item = new MenuItem(entry.TextMLS ?? entry.Name, (s, e) => Events.OnMenuSelection(entry, form))
					{ Checked = entry.Checked, Visible = entry.Visible, Enabled = entry.Enabled && entry.ActionEnabled };
				item.Select += (s, e) => _selectedMenuEntry = entry;
				pulldown.MenuItems.Add(item);
			}
			Events.OnInitWindowListMenuItems(form, pulldown, MenuStyle.MENU_STYLE_PULLDOWN);
		}

		/// <summary>
		/// The table a column, or a control in a column, belongs to.
		/// </summary>
		private static TableView ParentTableOf(GuiMgControl ctrl)
		{
			MgControlBase parent = ((MgControlBase)ctrl).getParent() as MgControlBase;
			while (parent != null && !parent.isTableControl())
				parent = parent.getParent() as MgControlBase;
			return parent != null ? parent.MapObject as TableView : null;
		}

		/// <summary>
		/// The form's data view control: a grid of its data table's rows. The row the user makes
		/// current and the values the user changes go to the runtime, a value as a .NET object.
		/// </summary>
		private static Control DataViewGrid(MgControlBase ctrl)
		{
			DataGridView grid = new DataGridView { AllowUserToAddRows = false };
			grid.RowEnter += (s, e) =>
			{
				System.Data.DataRowView row = grid.DataSource != null && e.RowIndex < grid.Rows.Count ? grid.Rows[e.RowIndex].DataBoundItem as System.Data.DataRowView : null;
				int posIsn;
				if (row != null && ctrl.getForm().DVControlManager.DVDataTableObj.PosIsns.TryGetValue(row.Row, out posIsn))
					Events.OnDVControlRowChanged(row.Row.Table, e.RowIndex, posIsn);
			};
			grid.CellValueChanged += (s, e) =>
			{
				if (grid.DataSource == null || e.RowIndex < 0)
					return;
				com.torrimex.unipaas.dotnet.DNObjectsCollection objects = com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection;
				int dnKey = objects.CreateEntry(typeof(object));
				objects.Update(dnKey, grid[e.ColumnIndex, e.RowIndex].Value);
				System.Data.DataTable table = ctrl.getForm().DVControlManager.DVDataTableObj.DataTable;
				Events.OnDVControlColumnValueChanged(table, table.Columns[grid.Columns[e.ColumnIndex].DataPropertyName].Ordinal, dnKey);
			};
			return grid;
		}

		/// <summary>
		/// The column control a table's column is the window of.
		/// </summary>
		private static MgControlBase ControlOfColumn(GuiMgControl table, com.torrimex.controls.TableColumn column)
		{
			return ((MgControlBase)table).getForm().CtrlTab.GetControls(c => c.MapObject == column).FirstOrDefault();
		}

		/// <summary>
		/// A click on the control reaches the runtime as its choice of the control; on a table's
		/// row, the choice of the control in the column clicked, at the row's line.
		/// </summary>
		private static void ClickOn(GuiMgControl ctrl, TableView table, Point point)
		{
			int xInColumn, row = table != null ? table.RowAt(point) : ((MgControlBase)ctrl).getDisplayLine(false), column = table != null ? table.findColumnByX(point.X, out xInColumn) : -1;
			MgControlBase cell = column >= 0 ? ((MgControlBase)ctrl).getForm().CtrlTab.GetControls(c => c.MapObject is TableView.Cell && ((TableView.Cell)c.MapObject).Table == table
				&& ((TableView.Cell)c.MapObject).Column == column).FirstOrDefault() : null;
			if (row >= 0)
				Events.OnFocus(cell ?? (MgControlBase)ctrl, row, true);
		}

		private static void ConstructControl(GuiMgForm form, GuiMgControl ctrl)
		{
			Control window = form.MapObject as Control;
			Control control;
			TableView table = ParentTableOf(ctrl);
			TableView.Cell cell = null;
			if (((MgControlBase)ctrl).IsRepeatable && table != null)
			{
				// a column's edit control that takes typing has its editor, a text box
				object column = ((MgControlBase)((MgControlBase)ctrl).getParent()).MapObject;
				ctrl.MapObject = cell = new TableView.Cell { Table = table, Column = Math.Max(0, table.Columns.IndexOf(column as com.torrimex.controls.TableColumn)) };
				if (ctrl.Type != MgControlType.CTRL_TYPE_EDIT || !((MgControlBase)ctrl).isModifiable())
					return;
			}
			switch (ctrl.Type)
			{
				case MgControlType.CTRL_TYPE_EDIT:
					// with the runtime's insert mode off, a typed character takes the place of the next
					TextBox textBox = new TextBox();
					textBox.KeyPress += (s, e) =>
					{
						if (!Manager.GetCurrentRuntimeContext().InsertMode && !char.IsControl(e.KeyChar) && textBox.SelectionLength == 0)
							textBox.SelectionLength = Math.Min(1, textBox.TextLength - textBox.SelectionStart);
					};
					// a double click opens the control's wide; the selection's change enables cut and copy
					textBox.DoubleClick += (s, e) => Events.OnWide(ctrl);
					bool selected = false;
					EventHandler selectionChanged = (s, e) =>
					{
						if (selected != textBox.SelectionLength > 0)
							Events.OnEnableCutCopy(ctrl, selected = textBox.SelectionLength > 0);
					};
					textBox.MouseUp += (s, e) => selectionChanged(s, e);
					textBox.KeyUp += (s, e) => selectionChanged(s, e);
					control = textBox;
					break;
				case MgControlType.CTRL_TYPE_BUTTON:
					Button button = new Button { UseMnemonic = !Events.IsSpecialIgnoreButtonFormat() };
					button.Click += (s, e) => Events.OnSelection("1", ctrl, 0, true);
					control = button;
					break;
				case MgControlType.CTRL_TYPE_CHECKBOX:
					// the user's click goes to the runtime as the box's value: 1 checked, 0 not, empty
					// for the third state
					CheckBox checkBox = new CheckBox();
					checkBox.Click += (s, e) => Events.OnSelection(checkBox.CheckState == CheckState.Indeterminate ? "" : checkBox.Checked ? "1" : "0", ctrl, ((MgControlBase)ctrl).getDisplayLine(false), false);
					control = checkBox;
					break;
				case MgControlType.CTRL_TYPE_COMBO_LIST:
					// the user's choice goes to the runtime as the item's index
					ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoCompleteSource = AutoCompleteSource.ListItems };
					combo.SelectionChangeCommitted += (s, e) => Events.OnSelection(combo.SelectedIndex.ToString(), ctrl, ((MgControlBase)ctrl).getDisplayLine(false), false);
					control = combo;
					break;
				case MgControlType.CTRL_TYPE_LIST:
					ListBox list = new ListBox();
					list.Click += (s, e) => Events.OnSelection(list.SelectedIndex.ToString(), ctrl, ((MgControlBase)ctrl).getDisplayLine(false), false);
					control = list;
					break;
				case MgControlType.CTRL_TYPE_TAB:
					TabControl tabControl = new TabControl();
					tabControl.SelectedIndexChanged += (s, e) =>
					{
						if (!_showingChoices)
							Events.OnSelection(tabControl.SelectedIndex.ToString(), ctrl, ((MgControlBase)ctrl).getDisplayLine(false), false);
					};
					control = tabControl;
					break;
				case MgControlType.CTRL_TYPE_RADIO:
					control = new Panel();
					break;
				case MgControlType.CTRL_TYPE_BROWSER:
					// the status text's changes and the page's calls of window.external go to the runtime
					WebBrowser browser = new WebBrowser { ObjectForScripting = new BrowserExternal { Ctrl = ctrl } };
					browser.StatusTextChanged += (s, e) => Events.OnBrowserStatusTxtChange(ctrl, browser.StatusText);
					control = browser;
					break;
				case MgControlType.CTRL_TYPE_TABLE:
					// a column moved is the table's new tab order; a right click on a title asks for
					// the column's filter
					TableView tableView = new TableView { BorderStyle = BorderStyle.FixedSingle };
					tableView.Columns.CollectionChanged += (s, e) =>
					{
						if (e.Action == com.torrimex.util.notifyCollection.NotifyCollectionChangedAction.Move)
							Events.OnTableReorder(ctrl, tableView.Columns.Select(c => ControlOfColumn(ctrl, c)).Where(c => c != null).Select(c => (GuiMgControl)(c.getColumnChildControl() ?? c)).ToList());
					};
					tableView.Header.MouseUp += (s, e) =>
					{
						int xInColumn, idx = e.Button == MouseButtons.Right ? tableView.findColumnByX(e.X, out xInColumn) : -1;
						MgControlBase column = idx >= 0 ? ControlOfColumn(ctrl, tableView.Columns[idx]) : null;
						Rectangle title = idx >= 0 ? tableView.GetColumnRectangle(idx, true) : Rectangle.Empty;
						if (column != null && Manager.EventsManager != null)
							Manager.EventsManager.AddColumnFilterEvent(column, tableView.Columns[idx].Text, title.X, title.Y, title.Width, title.Height);
					};
					control = tableView;
					break;
				case MgControlType.CTRL_TYPE_TREE:
					// the user's selecting, expanding and collapsing of a node go to the runtime; a
					// node the runtime already has so (its own command) raises nothing
					TreeView tree = new TreeView { HideSelection = false };
					tree.AfterSelect += (s, e) => Events.OnTreeNodeSelectChange(ctrl, ((MgControlBase)ctrl).getForm().DisplayLine, ((NodeBase)e.Node.Tag).NodeId);
					tree.AfterExpand += (s, e) => { if (!((NodeBase)e.Node.Tag).Expanded) Events.OnExpand(ctrl, ((NodeBase)e.Node.Tag).NodeId); };
					tree.AfterCollapse += (s, e) => { if (((NodeBase)e.Node.Tag).Expanded) Events.OnCollapse(ctrl, ((NodeBase)e.Node.Tag).NodeId); };
					// a node's label edit begins and ends in the runtime, which reads its text after
					tree.BeforeLabelEdit += (s, e) => Events.OnEditNode(ctrl, ((NodeBase)e.Node.Tag).NodeId);
					tree.AfterLabelEdit += (s, e) => Events.OnEditNodeExit(ctrl, ((NodeBase)e.Node.Tag).NodeId);
					control = tree;
					break;
				case MgControlType.CTRL_TYPE_COLUMN:
					com.torrimex.controls.TableColumn tableColumn = new com.torrimex.controls.TableColumn { Text = Events.Translate(((MgControlBase)ctrl).Text), Width = ((MgControlBase)ctrl).Width };
					if (!Events.ControlFontOrientationSupportCheck())
						tableColumn.FontOrientation = 0;
					// a click on the title asks the runtime to sort by the column, the other way from
					// its sort mark (ascending first)
					tableColumn.ClickHandler += (s, e) =>
					{
						int mark;
						TableView sorted = tableColumn.TableControl as TableView;
						if (Manager.EventsManager != null)
							Manager.EventsManager.AddColumnClickEvent((MgControlBase)ctrl, sorted != null && sorted.SortMarks.TryGetValue(tableColumn, out mark) && mark == 1 ? 2 : 1, tableColumn.Text);
					};
					if (table != null)
						table.Columns.Add(tableColumn);
					ctrl.MapObject = tableColumn;
					return;
				default:
					control = ((MgControlBase)ctrl).GetComputedBooleanProperty(PropInterface.PROP_TYPE_DATAVIEW_CONTROL, false) ? DataViewGrid((MgControlBase)ctrl) : new Label { AutoSize = false };
					break;
			}
			control.Name = ctrl.Name;
			control.Tag = ctrl;
			control.KeyDown += (s, e) =>
			{
				// every key goes to the runtime, which acts on those it maps, and the clipboard keys
				// as cut, copy and paste; the control keeps its own editing, but with the navigation
				// keys the runtime moves the focus itself, and with Alt it runs the mnemonic
				// keys the UI blocks now are dropped; the arrows that a tree takes itself stay with it
				if (Events.ShouldBlockUI())
				{
					e.Handled = e.SuppressKeyPress = true;
					return;
				}
				if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu || control is TreeView && !Events.OnTreeHandleKeyDown(e.KeyCode)
					|| e.KeyCode == Keys.Enter && !Events.ShouldAddEnterAsKey())
					return;
				if (e.KeyData == (Keys.Control | Keys.X) || e.KeyData == (Keys.Shift | Keys.Delete))
					Events.OnCut(ctrl);
				else if (e.KeyData == (Keys.Control | Keys.C) || e.KeyData == (Keys.Control | Keys.Insert))
					Events.OnCopy(ctrl);
				else if (e.KeyData == (Keys.Control | Keys.V) || e.KeyData == (Keys.Shift | Keys.Insert))
					Events.OnPaste(ctrl);
				else if (e.KeyData == (Keys.Control | Keys.Z) || e.KeyData == (Keys.Alt | Keys.Back))
					Events.OnUndo(ctrl);
				else if (e.KeyCode == Keys.Clear)
					Events.OnClear(ctrl);
				else
				{
					Modifiers modifier = e.Shift ? Modifiers.SHIFT : (e.Control ? Modifiers.CTRL : (e.Alt ? Modifiers.ALT : Modifiers.NONE));
					bool handled = Events.OnKeyDown(ctrl.GuiMgForm, ctrl, modifier, (int)e.KeyCode, null, false);
					if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.Alt)
						e.Handled = e.SuppressKeyPress = handled;
				}
			};
			// a click is kept for the last click's functions: where in the control and in the form;
			// a left click parks on the control (a table's on the row and column clicked), but a
			// tree's click the engine skips is told by the tree's selection
			control.MouseDown += (s, e) =>
			{
				if (Events.ShouldBlockMouseEvents(ctrl))
					return;
				Events.OnSaveLastClickInfo(ctrl.GuiMgForm, ctrl.Name, e.X, e.Y, control.Left, control.Top);
				Events.OnSaveLastClickedCtrl(ctrl, ctrl.Name);
				if (e.Button == MouseButtons.Left && !(control is TreeView && Events.CanTreeClickBeSkippedOnMouseDown()))
					ClickOn(ctrl, control as TableView, e.Location);
			};
			control.MouseUp += (s, e) =>
			{
				// the runtime's context menu instead of the control's own
				if (e.Button == MouseButtons.Right && !Events.ShouldBlockMouseEvents(ctrl) && Events.OnBeforeContextMenu(ctrl, 0, false))
					Events.OnOpenContextMenu(ctrl, ctrl.GuiMgForm, e.X, e.Y, 0);
			};
			// the runtime's context menu, when the control or its form names one, instead of the
			// control's own (a text box's cut, copy and paste)
			if (((MgControlBase)ctrl).getContextMenuNumber() > 0)
				control.ContextMenu = new ContextMenu();
			control.PreviewKeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Tab)
					e.IsInputKey = true;
			};
			control.GotFocus += (s, e) => Events.OnFocus(ctrl, ((MgControlBase)ctrl).getDisplayLine(false), false);
			// the control parked on that is hidden or disabled is left for the next one (not a
			// column's editor, which is hidden when left)
			EventHandler parkableChanged = (s, e) =>
			{
				if ((!control.Visible || !control.Enabled) && cell == null && ((MgControlBase)ctrl).getForm().getTask().getLastParkedCtrl() == ctrl)
					Events.OnNonParkableLastParkedCtrl(ctrl);
			};
			control.VisibleChanged += parkableChanged;
			control.EnabledChanged += parkableChanged;
			// a drop keeps its data and point for the Drop functions of expressions, and the runtime
			// hears of it as of the core's drop request
			control.AllowDrop = true;
			control.DragEnter += (s, e) => e.Effect = e.AllowedEffect & DragDropEffects.Copy;
			control.DragDrop += (s, e) =>
			{
				Manager.SetDropData(e.Data, control.PointToClient(new Point(e.X, e.Y)));
				if (Manager.EventsManager != null)
					Manager.EventsManager.addInternalEvent((MgControlBase)ctrl, ((MgControlBase)ctrl).getDisplayLine(false), (int)EventType.EVENT_DROP);
			};
			if (cell != null)
			{
				cell.Editor = control;
				control.Visible = false;
				control.Leave += (s, e) => cell.Leave();
				table.Cells.Add(cell);
				table.Controls.Add(control);
				return;
			}
			ctrl.MapObject = control;
			if (window != null)
				window.Controls.Add(control);
		}
	}
}
