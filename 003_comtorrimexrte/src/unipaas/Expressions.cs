// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the GUI-side functions the core's expressions call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.util;
using com.torrimex.util;

namespace com.torrimex.unipaas.management.exp
{
	/// <summary>
	/// Evaluates the expression functions that need the GUI: control names, sizes and texts,
	/// focus moves, the status bar, the browser, drag and drop, the file dialogs, the colors and
	/// fonts tables, .NET objects.
	/// </summary>
	public abstract class GuiExpressionEvaluator
	{
		/// <summary>
		/// A value of an expression: its storage type and its value in the matching member.
		/// </summary>
		public class ExpVal
		{
			public StorageAttribute Attr { get; set; }
			public bool IsNull { get; set; }
			public string StrVal { get; set; }
			public bool BoolVal { get; set; }
			public NUM_TYPE MgNumVal { get; set; }
			public dotnet.DNMemberInfo DnMemberInfo { get; set; }

			public ExpVal()
			{
				Attr = StorageAttribute.NONE;
			}

			public ExpVal(StorageAttribute attr, bool isNull, string mgVal)
			{
				Init(attr, isNull, mgVal);
			}

			/// <summary>
			/// Sets the value from its stored (magic) text.
			/// </summary>
			public void Init(StorageAttribute attr, bool isNull, string mgVal)
			{
				Attr = attr;
				IsNull = isNull;
				switch (attr)
				{
					case StorageAttribute.NUMERIC:
					case StorageAttribute.DATE:
					case StorageAttribute.TIME:
						MgNumVal = isNull || string.IsNullOrEmpty(mgVal) ? null : new NUM_TYPE(mgVal);
						break;
					case StorageAttribute.BOOLEAN:
						BoolVal = mgVal == "1";
						break;
					default:
						StrVal = mgVal;
						break;
				}
			}

			/// <summary>
			/// The stored (magic) text of the value.
			/// </summary>
			public string ToMgVal()
			{
				switch (Attr)
				{
					case StorageAttribute.NUMERIC:
					case StorageAttribute.DATE:
					case StorageAttribute.TIME:
						return MgNumVal != null ? MgNumVal.ToString() : null;
					case StorageAttribute.BOOLEAN:
						return BoolVal ? "1" : "0";
					default:
						return StrVal;
				}
			}
		}

		public TaskBase ExpTask { get; set; }

		#region runtime part
		protected abstract ExpVal GetItemVal(int itmIdx);
		protected abstract void SetItemVal(int itmIdx, object valueToSet);
		protected abstract bool IsParallel(TaskBase task);
		protected abstract ITask GetLastFocusedTask();
		protected abstract List<MgFormBase> GetTopMostForms(long contextID);
		protected abstract bool HandleControlGoto(ITask ctrlTask, MgControlBase ctrl, int rowNo);
		protected abstract string Translate(string name);
		protected abstract void EditGet(MgControlBase ctrl, ref ExpVal resVal);
		#endregion

		#region helpers
		protected static void SetNull(ExpVal resVal, StorageAttribute attr)
		{
			resVal.Init(attr, true, null);
		}

		protected static void SetVal(ExpVal resVal, StorageAttribute attr, string mgVal, object expectedType)
		{
			resVal.Init(attr, mgVal == null, mgVal);
		}

		private static void SetNumber(ExpVal resVal, int value)
		{
			resVal.Init(StorageAttribute.NUMERIC, false, value.ToString(CultureInfo.InvariantCulture));
		}

		private static void SetBool(ExpVal resVal, bool value)
		{
			resVal.Attr = StorageAttribute.BOOLEAN;
			resVal.IsNull = false;
			resVal.BoolVal = value;
		}

		private static void SetString(ExpVal resVal, string value)
		{
			resVal.Init(StorageAttribute.ALPHA, false, value ?? string.Empty);
		}

		protected string exp_build_string(ExpVal val)
		{
			return val == null || val.IsNull ? string.Empty : (val.StrVal ?? val.ToMgVal() ?? string.Empty);
		}

		private static int IntOf(ExpVal val)
		{
			return val == null || val.MgNumVal == null ? 0 : val.MgNumVal.NUM_2_LONG();
		}

		/// <summary>
		/// The control a name (or, when empty, the last parked control) refers to, in the task of
		/// the evaluation.
		/// </summary>
		private MgControlBase FindControl(ExpVal ctrlName)
		{
			string name = exp_build_string(ctrlName).TrimEnd();
			ITask lastFocused = GetLastFocusedTask();
			TaskBase task = ExpTask ?? (TaskBase)lastFocused;
			if (task == null || task.getForm() == null)
				return null;
			if (name.Length == 0)
				return task.getLastParkedCtrl();
			return task.getForm().getCtrl(name);
		}

		/// <summary>
		/// Converts the value to the given storage type.
		/// </summary>
		protected void ConvertExpVal(ExpVal val, StorageAttribute attr)
		{
			if (val.Attr == attr || val.IsNull)
			{
				val.Attr = attr;
				return;
			}
			string text = val.ToMgVal();
			if (attr == StorageAttribute.NUMERIC)
			{
				decimal number;
				val.Init(attr, false, decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number.ToString(CultureInfo.InvariantCulture) : "0");
			}
			else if (attr == StorageAttribute.BOOLEAN)
				SetBool(val, text == "1" || "true".Equals(text, StringComparison.OrdinalIgnoreCase));
			else
				val.Init(attr, false, text);
		}

		/// <summary>
		/// The value the control shows, as stored for its type.
		/// </summary>
		protected void GetValidatedMgValue(MgControlBase ctrl, ref ExpVal resVal)
		{
			string text = Manager.GetCtrlVal(ctrl);
			ValidationDetails details;
			if (ctrl.ValidateValue(text, out details))
				SetVal(resVal, ctrl.DataType, details.getIsNull() ? null : ctrl.getMgValue(text), null);
			else
				SetNull(resVal, ctrl.DataType);
		}
		#endregion

		#region controls
		protected void eval_op_ctrl_name(ExpVal resVal)
		{
			RuntimeContextBase context = Manager.GetCurrentRuntimeContext();
			SetString(resVal, context != null ? context.LastClickedCtrlName : null);
		}

		protected void eval_op_last_parked(ExpVal resVal, ExpVal generation)
		{
			ITask task = GetLastFocusedTask();
			MgControlBase ctrl = task != null ? ((TaskBase)task).getLastParkedCtrl() : null;
			SetString(resVal, ctrl != null ? ctrl.Name : null);
		}

		/// <summary>
		/// EditGet: the value being typed in the parked control.
		/// </summary>
		protected void eval_op_editget(ExpVal resVal)
		{
			ITask task = GetLastFocusedTask();
			MgControlBase ctrl = task != null ? ((TaskBase)task).getLastParkedCtrl() : null;
			if (ctrl == null)
				SetNull(resVal, StorageAttribute.ALPHA);
			else
				EditGet(ctrl, ref resVal);
		}

		/// <summary>
		/// EditSet: shows the value in the parked control; true when there was one.
		/// </summary>
		protected void eval_op_editset(ExpVal value, ExpVal resVal)
		{
			ITask task = GetLastFocusedTask();
			MgControlBase ctrl = task != null ? ((TaskBase)task).getLastParkedCtrl() : null;
			if (ctrl != null)
			{
				ctrl.SetAndRefreshDisplayValue(value.ToMgVal(), value.IsNull, true);
				ctrl.ModifiedByUser = true;
				Commands.beginInvoke();
			}
			SetBool(resVal, ctrl != null);
		}

		/// <summary>
		/// X, Y, width or height of a named control, in pixels.
		/// </summary>
		protected void GetCtrlSize(ExpVal resVal, ExpVal ctrlName, ExpVal generation, int opcode)
		{
			MgControlBase ctrl = FindControl(ctrlName);
			int value = 0;
			if (ctrl != null)
			{
				if (opcode == OpCode.OP_CTRL_X) value = ctrl.X;
				else if (opcode == OpCode.OP_CTRL_Y) value = ctrl.Y;
				else if (opcode == OpCode.OP_CTRL_WIDTH || opcode == OpCode.OP_CTRL_CLIENT_WIDTH) value = ctrl.Width;
				else value = ctrl.Height;
			}
			SetNumber(resVal, value);
		}

		protected void eval_op_gotoCtrl(ExpVal ctrlName, ExpVal rowNo, ExpVal generation, ExpVal resVal)
		{
			MgControlBase ctrl = FindControl(ctrlName);
			SetBool(resVal, ctrl != null && HandleControlGoto(ctrl.getForm().getTask(), ctrl, IntOf(rowNo)));
		}

		protected void eval_op_statusbar_set_text(ExpVal resVal, ExpVal text)
		{
			ITask task = GetLastFocusedTask();
			MgFormBase form = task != null ? ((TaskBase)task).getForm() : null;
			if (form != null)
				form.UpdateStatusBar(0, exp_build_string(text), false);
			SetBool(resVal, form != null);
		}

		/// <summary>
		/// The form a name refers to among the top-most forms of the evaluation's context; when the
		/// name is empty, the top-most form of the evaluation's task.
		/// </summary>
		private MgFormBase FindForm(ExpVal formName)
		{
			string name = exp_build_string(formName).TrimEnd();
			TaskBase task = ExpTask ?? (TaskBase)GetLastFocusedTask();
			if (task == null || name.Length == 0)
				return task != null ? task.getTopMostForm() : null;
			return GetTopMostForms(task.ContextID).Find(form => name.Equals(form.Name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The window of a control or form, after the GUI commands queued.
		/// </summary>
		private static Control WindowOf(GuiMgControl ctrl, GuiMgForm form)
		{
			Commands.invoke();
			return (ctrl != null ? ctrl.MapObject : form != null ? form.MapObject : null) as Control;
		}

		/// <summary>
		/// Runs the function on the text box of the parked control, on the GUI thread; false when
		/// the control is no text box.
		/// </summary>
		private bool OnParkedTextBox(Action<TextBox> function)
		{
			TextBox textBox = WindowOf(FindControl(null), null) as TextBox;
			if (textBox != null)
				GuiThread.Invoke(() => function(textBox), true);
			return textBox != null;
		}

		/// <summary>
		/// FormStateClear(form): the size kept for the form is dropped; true when there was one.
		/// </summary>
		protected void eval_op_formStateClear(ExpVal formName, ExpVal resVal)
		{
			MgFormBase form = FindForm(formName);
			SetBool(resVal, FormUserState.GetInstance().Remove(form != null ? form.Name : exp_build_string(formName).TrimEnd()));
		}

		/// <summary>
		/// CtrlsRetainClear(form, control): the places the designer gave the control (every control
		/// when none is named) are no longer kept for the form; true when some were.
		/// </summary>
		protected void eval_op_ControlsPersistencyClear(ExpVal formName, ExpVal ctrlName, ExpVal resVal)
		{
			MgFormBase form = FindForm(formName);
			string name = exp_build_string(ctrlName).TrimEnd();
			int cleared = form == null ? 0 : form.DesignerInfoDictionary.Keys.Where(ctrl => name.Length == 0 || name.Equals(ctrl.Name, StringComparison.OrdinalIgnoreCase)).ToList()
				.Count(ctrl => form.DesignerInfoDictionary.Remove(ctrl));
			SetBool(resVal, cleared > 0);
		}

		/// <summary>
		/// The last click in the context: 189 and 190 its X and Y in the form, 191 and 192 in the
		/// control clicked.
		/// </summary>
		protected void eval_op_lastclick(ExpVal resVal, int opcode)
		{
			RuntimeContextBase context = Manager.GetCurrentRuntimeContext();
			SetNumber(resVal, new[] { context.LastClickX, context.LastClickY, context.LastClickCtrlX, context.LastClickCtrlY }[opcode - 189]);
		}

		/// <summary>
		/// CaretPosGet: where the caret of the parked text box is, from 1; 0 when it is none.
		/// </summary>
		protected void eval_op_caretPosGet(ExpVal resVal)
		{
			int position = 0;
			OnParkedTextBox(textBox => position = textBox.SelectionStart + 1);
			SetNumber(resVal, position);
		}

		/// <summary>
		/// MarkText(start, length): marks the text of the parked text box from start (from 1).
		/// </summary>
		protected void eval_op_markText(ExpVal start, ExpVal len, ExpVal resVal)
		{
			SetBool(resVal, OnParkedTextBox(textBox => textBox.Select(Math.Max(0, IntOf(start) - 1), Math.Max(0, IntOf(len)))));
		}

		protected void eval_op_markedTextGet(ExpVal resVal)
		{
			string marked = null;
			OnParkedTextBox(textBox => marked = textBox.SelectedText);
			if (string.IsNullOrEmpty(marked))
				SetNull(resVal, StorageAttribute.ALPHA);
			else
				SetString(resVal, marked);
		}

		/// <summary>
		/// MarkedTextSet(text): the text takes the place of the marked text of the parked text box;
		/// true when some was marked.
		/// </summary>
		protected void eval_op_markedTextSet(ExpVal text, ExpVal resVal)
		{
			bool marked = false;
			OnParkedTextBox(textBox =>
			{
				marked = textBox.SelectionLength > 0;
				if (marked)
					textBox.SelectedText = exp_build_string(text);
			});
			SetBool(resVal, marked);
		}

		/// <summary>
		/// SetCrsr(cursor): the mouse cursor over the evaluation's form: 1 default, 2 wait, 3 cross,
		/// 4 I-beam, 5 hand, 6 no, 7 size all (this build's numbering).
		/// </summary>
		protected void eval_op_setcrsr(ExpVal resVal, ExpVal cursor)
		{
			Cursor[] cursors = { Cursors.Default, Cursors.WaitCursor, Cursors.Cross, Cursors.IBeam, Cursors.Hand, Cursors.No, Cursors.SizeAll };
			Control window = WindowOf(null, FindForm(null));
			bool set = window != null && IntOf(cursor) >= 1 && IntOf(cursor) <= cursors.Length;
			if (set)
				GuiThread.Invoke(() => window.Cursor = cursors[IntOf(cursor) - 1], true);
			SetBool(resVal, set);
		}

		protected void eval_op_setwindow_focus(ExpVal formName, ExpVal resVal)
		{
			MgFormBase form = FindForm(formName);
			Commands.ActivateForm(form);
			SetBool(resVal, form != null);
		}

		/// <summary>
		/// The window handles of a form and a control by their names.
		/// </summary>
		protected void eval_op_formhandle(ExpVal resVal, ExpVal formName)
		{
			Control window = WindowOf(null, FindForm(formName));
			SetNumber(resVal, window != null ? GuiThread.Invoke(() => window.Handle.ToInt32()) : 0);
		}

		protected void eval_op_ctrlhandle(ExpVal resVal, ExpVal ctrlName)
		{
			Control window = WindowOf(FindControl(ctrlName), null);
			SetNumber(resVal, window != null ? GuiThread.Invoke(() => window.Handle.ToInt32()) : 0);
		}

		/// <summary>
		/// WinBox(form, X Y W or H): the left, top, width or height of the form's window.
		/// </summary>
		protected void eval_op_win_box(ExpVal resVal, ExpVal formName, ExpVal side)
		{
			Control window = WindowOf(null, FindForm(formName));
			string letter = exp_build_string(side).Trim().ToUpperInvariant();
			int index = letter.Length == 1 ? "XYWH".IndexOf(letter) : -1;
			SetNumber(resVal, window != null && index >= 0 ? GuiThread.Invoke(() => new[] { window.Left, window.Top, window.Width, window.Height }[index]) : 0);
		}

		/// <summary>
		/// The window of the evaluation's form minimized (193), maximized (194) or restored (195).
		/// </summary>
		protected bool SetWindowState(int opcode)
		{
			Form window = WindowOf(null, FindForm(null)) as Form;
			if (window != null)
				GuiThread.Invoke(() => window.WindowState = new[] { FormWindowState.Minimized, FormWindowState.Maximized, FormWindowState.Normal }[opcode - 193], true);
			return window != null;
		}

		/// <summary>
		/// ReloadImage(file): true when the file holds an image, read again.
		/// </summary>
		protected void ReloadImage(string fileName, ExpVal resVal)
		{
			string path = Translate((fileName ?? string.Empty).TrimEnd());
			bool loaded = System.IO.File.Exists(path);
			try
			{
				if (loaded)
					System.Drawing.Image.FromFile(path).Dispose();
			}
			catch (Exception ex) when (ex is OutOfMemoryException || ex is ArgumentException)
			{
				// not an image
				loaded = false;
			}
			SetBool(resVal, loaded);
		}

		/// <summary>
		/// ZimeRead: what the input method typed in the parked text box, its text.
		/// </summary>
		protected void eval_op_zimeread(ExpVal resVal)
		{
			string text = null;
			if (OnParkedTextBox(textBox => text = textBox.Text))
				SetString(resVal, text);
			else
				SetNull(resVal, StorageAttribute.ALPHA);
		}

		/// <summary>
		/// WinHelp(file, command, key): the help file shown, as the help callbacks show it.
		/// </summary>
		protected void eval_op_win_help(ExpVal file, ExpVal command, ExpVal key, ExpVal resVal)
		{
			string path = Translate(exp_build_string(file).TrimEnd());
			if (path.Length > 0)
				Manager.ShowWindowHelp(path, (HelpCommand)IntOf(command), exp_build_string(key).TrimEnd());
			SetBool(resVal, path.Length > 0);
		}
		protected void eval_op_PixelsToFormUnits(ExpVal value, ExpVal isX, ExpVal resVal) { SetNumber(resVal, IntOf(value)); }
		protected void eval_op_FormUnitsToPixels(ExpVal value, ExpVal isX, ExpVal resVal) { SetNumber(resVal, IntOf(value)); }

		/// <summary>
		/// ColorSet(number, foreground, background): the entry of the colors table.
		/// </summary>
		protected void eval_op_ColorSet(ExpVal number, ExpVal fore, ExpVal back, ExpVal resVal)
		{
			int idx = IntOf(number);
			if (idx > 0)
				Manager.GetColorsTable().setEntry(idx, IntOf(fore) + "," + IntOf(back));
			SetBool(resVal, idx > 0);
		}

		/// <summary>
		/// FontSet(number, name, size, script, orientation, bold, italic, strike, underline): the
		/// entry of the fonts table.
		/// </summary>
		protected void eval_op_FontSet(ExpVal number, ExpVal name, ExpVal size, ExpVal script, ExpVal orientation, ExpVal bold, ExpVal italic, ExpVal strike, ExpVal underline, ExpVal resVal)
		{
			int idx = IntOf(number);
			if (idx > 0)
				Manager.GetFontsTable().setEntry(idx, string.Join(",", exp_build_string(name).TrimEnd(), IntOf(size).ToString(), IntOf(script).ToString(), IntOf(orientation).ToString(),
					bold.BoolVal ? "1" : "0", italic.BoolVal ? "1" : "0", strike.BoolVal ? "1" : "0", underline.BoolVal ? "1" : "0"));
			SetBool(resVal, idx > 0);
		}

		protected void eval_op_GetDropMouseX(ExpVal resVal) { SetNumber(resVal, Manager.DropPoint.X); }
		protected void eval_op_GetDropMouseY(ExpVal resVal) { SetNumber(resVal, Manager.DropPoint.Y); }

		/// <summary>
		/// The web browser a named control shows, null when it is none.
		/// </summary>
		private WebBrowser BrowserOf(ExpVal ctrlName)
		{
			MgControlBase ctrl = FindControl(ctrlName);
			return ctrl != null ? ctrl.MapObject as WebBrowser : null;
		}

		protected void eval_op_browserGetContent(ExpVal resVal, ExpVal ctrlName)
		{
			WebBrowser browser = BrowserOf(ctrlName);
			if (browser == null)
				SetNull(resVal, StorageAttribute.ALPHA);
			else
				SetString(resVal, GuiThread.Invoke(() => browser.DocumentText));
		}

		protected void eval_op_browserSetContent(ExpVal resVal, ExpVal ctrlName, ExpVal text)
		{
			WebBrowser browser = BrowserOf(ctrlName);
			if (browser != null)
				GuiThread.Invoke(() => browser.DocumentText = exp_build_string(text), true);
			SetBool(resVal, browser != null);
		}

		/// <summary>
		/// Runs a script function of the page the browser shows, with the comma separated arguments.
		/// </summary>
		protected void eval_op_browserExecute_DO(ExpVal resVal, ExpVal ctrlName, ExpVal method, ExpVal args, string methodType)
		{
			WebBrowser browser = BrowserOf(ctrlName);
			object result = null;
			if (browser != null)
				result = GuiThread.Invoke(() => browser.Document != null
					? browser.Document.InvokeScript(exp_build_string(method).TrimEnd(), exp_build_string(args).Split(','))
					: null);
			SetBool(resVal, result != null);
		}

		/// <summary>
		/// ClientFileOpenDlg(caption, folder, filter, must exist, several): the chosen file(s), ""
		/// when cancelled.
		/// </summary>
		protected void eval_op_fileopen_dlg(ExpVal resVal, ExpVal caption, ExpVal dir, ExpVal filter, ExpVal checkExist, ExpVal multiSelect)
		{
			SetString(resVal, Commands.fileOpenDialogBox(exp_build_string(caption), Translate(exp_build_string(dir).TrimEnd()), "",
				exp_build_string(filter), checkExist.BoolVal, multiSelect.BoolVal));
		}

		/// <summary>
		/// ClientFileSaveDlg(caption, folder, filter, default extension, confirm overwrite).
		/// </summary>
		protected void eval_op_filesave_dlg(ExpVal resVal, ExpVal caption, ExpVal dir, ExpVal filter, ExpVal defaultExt, ExpVal overwritePrompt)
		{
			SetString(resVal, Commands.fileSaveDialogBox(exp_build_string(caption), Translate(exp_build_string(dir).TrimEnd()),
				exp_build_string(filter), exp_build_string(defaultExt).TrimEnd(), overwritePrompt.BoolVal));
		}

		/// <summary>
		/// ClientDirDlg(description, folder, new folder button).
		/// </summary>
		protected void eval_op_client_dir_dlg(ExpVal description, ExpVal dir, ExpVal showNewFolder, ExpVal resVal)
		{
			SetString(resVal, Commands.folderDialogBox(exp_build_string(description), Translate(exp_build_string(dir).TrimEnd()), showNewFolder.BoolVal));
		}

		/// <summary>
		/// The data formats of DragSetData() and the Drop functions by number (1 text, 2 OEM text,
		/// 3 RTF, 4 HTML, 5 hyperlink, 6 file list); another number takes the user format's name.
		/// </summary>
		private static readonly string[] DropFormats = { DataFormats.Text, DataFormats.OemText, DataFormats.Rtf, DataFormats.Html, "UniformResourceLocator", DataFormats.FileDrop };

		private static string DataFormatOf(ExpVal format, ExpVal userFormat)
		{
			int number = IntOf(format);
			if (number >= 1 && number <= DropFormats.Length)
				return DropFormats[number - 1];
			string name = userFormat != null ? (userFormat.StrVal ?? string.Empty).TrimEnd() : string.Empty;
			return name.Length > 0 ? name : null;
		}

		public static void eval_op_DragSetData(ExpVal resVal, ExpVal data, ExpVal format, ExpVal userFormat)
		{
			string dataFormat = DataFormatOf(format, userFormat);
			if (dataFormat == DataFormats.FileDrop)
				Manager.DragData.SetData(dataFormat, (data.StrVal ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			else if (dataFormat != null)
				Manager.DragData.SetData(dataFormat, data.IsNull ? string.Empty : data.StrVal ?? data.ToMgVal());
			SetBool(resVal, dataFormat != null);
		}

		/// <summary>
		/// DragSetCursor: the cursor file (the second operand, which the engine translates) shown
		/// while dragging.
		/// </summary>
		public static void eval_op_DragSetCursor(ExpVal resVal, ExpVal cursorType, ExpVal fileName)
		{
			string file = (fileName.StrVal ?? string.Empty).TrimEnd();
			bool set = System.IO.File.Exists(file);
			if (set)
				Manager.SetDragCursor(file);
			SetBool(resVal, set);
		}

		public static void eval_op_DropFormat(ExpVal resVal, ExpVal format, ExpVal userFormat)
		{
			string dataFormat = DataFormatOf(format, userFormat);
			SetBool(resVal, dataFormat != null && Manager.DropData != null && Manager.DropData.GetDataPresent(dataFormat));
		}

		public static void eval_op_DropGetData(ExpVal resVal, ExpVal format, ExpVal userFormat)
		{
			string dataFormat = DataFormatOf(format, userFormat);
			object data = dataFormat != null && Manager.DropData != null ? Manager.DropData.GetData(dataFormat) : null;
			if (data == null)
				SetNull(resVal, StorageAttribute.ALPHA);
			else
				SetString(resVal, data is string[] ? string.Join(",", (string[])data) : data.ToString());
		}
		#endregion

		#region .NET
		// Operands: a .NET value is a DOTNET operand; a type is an assembly's hash code and a type
		// name (or, for DNEnum and DNCast, a DOTNET Type or a type name); members go by name, case
		// ignored. A failure leaves a null result and is kept for DNException().
		private const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;

		/// <summary>
		/// Runs a .NET operation; its failure is kept in the context's DNException.
		/// </summary>
		private void RunDotNet(ExpVal resVal, Func<object> operation)
		{
			RuntimeContextBase context = Manager.GetCurrentRuntimeContext();
			context.DNException.set(null);
			try
			{
				SetDotNet(resVal, operation());
			}
			catch (Exception ex)
			{
				context.DNException.set(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
				SetNull(resVal, StorageAttribute.DOTNET);
			}
		}

		private static void SetDotNet(ExpVal resVal, object value)
		{
			dotnet.DNMemberInfo member = value as dotnet.DNMemberInfo ?? new dotnet.DNMemberInfo(value);
			resVal.Init(StorageAttribute.DOTNET, member.value == null, null);
			resVal.DnMemberInfo = member;
		}

		/// <summary>
		/// The .NET value of an operand, converted to the type asked for.
		/// </summary>
		private static object DotNetOf(ExpVal val, Type type)
		{
			if (val.Attr == StorageAttribute.DOTNET)
				return val.DnMemberInfo != null ? val.DnMemberInfo.value : null;
			if (val.IsNull)
				return null;
			if (type == null || type == typeof(object))
				type = val.Attr == StorageAttribute.NUMERIC ? typeof(decimal) : val.Attr == StorageAttribute.BOOLEAN ? typeof(bool) : typeof(string);
			return dotnet.DNConvert.convertMagicToDotNet(val.StrVal ?? val.ToMgVal(), val.Attr, type);
		}

		private Type TypeOf(ExpVal assembly, ExpVal typeName)
		{
			string name = exp_build_string(typeName).TrimEnd();
			Type type = ReflectionServices.GetType(IntOf(assembly), name);
			if (type == null)
				throw new TypeLoadException("no type " + name);
			return type;
		}

		private Type TypeOf(ExpVal type)
		{
			return DotNetOf(type, null) as Type ?? TypeOf(null, type);
		}

		/// <summary>
		/// The value of a field or property of the object (null object: a static one of the type),
		/// with the member, for DNSet.
		/// </summary>
		private static dotnet.DNMemberInfo MemberValue(Type type, object obj, string name)
		{
			MemberInfo member = ReflectionServices.GetMemeberInfo(type, name.TrimEnd(), obj == null);
			object value;
			if (member is FieldInfo)
				value = ((FieldInfo)member).GetValue(obj);
			else if (member is PropertyInfo)
				value = ((PropertyInfo)member).GetValue(obj, null);
			else
				throw new MissingMemberException(type.Name, name);
			return new dotnet.DNMemberInfo(value) { memberInfo = member, parent = obj };
		}

		/// <summary>
		/// Calls the method (or constructor) that takes the arguments: first one whose parameters
		/// take them as they are, else one they convert to.
		/// </summary>
		private static object Invoke(IEnumerable<MethodBase> candidates, object obj, ExpVal[] args, int first)
		{
			for (int pass = 0; pass < 2; pass++)
				foreach (MethodBase method in candidates)
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length != args.Length - first)
						continue;
					object[] values = new object[parameters.Length];
					try
					{
						for (int i = 0; i < parameters.Length; i++)
						{
							Type type = parameters[i].ParameterType;
							values[i] = DotNetOf(args[first + i], pass == 0 ? null : type);
							if (values[i] != null && !type.IsInstanceOfType(values[i]))
								throw new InvalidCastException();
						}
					}
					catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
					{
						continue;
					}
					return method is ConstructorInfo ? ((ConstructorInfo)method).Invoke(values) : method.Invoke(obj, values);
				}
			throw new MissingMethodException("no method taking " + (args.Length - first) + " arguments");
		}

		private static IEnumerable<MethodBase> MethodsOf(Type type, string name, BindingFlags kind)
		{
			foreach (MethodInfo method in type.GetMethods(AnyMember | kind))
				if (string.Equals(method.Name, name.TrimEnd(), StringComparison.OrdinalIgnoreCase))
					yield return method;
		}

		protected void eval_op_dn_member(ExpVal resVal, ExpVal obj, ExpVal member, ExpVal c)
		{
			RunDotNet(resVal, () => { object o = DotNetOf(obj, null); return MemberValue(o.GetType(), o, exp_build_string(member)); });
		}

		protected void eval_op_dn_static_member(ExpVal resVal, ExpVal assembly, ExpVal typeName, ExpVal member)
		{
			RunDotNet(resVal, () => MemberValue(TypeOf(assembly, typeName), null, exp_build_string(member)));
		}

		/// <summary>
		/// DNMethod: the object, the method's name, its arguments.
		/// </summary>
		protected void eval_op_dn_method(ExpVal resVal, ExpVal[] args)
		{
			RunDotNet(resVal, () => { object o = DotNetOf(args[0], null); return Invoke(MethodsOf(o.GetType(), exp_build_string(args[1]), BindingFlags.Instance), o, args, 2); });
		}

		/// <summary>
		/// DNStaticMethod: the assembly, the type, the method's name, its arguments.
		/// </summary>
		protected void eval_op_dn_static_method(ExpVal resVal, ExpVal[] args)
		{
			RunDotNet(resVal, () => Invoke(MethodsOf(TypeOf(args[0], args[1]), exp_build_string(args[2]), BindingFlags.Static), null, args, 3));
		}

		/// <summary>
		/// DNCtor: the assembly, the type, the constructor's arguments.
		/// </summary>
		protected void eval_op_dn_ctor(ExpVal resVal, ExpVal[] args)
		{
			RunDotNet(resVal, () =>
			{
				Type type = TypeOf(args[0], args[1]);
				return args.Length == 2 && type.IsValueType ? Activator.CreateInstance(type) : Invoke(type.GetConstructors(), null, args, 2);
			});
		}

		/// <summary>
		/// DNArrayCtor: the assembly, the element type, the length of each dimension.
		/// </summary>
		protected void eval_op_dn_array_ctor(ExpVal resVal, ExpVal[] args)
		{
			RunDotNet(resVal, () => Array.CreateInstance(TypeOf(args[0], args[1]), args.Skip(2).Select(IntOf).ToArray()));
		}

		/// <summary>
		/// DNArrayElement: the array, the index in each dimension.
		/// </summary>
		protected void eval_op_dn_array_element(ExpVal resVal, ExpVal[] args)
		{
			RunDotNet(resVal, () => ((Array)DotNetOf(args[0], null)).GetValue(args.Skip(1).Select(IntOf).ToArray()));
		}

		/// <summary>
		/// DNIndexer: the object and the indexer's arguments.
		/// </summary>
		protected void eval_op_dn_indexer(ExpVal resVal, ExpVal[] args)
		{
			RunDotNet(resVal, () =>
			{
				object o = DotNetOf(args[0], null);
				return Invoke(o.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == args.Length - 1).Select(p => p.GetGetMethod()), o, args, 1);
			});
		}

		protected void eval_op_dn_prop_get(ExpVal resVal, ExpVal obj, ExpVal member, ExpVal c)
		{
			eval_op_dn_member(resVal, obj, member, c);
		}

		protected void eval_op_dn_static_prop_get(ExpVal resVal, ExpVal assembly, ExpVal typeName, ExpVal member)
		{
			eval_op_dn_static_member(resVal, assembly, typeName, member);
		}

		protected void eval_op_dn_enum(ExpVal resVal, ExpVal type, ExpVal name)
		{
			RunDotNet(resVal, () => Enum.Parse(TypeOf(type), exp_build_string(name).TrimEnd(), true));
		}

		/// <summary>
		/// DNCast: the value as the type (converted when it is a simple value).
		/// </summary>
		protected void eval_op_dn_cast(ExpVal resVal, ExpVal value, ExpVal type)
		{
			RunDotNet(resVal, () =>
			{
				Type target = TypeOf(type);
				object o = DotNetOf(value, target);
				if (o == null || target.IsInstanceOfType(o))
					return o;
				if (o is IConvertible)
					return Convert.ChangeType(o, target, CultureInfo.InvariantCulture);
				throw new InvalidCastException(o.GetType() + " is no " + target);
			});
		}

		/// <summary>
		/// DNSet: the value into the object's field or property.
		/// </summary>
		protected void eval_op_dn_set(ExpVal resVal, ExpVal target, ExpVal value)
		{
			RunDotNet(resVal, () =>
			{
				dotnet.DNMemberInfo member = target.DnMemberInfo;
				if (member == null || member.memberInfo == null)
					throw new ArgumentException("no member to set");
				if (member.memberInfo is FieldInfo)
					ReflectionServices.SetFieldValue((FieldInfo)member.memberInfo, member.parent, DotNetOf(value, ((FieldInfo)member.memberInfo).FieldType));
				else
					ReflectionServices.SetPropertyValue((PropertyInfo)member.memberInfo, member.parent, null, DotNetOf(value, ((PropertyInfo)member.memberInfo).PropertyType));
				return DotNetOf(value, null);
			});
		}

		/// <summary>
		/// DataViewToDNDataTable(generation, variables, column names): the task's data view, as the
		/// core writes it in XML, read into a DataTable whose columns take the names given.
		/// </summary>
		protected void eval_op_dataview_to_dn_datatable(ExpVal resVal, ExpVal generation, ExpVal variables, ExpVal columnNames)
		{
			RunDotNet(resVal, () =>
			{
				string content = Events.GetDataViewContent(ExpTask, IntOf(generation), exp_build_string(variables).TrimEnd(), DataViewOutputType.DataTable);
				System.Data.DataSet data = new System.Data.DataSet();
				if (!string.IsNullOrEmpty(content))
					data.ReadXml(new System.IO.StringReader(content));
				System.Data.DataTable table = data.Tables.Count > 0 ? data.Tables[0] : new System.Data.DataTable();
				string[] names = exp_build_string(columnNames).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < names.Length && i < table.Columns.Count; i++)
					table.Columns[i].ColumnName = names[i].Trim();
				return table;
			});
		}

		protected void eval_op_dntype(ExpVal resVal, ExpVal assembly, ExpVal typeName)
		{
			RunDotNet(resVal, () => TypeOf(assembly, typeName));
		}

		protected void eval_op_dn_exception(ExpVal resVal)
		{
			SetDotNet(resVal, Manager.GetCurrentRuntimeContext().DNException.get());
		}

		protected void eval_op_dn_exception_occured(ExpVal resVal)
		{
			SetBool(resVal, Manager.GetCurrentRuntimeContext().DNException.get() != null);
		}
		#endregion
	}
}
