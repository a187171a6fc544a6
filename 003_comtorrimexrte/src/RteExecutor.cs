/*
 * Turns calls that arrive through RteExecutorEndpoint, some of them carrying native pointers, into
 * work on tasks, forms, controls, menus, trees, timers, print preview and .NET objects.
 * RegisterHandlers binds each method here to the endpoint as a delegate. Most methods look a task
 * up by ID through RTEmanager.TasksManager, turn the 1-based ditIdx into a 0-based control index,
 * and act on that control or its form. GUI work is queued with Commands.addAsync and sent with
 * Commands.beginInvoke, so a method that only queues relies on a later flush. Focus and error
 * state is shared through each context's RuntimeContext and through TasksManager.LastFocusedTask,
 * and most .NET helpers log non-DNException failures with their stack trace and rethrow every
 * failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SharedTypes_Managed;
using com.torrimex.util;
using com.torrimex.util.Xml;
using com.torrimex.unipaas;
using com.torrimex.unipaas.dotnet;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.exp;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.util;
using DNManager = com.torrimex.rte.dotnet.DNManager;
using com.torrimex.rte.data;
using com.torrimex.rte.dotnet;
using com.torrimex.rte.exp;
using com.torrimex.rte.gui;
using com.torrimex.rte.tasks;
using com.torrimex.rte.util;
using GuiDVControlManager = com.torrimex.unipaas.management.gui.DVControlManager;

namespace com.torrimex.rte
{
	internal partial class RteExecutor
	{
		#region Interface methods

		/// <summary>
		/// Hands the font table content to the environment object unchanged; FillColorsTable below
		/// does the same for colours.
		/// </summary>
		internal void FillFontsTable(string content)
		{
			env.Environment.FillFontsTable(content);
		}

		internal void FillColorsTable(string content)
		{
			env.Environment.FillColorsTable(content);
		}

		internal void SetProcessDPIAwareness()
		{
			Manager.SetProcessDPIAwareness();
		}

		/// <summary>
		/// The logo file name is used at once to show the splash form; CloseSplashWindow later
		/// closes it through the same SplashScreenManager instance.
		/// </summary>
		internal void SetLogoFileName(string fileName)
		{
			SplashScreenManager.Instance.ShowSplashForm(fileName);
		}

		/// <summary>
		/// Queues the style switch and calls beginInvoke straight away, so it is sent now instead
		/// of waiting for some other method to flush the queue.
		/// </summary>
		internal void EnableXPThemes(bool enableXPThemes)
		{
			Commands.addAsync(CommandType.ENABLE_XP_STYLES, null, enableXPThemes);
			Commands.beginInvoke();
		}
		
		/// <summary>
		/// Parses an XML description of assemblies with a SAX parser driven by
		/// AssembliesSaxHandler. Any failure is written to the log with its message only and is not
		/// passed on, unlike RemoveAssembly, which rethrows.
		/// </summary>
		internal void AddAssembly(string content)
		{
			try
			{
				MgSAXParser parser = new MgSAXParser(new AssembliesSaxHandler());
				parser.Parse(content);
			}
			catch (Exception exception)
			{
				RTEmanager.CoreExecutor.WriteExceptionToLog
				(
					Manager.GetCurrentContextID(),
					exception.Message
				);
			}
		}

		/// <summary>
		/// Removes the assembly known by its hash code. Failures other than DNException are logged
		/// with message and stack trace; every failure, DNException included, is then rethrown. The
		/// .NET wrappers further down repeat this log-then-rethrow pattern.
		/// </summary>
		internal void RemoveAssembly(int hashcode)
		{
			try
			{
				ReflectionServices.RemoveAssembly(hashcode);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		/// <summary>
		/// Rebuilds the menus of the main program only when the new XML differs from what the task
		/// holds. The text is compared as UTF-16 bytes, and a length mismatch short-circuits the
		/// byte compare: 20 stored bytes against 24 new ones rebuilds without comparing content.
		/// contextID arrives as a double and is cast to long.
		/// </summary>
		internal void ReloadMenus(double contextID, int ctlIdx, string xmlData)
		{			
			Task mainProgram = RTEmanager.GetMainProgram((long)contextID, ctlIdx);
			byte[] newData = System.Text.Encoding.Unicode.GetBytes(xmlData);
			if ((mainProgram.getMenusContent().Length != newData.Length) || (!Misc.CompareByteArray(mainProgram.getMenusContent(), newData, newData.Length)))
			{
				// The menus URL is read before the content is replaced; destroyAndRebuild then
				// receives this URL together with the task that already holds the new content.
				string url = mainProgram.getMenusFileURL();
				mainProgram.setMenusContent(System.Text.Encoding.Unicode.GetBytes(xmlData));
				MgFormBase form = ContextsManager.GetRuntimeContext((long)contextID).FrameForm;
				// Without a frame form nothing is rebuilt on screen, but the new content stays
				// stored on the task.
				if (form != null)
				{
					// The order matters: the form is queued for complete removal, the menus are
					// rebuilt, then assigning the rebuilt application menu to the same form is
					// queued. No beginInvoke follows, so both commands wait for the next flush.
					Commands.addAsync(CommandType.REMOVE_FORM_COMPLETELY, form);
					Manager.MenuManager.destroyAndRebuild(url, mainProgram);
					Commands.addAsync(CommandType.ASSIGN_APP_MENU, form);
				}
			}
		}

		internal void LoadFormsUserState()
		{
			// Reads the saved form layout state under a fixed key; SaveFormsUserState writes it
			// back and DisableFormsUserState can stop that.
			FormUserState.GetInstance().Read("FormsUserStateOL");
		}

		internal void DisableFormsUserState()
		{
			FormUserState.GetInstance().IsDisabled = true;
		}

		internal void SaveFormsUserState()
		{
			// Once DisableFormsUserState has set IsDisabled, writing is skipped, so a disabled
			// session never overwrites the stored state.
			if (!FormUserState.GetInstance().IsDisabled)
			{
				FormUserState.GetInstance().Write();
			}
		}

		internal void ToggleInsertMode()
		{
			ContextsManager.GetRuntimeContext(Manager.GetCurrentContextID()).ToggleInsertMode();
		}

		/// <summary>
		/// Builds a task from its XML description and attaches it to a parent form. The parent
		/// comes from parentFormTskID: for the main program it is the current runtime context's
		/// frame form, for any other task that task's own form, and null when the ID is unknown.
		/// </summary>
		internal void OpenTask(double contextID, string xmlData, int parentFormTskID, int triggeringParentTaskID)
		{
			MgFormBase parentForm = null;
			Task parentTask = RTEmanager.TasksManager.GetTaskByID(parentFormTskID);
			if (parentTask != null)
			{
				if (parentTask.isMainProg())
				{
					parentForm = Manager.GetCurrentRuntimeContext().FrameForm;
				}
				else
				{
					parentForm = parentTask.getForm();
				}
			}
			
			Task task = RTEmanager.TasksManager.fillData((long)contextID, xmlData, parentForm);
			// A non-main task makes its context modal when it is not interactive, and SetModal's
			// result is not kept here, while OpenForm and OpenPartiallyLoadedTask store it in
			// IsHardModal.
			if (!task.isMainProg())			
				Manager.MenuManager.SetModal((long)contextID, !task.IsInteractive);
        }

		/// <summary>
		/// Finishes loading a task that was only partly loaded, then applies hard modality when the
		/// parent is missing, is the main program, or is interactive. A non-interactive parent
		/// leaves the new task's IsHardModal as it was. The stored value is SetModal's result,
		/// which CloseTask later passes to SetModal again.
		/// </summary>
		internal void OpenPartiallyLoadedTask(double contextID, int taskID, int parentTaskID)
		{	
			RTEmanager.TasksManager.OpenPartiallyLoadedTask((long)contextID, taskID, parentTaskID);
		
			Task newTask = RTEmanager.TasksManager.GetTaskByID(taskID);
            Task activeTask = RTEmanager.TasksManager.GetTaskByID(parentTaskID);
		
			if (activeTask == null || activeTask.isMainProg() || activeTask.IsInteractive)
			{
				newTask.IsHardModal = Manager.MenuManager.SetModal((long)contextID, true);					
			}
		}

		/// <summary>
		/// Marks the task as closing, which ShowContextMenu checks before using its form; an
		/// unknown ID only writes a warning to the log.
		/// </summary>
		internal void IsClosing(int taskID)
		{
			Task sharingTask = RTEmanager.TasksManager.GetTaskByID(taskID);

			if (sharingTask != null)
			{
				sharingTask.IsClosing = true;
			}
			else
			{
				RTEmanager.CoreExecutor.WriteWarningToLog
				(
					Manager.GetCurrentContextID(),
					String.Format("Task {0} wasn't found.", taskID)
				);
			}
		}

		/// <summary>
		/// Opens the form, then for the main program stores SetModal's result in IsHardModal. For
		/// an interactive non-main task under the checked language, the language bar refresh is
		/// queued but not flushed here.
		/// </summary>
		internal void OpenForm(int taskID, int subformParentTaskTag, int subformDitIdx)
		{
			RTEmanager.TasksManager.OpenForm(taskID, subformParentTaskTag, subformDitIdx);

			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);			
			
			if (task.isMainProg())
			{
				task.IsHardModal = Manager.MenuManager.SetModal(task.ContextID, true);
			}
			else if(task.IsInteractive && Manager.Environment != null && Manager.Environment.Language == 'H') // Its a wrokaround for a known CLR issue above Windows 10.
			{
				Commands.addAsync(CommandType.REFRESH_LANGUAGE_BAR_STATE, null, 0 , false, true);
            }
        }
		
		internal void ActivateOrphanForm(int newTaskID, int oldTaskID)
		{
			RTEmanager.TasksManager.ActivateOrphanForm(newTaskID, oldTaskID);
		}

		internal void StoreLastOrphanFormInFrame(int taskID, bool store)
		{
			RTEmanager.TasksManager.StoreLastOrphanFormInFrame(taskID, store);
		}

		/// <summary>
		/// ditIdx is 1-based, so ditIdx 3 reads control index 2. The control is cast to
		/// GuiMgControl to read its Name, which is stored on the task's runtime context.
		/// </summary>
		internal void SaveLastClickedCtrlName(int taskID, int ditIdx)
		{
				Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
				MgControlBase ctrlBase = task.getCtrl(ditIdx - 1);
				ContextsManager.GetRuntimeContext(task.ContextID).LastClickedCtrlName = ((GuiMgControl)ctrlBase).Name;
		}

		//set focus on the last focused task in the context
		internal bool ContextSetFocus(double contextID)
		{
			// Returns true whenever the context exists, even when there is no form to focus; only
			// an unknown context yields false. The target is the last focused task's top-most
			// form, or else the context frame form, and focus is queued and flushed at once.
			bool success = false;
            
			RuntimeContext curContext = ContextsManager.GetRuntimeContext((long)contextID);
			if (curContext != null)
			{
				MgFormBase form = curContext.LastFocusedTask != null ? curContext.LastFocusedTask.getTopMostForm() : curContext.FrameForm;
                if (form != null)
                {
                   Commands.addAsync(CommandType.SET_FULL_FOCUS, form, true);
                    Commands.beginInvoke();
                }				
				success = true;
			}
			return success;
		}

		//to force the gui command execution
		internal void InvokeGuiCommangs()
		{
			Commands.beginInvoke();
		}

		internal int GetOpenFormsCount()
		{
            return Application.OpenForms.Count - 1; //Excluded in Getting OpenFroms Count The Invisible Main Window that is being Created, So that it can Process UI Messages.
		}

		internal void CloseForm(int taskID)
		{
			RTEmanager.TasksManager.CloseForm(taskID);
		}
		  	   								
		/// <summary>
		/// Before TasksManager closes the task, this restores the parent context's modal state and
		/// clears a status bar error left by the task's last parked control when its form turns
		/// orphan. Both steps need the task to still be found by ID, so they run before
		/// TasksManager.CloseTask.
		/// </summary>
		internal void CloseTask(int taskID, bool currentTaskFormIsNowOrphan, int triggeringParentTaskID, 
                       bool inSubformArea, bool restoreFocus)
		{
			Task parentTask = RTEmanager.TasksManager.GetTaskByID(triggeringParentTaskID);
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			
			if (task != null && parentTask != null)
			{
				// Passes the IsHardModal value that was stored when the task or its form was
				// opened.
				Manager.MenuManager.SetModal(parentTask.ContextID, task.IsHardModal);
			}

			// Clear statusbar of error set for FRG.OnErrorSetFocus
			if (task != null)
			{
				MgControlBase lastParkedCtrl = task.getLastParkedCtrl();
				if (currentTaskFormIsNowOrphan && lastParkedCtrl != null && lastParkedCtrl.ErrorOccured)
				{
					Manager.ClearStatusBar(task);
					lastParkedCtrl.ErrorOccured = false;
                }
			}
			
			RTEmanager.TasksManager.CloseTask(taskID, currentTaskFormIsNowOrphan, triggeringParentTaskID, inSubformArea, restoreFocus);
		}

		/// <summary>
		/// Picks the owner of the message box in this order: the context's last focused task's
		/// top-most form, the task's own form when it is an SDI frame, otherwise the context frame
		/// form. An unknown task leaves the owner null, and then focus is not restored afterwards.
		/// The value from Commands.messageBox is returned unchanged.
		/// </summary>
		internal int ShowMessageBox(int taskID, string title, string message, int style)
		{
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgFormBase parentForm = null;
			if (task != null)
			{				
                RuntimeContext curContext = ContextsManager.GetRuntimeContext(task.ContextID);
                if (curContext.LastFocusedTask != null)
                {
                    parentForm = curContext.LastFocusedTask.getTopMostForm();
                }
                else if (task.getForm() != null && task.getForm().IsSDIFrame)
                {
                    parentForm = task.getForm();
                }
                else
                {
                    parentForm = curContext.FrameForm;
                }
			}
			int result = Commands.messageBox(parentForm, title, message, style);
			if (parentForm != null)
			{
				// After the box closes, full focus is queued back to the owner and flushed at
				// once.
				Commands.addAsync(CommandType.SET_FULL_FOCUS, parentForm);
				Commands.beginInvoke();
			}
			return result;
		}
		
		/// <summary>
		/// Moves focus to a control (ditIdx above 0) or to the task itself (ditIdx 0) and updates
		/// shared focus state: TasksManager.LastFocusedTask and the context's LastFocusedTask both
		/// become this task, and the context's CurrentClickedCtrl is cleared. Position 0 selects
		/// the whole value, a positive position places the caret, and a negative one leaves the
		/// selection alone.
		/// </summary>
		internal void SetFocus(int taskID, int ditIdx, int line, int position, bool activateForm)
		{
			Task myTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			RuntimeContext curContext = ContextsManager.GetRuntimeContext(myTask.ContextID);
			
			// Read before CurrentClickedCtrl is cleared below; it is compared later to skip
			// refocusing a .NET or browser control that was just clicked.
			MgControlBase oldDesignCtrl = curContext.CurrentClickedCtrl;
			MgControlBase myCtrl = null;
			MgControlBase lastInTaskCtrl = null;
			MgControlBase lastInContextCtrl = null;
			if (ditIdx != 0)
			{
				myCtrl = myTask.getCtrl(ditIdx - 1);
				lastInTaskCtrl = myTask.getLastParkedCtrl();
			}
			
			//Focusing the print preview window [Bug#707646]
			if (PrintPreviewFocusManager.GetInstance().ShouldPrintPreviewBeFocused && myCtrl == lastInTaskCtrl)
			{
				// When print preview should keep focus and the requested control is already the
				// task's last parked one, only the selection is set and the method returns, with
				// LastFocusedTask not updated. A table in multimark is the only case that falls
				// through to the normal path.
				bool tableInMultimark = false;

				// Establish if the table of the form is in multimark
				if (myTask.getForm().HasTable())
				{
					tableInMultimark = Commands.IsTableInMultimark(myTask.getForm().getTableCtrl());
				}
				
				if (!tableInMultimark)
				{
					if (myCtrl != null)
					{
						Manager.SetSelect(myCtrl);
					}
					return;
				}			
			}

			// The previous task's last parked control is read before LastFocusedTask is
			// overwritten, so the check at the end can tell whether focus left a control in error.
			if (RTEmanager.TasksManager.LastFocusedTask != null)
			{
			  lastInContextCtrl = RTEmanager.TasksManager.LastFocusedTask.getLastParkedCtrl();
			}
			
			RTEmanager.TasksManager.LastFocusedTask = myTask;	
			curContext.LastFocusedTask = myTask;
			curContext.CurrentClickedCtrl = null;

			if (ditIdx != 0)
			{
				// The form is taken from the control as requested; if a wide is open there, focus
				// goes to the wide control of the top-most form instead.
				MgFormBase frm = myCtrl.getForm();

				if (frm.wideIsOpen())
				{
					myCtrl = myCtrl.getTopMostForm().getWideControl();
				}

				// For a .NET or browser control that is already parked and was also the last
				// clicked control, the return below leaves parking, focus, menus and the display
				// untouched, although LastFocusedTask has already been updated.
				if (myCtrl == lastInTaskCtrl)
				{
					// FRG setFocusToControl: don't refresh control on focus event (only on onEnter or onExit events)
					if (myCtrl.IsDotNetControl() || myCtrl.isBrowserControl())
					{
						if (myCtrl == oldDesignCtrl)
						{
							return;
						}
					}
				}				

				myTask.setLastParkedCtrl(myCtrl);

				// Rich edit controls skip the default button refresh; all other controls refresh
				// it on every focus.
				if (!myCtrl.isRichEditControl()) {
				myCtrl.refreshDefaultButton();
				}

				// The control is not refreshed on focus when it was already parked or the form is
				// in error, so a value shown with an error stays on screen.
				bool ctrlAlreadyParked = ((myCtrl == lastInTaskCtrl) || (frm.ErrorOccured));
				
				// If control is on error state, on focus-in the control state should not change
				bool shouldRefreshCtrl = !ctrlAlreadyParked;
				
				// Reset the error bool
				if (frm.ErrorOccured)
				{
					frm.ErrorOccured = false;
				}

				// ModifiedByUser and KeyStrokeOn are reset after the focus call, so the newly
				// focused control starts with no user changes recorded.
				myCtrl.SetFocus(myCtrl, myCtrl.getDisplayLine(false), shouldRefreshCtrl, activateForm);
				myCtrl.ModifiedByUser = false;
				myCtrl.KeyStrokeOn = false;

				if (position == 0)
				{
					Manager.SetSelect(myCtrl);
				}
				else if (position > 0)
				{
					PIC pic = myCtrl.getPIC();
					// position counts editable characters, and each mask position met on the way
					// pushes the target one further. With position 2 and a mask at index 1: i=0 is
					// not a mask, i=1 is, so position becomes 3, i=2 is not, and the loop ends at
					// i=3 with the caret at raw index 3. The bound grows with position, so runs of
					// masks are all skipped.
					for (int i = 0; i < position; ++i)
					{
						if (pic.picIsMask(i))
						{
							position++;
						}
					}
					Manager.SetSelection(myCtrl, position, position, position);             
				}

			}
			else
			{
				Manager.SetFocus(myTask, null, 0, activateForm);
			}

			// Focus went to a different control while the previous task's parked control was
			// flagged in error, so the status bar is cleared and the flag reset.
			if (ditIdx != 0 && myCtrl != lastInContextCtrl && lastInContextCtrl != null && lastInContextCtrl.ErrorOccured)
			{
				Manager.ClearStatusBar(myTask);
				lastInContextCtrl.ErrorOccured = false;
			}

			// Menu actions are recomputed for the newly focused task, and everything queued above
			// is flushed at the end.
			Manager.MenuManager.refreshMenuActionForTask(myTask);

			Commands.beginInvoke();
        }

		internal void SetCaret(int taskID, bool showCaret)
		{			
			// Only queued; it is sent with the next beginInvoke. An unknown task or a task without
			// a form fails on the chained calls.
			Commands.addAsync(CommandType.ADD_CARET, RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getTopMostForm(), showCaret);
		}

		/// <summary>
		/// ditIdx 0 means no control and does nothing. readOnly true stores "0" in the modifiable
		/// property and false stores "1"; the property's display is then refreshed so the change
		/// shows.
		/// </summary>
		internal void SetCtrlModifiable(int taskID, int ditIdx, bool readOnly)
		{
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
            if (ditIdx != 0)
            {
                MgControlBase ctrl = task.getCtrl(ditIdx - 1);
                string val = (readOnly ? "0" : "1");
                ctrl.setProp((int)PropInterface.PROP_TYPE_MODIFIABLE, val);
                ctrl.getProp((int)PropInterface.PROP_TYPE_MODIFIABLE).RefreshDisplay(true);
            }
		}

		/// <summary>
		/// Process PIC action on the control
		/// </summary>
		/// <returns>0: OK, else error code
		/// If more info is needed about non-0 returns, add a set of PMS/API for that
		/// </returns>
		internal int ProcessMaskEditorAction
		(
			int taskID,
			int ditIdx,
			int internalEventCode,
			char chr,
			char raisedBy,
			int im0, int im1, int im2, int im3, int im4, int im5, int im6, int im7
		)
		{
			// The control is looked up from the 1-based ditIdx and swapped for the top-most form's
			// wide control when a wide is open, so the mask action reaches the wide control.
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl.getForm().wideIsOpen())
			{
				ctrl = ctrl.getTopMostForm().getWideControl();
			}

			// Bug#767941 - Ctrl+V from Edit>Paste menu of app fails to paste the clipboard data.
			// This is because, when the character is pasted in the control by the 'Edit menu Paste' it's raised by the keyboard..
			// In which case DotNetTextMaskEditor.ProcessAction() Should Consider Only Single Characters.
			if(ctrl.isRichEditControl() && internalEventCode == 1 && 
			   GetRaisedByEnum(raisedBy) == RaisedBy.RAISEDBY_KEYBOARD)
			{
				// For a rich edit control, event code 1 raised by the keyboard posts just this
				// character instead of running the full mask action; the return value is the
				// editor's result code.
				return Manager.TextMaskEditor.PostChar(ctrl, chr.ToString());
			}
			
			ImeParam imeParam = null;
			// IME data is built only under the Korean default locale and only when im0 is
			// non-zero; im0, im2 and im3 become pointers, im4 a char, and im5 and im6 booleans
			// where any non-zero value means true. In every other case imeParam stays null.
			if (UtilStrByteMode.isLocaleDefLangKOR() && im0 != 0)
			{
				imeParam = new ImeParam((IntPtr) im0, im1, (IntPtr) im2, (IntPtr) im3, (char) im4, (im5 != 0 ? true : false), (im6 != 0 ? true : false));
			}

			return Manager.TextMaskEditor.ProcessAction(ctrl, internalEventCode, chr.ToString(), imeParam);
		}

		internal void ProcessRichTextAction(int taskID, int ditIdx, int internalEventCode)
		{			
			RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1).ProcessRichTextAction(internalEventCode);
		}

		/// <summary>
		/// The form is cast to MgForm to reach the row display; dataCtrlPairs is passed through as
		/// received.
		/// </summary>
		internal void DisplayRow(int taskID, int rowIdx, bool repeatableOnly, string dataCtrlPairs)
		{
			((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).DisplayRow(rowIdx, repeatableOnly, dataCtrlPairs);
		}

        internal void SetRowToDefaultValues(int taskID, int rowIdx)
        {
            ((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).SetRowToDefaultValues(rowIdx);
        }

		internal void SetTableRowVisibility(int taskID, int rowIdx, bool show)
		{
			// Hiding a row clears it first only when the environment's access test flag is set;
			// showing a row never clears it.
			MgForm form = ((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm());

			// Bug#751573- Runtime Hang. Passing Test Tool And Spy was requiering this while releasing the Huge Db,                                                     
			//  due to which the Controls are getting disabled at the very beginning of a row.                                                                                        
			// Optimization is done in such a way that it will iterate only through those controls whose Datalink pointer changes in that row.
			if(!show && ((env.Environment)Manager.Environment).GetAccessTest())
				form.ClearRow(rowIdx);

			form.SetTableRowVisibility(rowIdx, show);
		}

		/// <summary>
		/// The task's DataView is cast to the concrete DataView type, which stores the values under
		/// dcValId together with their display, linked and null data.
		/// </summary>
		internal void PushDcValues(int taskID, int dcValId, char attr, int isVector, string displayData, string linkedData, string linkedFldNulls)
		{
			((DataView) RTEmanager.TasksManager.GetTaskByID(taskID).DataView).SetDcValues(dcValId, attr, isVector, displayData, linkedData, linkedFldNulls);
		}

		/// <summary>
		/// Recomputes every form property driven by an expression and flushes the resulting GUI
		/// commands at once.
		/// </summary>
		internal void RefreshFormPropsWithExpressions(int taskID)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).getForm().refreshPropsOnExpression();
			Commands.beginInvoke();
		}

		internal void ExecuteMnemonic(int taskID, int keyCode)
		{
            // A task without a form passes a null map object to processMnemonic through the
            // null-conditional operator.
            Commands.processMnemonic(RTEmanager.TasksManager.GetTaskByID(taskID).getForm()?.getMapObject(), keyCode);
		}

		internal void RefreshControlPropsWithExpressions(int taskID, int ditIdx)
		{
			((MgControl)RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1)).refreshControlPropsOnExpression();
			Commands.beginInvoke();
		}

		internal void SetDCValIdOnControl(int taskID, int ditIdx, int dcValId, bool refreshControl)
		{
			// Converts the 1-based ditIdx to a 0-based index here, unlike most methods, which
			// fetch the control first.
			RTEmanager.TasksManager.GetTaskByID(taskID).getForm().setDCValIdOnControl(ditIdx - 1,
				dcValId, refreshControl);
		}

		internal int GetNumberOfRowsInTable(int taskID)
		{	
			return RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getRowsInPage();
		}

		internal void SetNumberOfRowsInTable(int taskID, int count)
		{
			// SetTableItemsCount can be done for both tasks and frames.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			// An unknown task ID falls back to the orphan form with that ID. The table item count
			// is set before the rows-in-page value.
			MgFormBase form = task != null ? task.getForm() : RTEmanager.TasksManager.GetOrphanForm(taskID);
			form.SetTableItemsCount(count, false, 0);
			form.setRowsInPage(count);
		}

		internal int GetHiddenRowsCountInTable(int taskID)
		{
			return ((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).GetHiddenRowsCountInTable();
		}

		internal void SelectRow(int taskID, int rowIdx)
		{
			MgForm form = ((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm());
			// rowIdx -1 becomes Int32.MinValue before it reaches SelectRow; any other index is
			// passed as is. The table is then refreshed without refreshing all rows.
			if (rowIdx == -1)
			{
				rowIdx = Int32.MinValue;
			}
			form.SelectRow(rowIdx, false);
			form.refreshTable(false);
		}

		internal void SetMultiMarkState(int taskID, int rowIdx, bool isMarked)
		{
		  ((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).MarkRow(rowIdx, isMarked);
		}

		internal void SetTaskMode(int taskID, char mode)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).setMode(mode);
		}

		internal void SetEmptyDataview(int taskID, bool value)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).DataView.setEmptyDataview(value);
		}

		internal void SetActiveHighlightRowState(int taskID, bool value)
		{
			// The highlight state is stored on the task, and a table refresh is queued and flushed
			// only when the task has a form with a table.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			task.SetActiveHighlightRowState(value);
			// the table draws its current row again
			if (task.getForm() != null && task.getForm().HasTable())
			{
				Commands.addAsync(CommandType.TABLE_REFRESH, task.getForm().getTableCtrl(), 0);
				Commands.beginInvoke();
			}
		}

		internal void DataViewWasRetrieved(int taskID)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).DataViewWasRetrieved = true;
		}

		internal void TaskPrefixWasExecuted(int taskID)
		{
			// Sets TaskPrefixExecuted and, for the main program only, calls SetModal again with
			// the stored IsHardModal and keeps the result.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			task.TaskPrefixExecuted = true;
			// In case the modal setting was done before task prefix was run
			if (task.isMainProg())
			{
				task.IsHardModal = Manager.MenuManager.SetModal(task.ContextID, task.IsHardModal);
			}
		}

		internal void ProcessComboDroppingDown(int taskID, int ditIdx, int line)
		{
			MgControlBase mgControlBase = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			// line -1 stands for the control's current display line.
			if (line == -1)
			{
				line = mgControlBase.getDisplayLine(false);
			}
			mgControlBase.processComboDroppingdown(line);
		}

		internal void StartTimer(double contextID, int timerHdl, int milliseconds)
		{
			// The timer object carries the context, handle and interval; starting it is queued and
			// flushed at once, while StopTimer goes straight to RTETimer without the queue.
			RTETimer timer = new RTETimer((long)contextID, timerHdl, milliseconds);
			Commands.addAsync(CommandType.START_TIMER, timer);
			Commands.beginInvoke();
		}

		internal void StopTimer(double contextID, int timerHdl)
		{			
			RTETimer.StopTimer((long)contextID, timerHdl);
		}

		internal void ClearStatusBar(int taskID, int paneIdx, bool errorOccured)
		{
			// The status bar is cleared when the form is flagged in error or the caller reports an
			// error, and the form flag is then reset. Orphan forms (no task) and tasks without a
			// form are ignored.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			// Task can be null (no such task) for orphan forms.
			if (task != null)
			{
				MgFormBase parentForm = task.getForm();
				if (parentForm != null)
				{
					// Clear statusbar in case of error occurred
					if (parentForm.ErrorOccured | errorOccured) 
					{
						Manager.ClearStatusBar(task);
					}
					if (parentForm.ErrorOccured)
					{
						parentForm.ErrorOccured = false;
					}
				}
			}
		}

		internal void UpdateStatusBar(double contextID, int taskID, int paneIdx, string strInfo, bool soundBeep, bool errorOccured)
		{
			// The task can be null - if the request has no taskTag or if the task has been already terminated
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID) ?? 
						RTEmanager.GetMainProgram((long)contextID, 0);
			if (task != null)
			{
				MgFormBase form = task.getForm();
				if (form != null)
				{
					// in case of error set ErrorOccured to true, since status bar should not cleared untill
					// the control becomes empty or the user performs an action on the control.
					if (paneIdx == 0)
					{
						form.ErrorOccured = errorOccured;
						if (!errorOccured && strInfo.Length == 0) {
							strInfo = ContextsManager.GetRuntimeContext((long)contextID).DefaultStatusMsg;
						}
					}

					form.UpdateStatusBar(paneIdx, strInfo, soundBeep);
				}
			}
		}

		internal void RefreshPulldownMenuActions(int taskID)
		{
			// An unknown task or a context without a frame form does nothing.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{				
				RuntimeContext runtimeContext = ContextsManager.GetRuntimeContext(task.ContextID);
				if (runtimeContext.FrameForm != null)
				{
					Manager.MenuManager.RefreshPulldownMenuActions(runtimeContext.FrameForm);
					//refresh immediatly to get the new menu
					Commands.beginInvoke();
				}
			}
		}

		internal void ShowContextMenu(int taskID, int ditIdx, int left, int top, int line)
		{
			// A closing task shows no menu, and an unknown ID is looked up as an orphan form. A
			// ditIdx of 0 or less passes a null control along with the form.
			MgFormBase form = null;
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{
				// context task may be already closed
				if (!task.IsClosing)
					form = task.getForm();
			}
			else
			{
				// Orphan form context menu
				// The orphan form is already closed (SDI parent form is switched for e.g) - window list menu fix
				// So need to check form == null
				form = RTEmanager.TasksManager.GetOrphanForm(taskID);
			}
			if (form != null)
			{
				MgControlBase mgControlBase = null;
				if (ditIdx > 0)
				{
					mgControlBase = form.getCtrl(ditIdx - 1);
				}
				Commands.ShowContextMenu
				(
					(GuiMgControl) mgControlBase,
					(GuiMgForm) form,
					left, top, line
				);
			}
		}

		internal void RefreshFormUI(int taskID, int zoomPercent)
		{
			// A known task refreshes its own dimensions and font at the zoom percent; otherwise an
			// orphan form with that ID refreshes its controls and flushes at once. An ID matching
			// neither does nothing.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{
				task.RefreshDimentionsAndFont(zoomPercent);
			}
			else
			{
				MgForm form = RTEmanager.TasksManager.GetOrphanForm(taskID);
				if (form != null)
				{
					// the refreshTable is not necessary when changeing the screen dpi
					form.ControlsRefreshDimensionsAndFont(false, zoomPercent);
					Commands.beginInvoke();
				}
			}			
		}

		internal void ActivateFromWindowList(bool nextWindow, int keyBoardMappingKey)
		{
			MgFormBase form = null;
			// The window list records which direction was asked for and whether a keyboard mapping
			// triggered it (any key above 0) before it moves, then the form it returns is
			// activated.
			Manager.MenuManager.WindowList.LastProcessedAction = nextWindow ? 
				462 : 
				463;
			Manager.MenuManager.WindowList.SourceIsKbd = (keyBoardMappingKey > 0 ? true : false);
			if (nextWindow)
				form = Manager.MenuManager.WindowList.GetNext();
			else
				form = Manager.MenuManager.WindowList.GetPrevious();
			Commands.ActivateForm((GuiMgForm) form);
		}

		internal int GetWindowListCount()
		{
			return Manager.MenuManager.WindowList.GetCount();
		}

		internal void CloseAllWindow()
		{
			Manager.MenuManager.WindowList.CloseAllWindow();
		}

		internal bool IsWideAllowed(int taskID, int ditIdx)
		{
			return RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1).IsWideAllowed();
		}

		internal bool OnWide(int taskID, bool forceClose)
		{
			// Returns false when the task has no last parked control; otherwise returns whatever
			// onWide reports.
			bool wideOpened = false;
			MgControlBase lastParkedCtrl = RTEmanager.TasksManager.GetTaskByID(taskID).getLastParkedCtrl();
			if (lastParkedCtrl != null)
			{
				wideOpened = lastParkedCtrl.onWide(forceClose);
			}
			return wideOpened;
		}

		/// <summary>
		/// This method is called in 2 cases at runtime. One example is removing focus (using Tab key or clicking on a different control)
		/// from a Rich Edit control in a Wide, so that Wide automatically closes.
		/// The other example is inserting text while the focus is on a Rich Edit control, so that Wide automatically opens.
		/// </summary>
		internal void OnAutoWideModeCheck(int taskID, int ditIdx, int actionCode)
		{
			// The action code is passed through to the control, which decides whether its wide
			// opens or closes.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			task.getCtrl(ditIdx - 1).AutoWideModeCheck(actionCode);
		}

		internal bool WasControlModifiedByUser(int taskID, int ditIdx)
		{
			// The control is cast to MgControl to ask WasModifiedByUser; a missing control gives
			// false.
			bool wasModified = false;
			MgControlBase mgControlBase = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (mgControlBase != null)
			{
				wasModified = ((MgControl) mgControlBase).WasModifiedByUser();
			}
			return wasModified;
		}
		
		internal bool OpenFormDesigner(int taskID, bool adminMode)
		{
			// Returns true once the designer is requested for the form's top-most form; false when
			// the task or its form is missing.
			bool wasDesignerOpened = false;
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{
				MgFormBase form = task.getForm();
				if (form != null)
				{
					Commands.OpenFormDesigner(form.getTopMostForm(), adminMode);
					wasDesignerOpened = true;
				}
			}
			return wasDesignerOpened;
		}

		/// <summary>
		/// Compute the value of the control and refresh it, after modification by user code
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="ditIdx"></param>
		internal void ComputeAndRefreshControlValue(int taskID, int ditIdx)
		{
			// Recomputes the display value after outside code changed the control's data; a wide,
			// if open, is used instead of the control. Tab controls first get their property logic
			// rerun for the possibly new value, and after the recompute the task's last parked
			// control is queued to park again at its display line if it can still park.
			// beginInvoke runs even when the control is null.
			MgControl mgControl = (MgControl) RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (mgControl != null)
			{
				if (mgControl.getForm().wideIsOpen())
				{	
					mgControl = (MgControl)mgControl.getTopMostForm().getWideControl();
				}

				// Bug#686634 - Drag and drop of a node in a tree, updates tab control, even when dragging from right to left
				if (mgControl.isTabControl())
				{	
					// Refresh the tab control's property logic, if required (value may have been changed by the modifier)
					mgControl.updatePropertyLogicNesting(61, 
						CommandType.APPLY_TABPAGE_PROPERTY_EVAL_LOGIC, false, false);
				} 

				mgControl.ComputeAndRefreshDisplayValue(true);

				//supporting changing of the tab when modifying a tag field during run-time 
				if (mgControl.isTabControl())
				{
					MgControlBase lastParkedCtrl = RTEmanager.TasksManager.GetTaskByID(taskID).getLastParkedCtrl(); 
					if (lastParkedCtrl != null &&
						lastParkedCtrl.IsParkable(false))
					{
                        Commands.addAsync(CommandType.PARK_CTRL, lastParkedCtrl, lastParkedCtrl.getDisplayLine(false), 0);
					}
				}
			}
			Commands.beginInvoke();
		}

		internal int ValidateAndGetControlValue(int taskID, int ditIdx, ref string hexVal, ref bool isNull)
		{
			// Returns the int of ErrorCode.OK on success or the validation error code otherwise.
			// hexVal and isNull are written only on success, and a missing control returns 0 with
			// both left as they were.
			int validationResult = 0;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				string str = Manager.GetCtrlVal(ctrl);
								
				bool passed = ctrl.ValidateValue(str, out ValidationDetails validationDetails);
				validationResult = passed ? (int)ErrorCode.OK : (int)validationDetails.getErrorCode();
				if (validationResult == (int)ErrorCode.OK)
				{
					isNull = validationDetails.getIsNull();
					if (ctrl.isChoiceControl())
					{
						// Choice controls return the raw control string without serializing it.
						hexVal = str;
						// fix for '-999999' on choice control is not valid
						long MG_INVALID = -999999;
						if (hexVal != null && hexVal.Equals(MG_INVALID.ToString()))
						{
							hexVal = "-1";
						}
					}
					else
					{
						// Numeric fields with non-blank text convert that text; blank numeric text
						// and all other types convert the validated display value. The result is
						// then serialized with the field type and a blob flag set only for BLOB
						// fields.
						string val = string.Empty;
						// if field is of numeric type, and str contains only spaces - getMgValue will return a string of the spaces  (i.e. length= str.length)
						//       but for a string of numeric type we want to send a Null.
						if (ctrl.getField().getType() == StorageAttribute.NUMERIC && str.Trim().Length > 0)
						{
							val = ctrl.getMgValue(str);
						}
						else
						{
							val = ctrl.getMgValue(validationDetails.getDispValue());
						}

						bool isBlob = (ctrl.getField().getType() == StorageAttribute.BLOB);
						hexVal = RecordUtils.serializeItemVal(val, ctrl.getField().getType(), StorageAttribute.SKIP, isBlob);
					}
				}
			}

			return validationResult;
		}

		/// <summary>
		/// Get link value from the specified layer 
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="ditIdx"></param>
		/// <returns></returns>
		private string GetLinkValueFromLayer(int taskID, int ditIdx, string layer)
		{
			// Reads the control's linked value from the given layer at its current display line; a
			// null value gives an empty string. Here both BLOB and BLOB_VECTOR fields are
			// serialized as blobs.
			string hexVal = string.Empty;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			string val = ctrl.getLinkValue(layer, ctrl.getDisplayLine(false));

			if (val != null)
			{
				bool isBlob = (ctrl.getField().getType() == StorageAttribute.BLOB || ctrl.getField().getType() == StorageAttribute.BLOB_VECTOR);
				hexVal = RecordUtils.serializeItemVal(val, ctrl.getField().getType(), StorageAttribute.SKIP, isBlob);
			}

			return hexVal;
		}

		internal bool IsVisible(int taskID, int ditIdx)
		{
			// A missing control reports not visible.
			bool visible = false;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				visible = ctrl.isVisible();
			}
			return visible;
		}

		internal bool IsParkable(int taskID, int ditIdx)
		{
			// A missing control reports not parkable; otherwise the three properties are
			// re-evaluated before IsParkable is asked.
			bool Parkable = false;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				// Update value of the 3 properties that prevent parking
				ctrl.checkProp((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true);
				ctrl.checkProp((int)PropInterface.PROP_TYPE_ENABLED, true);
				ctrl.checkProp((int)PropInterface.PROP_TYPE_VISIBLE, true);
				Parkable = ctrl.IsParkable(false);
			}
			return Parkable;
		}

		internal bool IsColumnSortable(int taskID, int ditIdx, bool isOrphan)
		{
			// isOrphan switches the lookup from a task to the orphan form with that ID. The answer
			// is a computed boolean property with false as its default.
			bool Sortable = false;
			MgControlBase ctrl = null;
			if (!isOrphan)
			{
				ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			}
			else
			{
				ctrl = RTEmanager.TasksManager.GetOrphanForm(taskID).getCtrl(ditIdx - 1);
			}
			if (ctrl != null)
			{
				Sortable = ctrl.GetComputedBooleanProperty(134, false);
			}
			return Sortable;
		}

		internal bool IsRefreshWhenHidden(int taskID, int ditIdx)
		{
			// Starts from the control's own computed property. Only when that is false and not
			// driven by an expression does it climb: each step reads the property on the subform
			// control that hosts the current form, then moves up to that control. The climb stops
			// at a true value, when no host subform is left, or when the current form belongs to
			// the last focused task. A control in a subform whose host has the property set
			// returns true on the first step, unless the control's task is the last focused one.
			bool refreshWhenHidden = false;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				refreshWhenHidden = ctrl.GetComputedBooleanProperty(472, false);
				Property prop = ctrl.GetComputedProperty(472);
				if (!refreshWhenHidden && (prop == null || !prop.isExpression()))
				{
					// Find out if this control's form is child of the focused form so we ignore is invisible state
					MgControlBase subform = ctrl.getForm().getSubFormCtrl();
					while (!refreshWhenHidden && subform != null &&
						ctrl.getForm().getTask() != RTEmanager.TasksManager.LastFocusedTask)
					{
						refreshWhenHidden = subform.GetComputedBooleanProperty(472, false);
						ctrl = subform;
						subform = ctrl.getForm().getSubFormCtrl();
					}
				}
			}
			return refreshWhenHidden;
		}

		internal bool IsPasteAllowed(int taskID, int ditIdx)
		{
			// Besides answering, this sets the fixed menu action on the top-most frame form to
			// match the answer and flushes. A missing control gives false and leaves the menu
			// alone.
			bool isPasteAllowed = false;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				isPasteAllowed = ctrl.IsPasteAllowed();
				MgFormBase form = ((MgControl)ctrl).getForm();
				if (form != null)
				{
					form = form.getTopMostFrameForm();
					if (form != null)
					{
						form.EnableActionMenu(240, isPasteAllowed);
						Commands.beginInvoke();
					}
				}
			}
			return isPasteAllowed;
		}

		internal bool HasIndent(int taskID, int ditIdx)
		{
			// Only rich edit controls are checked; they also set their fixed menu action on the
			// top-most frame form to match the answer and flush. Other controls or an unknown task
			// give false.
			bool hasIndent = false;
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			
			if (task != null)
			{
				MgControlBase ctrl = task.getCtrl(ditIdx - 1);
				
				if (ctrl != null && ctrl.isRichEditControl()){
					hasIndent = Commands.getHasIndent(ctrl);
					MgFormBase form = ((MgControl)ctrl).getForm();
					if (form != null)
					{
						form = form.getTopMostFrameForm();
						if (form != null)
						{
							form.EnableActionMenu(255, hasIndent);
							Commands.beginInvoke();
						}
					}
				}
			}
			return hasIndent;
		}

		internal bool IsEnabled(int taskID, int ditIdx)
		{
			// A missing control reports enabled, which is the starting value.
			bool isEnabled = true; // As Before
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				isEnabled = ctrl.isEnabled();
			}
			return isEnabled;
		}

		internal int GetChoiceCount(int taskID, int ditIdx)
		{
			// Returns the control's maximum number of display items, or 0 when the control is
			// missing.
			int choiceCount = 0;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				choiceCount = ctrl.getMaxDisplayItems();
			}
			return choiceCount;
		}

		internal string GetCurrentChoiceIndex(int taskID, int ditIdx)
		{
			// Multiple selected items come back as one comma-separated string; a missing control
			// gives an empty string.
			string curIndices = string.Empty;
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				// Bug#894963 choice control is not reading multiple items at runtime                
				// To help accessibility tools work with multipleChoice control, getCurrentIndexOfChoice() of the selected
				// item index is retrieved in form of comma seperated list inouts and returned.
				// Runtime uses this list to access all the selected items at once. 
				curIndices = Misc.GetCommaSeperatedString(ctrl.getCurrentIndexOfChoice());
			}
			return curIndices;
		}

		private string GetSelectedIndices(int taskID, int ditIdx)
		{
			// Returns whatever Commands.getSelectedIndice reports for the control, without
			// formatting.
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx -1);
			return Commands.getSelectedIndice(ctrl);
		}


		internal void EnterControl(int taskID, int ditIdx)
		{
			// Sets InControl and recomputes the display value only when the control asks for a
			// refresh on entry.
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				ctrl.InControl = true;
				if (ctrl.ShouldRefreshOnControlEnter())
				{	
					ctrl.ComputeAndRefreshDisplayValue(true);
				}
			}
		}

		internal void LeaveControl(int taskID, int ditIdx)
		{
			// Clears InControl and the clipboard flag and removes the selection; combo lists also
			// recompute their display value on leaving.
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null)
			{
				ctrl.InControl = false;
				ctrl.ClipBoardDataExists = false;
				Manager.SetUnselect(ctrl);
				if (ctrl.Type == MgControlType.CTRL_TYPE_COMBO_LIST)
				{
					ctrl.ComputeAndRefreshDisplayValue(true);
				}
			}
		}

		/// <summary>
		/// This set dropdown items based on the current tagdata
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="ditIdx"></param>
		internal void EnterControlModifyHandler(int taskID, int ditIdx)
		{
			// Choice controls only; true is passed here and false in LeaveControlModifyHandler,
			// both for the control's current display line.
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if(ctrl != null && ctrl.isChoiceControl())
			{
				Commands.setGetSuggestedValueOfChoiceControlOnTagData(ctrl, ctrl.getDisplayLine(false), true);
			}
		}

		internal void LeaveControlModifyHandler(int taskID, int ditIdx)
		{
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			if (ctrl != null && ctrl.isChoiceControl())
			{
				Commands.setGetSuggestedValueOfChoiceControlOnTagData(ctrl, ctrl.getDisplayLine(false), false);
			}
		}

		internal void SetControlPrevValue(int taskID, int ditIdx, int line)
		{
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgFormBase form = task != null ? task.getForm() : RTEmanager.TasksManager.GetOrphanForm(taskID);
			MgControl ctrl = (MgControl) form.getCtrl(ditIdx - 1);
			if (ctrl.getForm().wideIsOpen())
			{
				ctrl = (MgControl)ctrl.getTopMostForm().getWideControl();
			}
			int orgLine = form.DisplayLine;
			//When called from GUI on mouse scroll - we need to use this line.
			if (line > -1)
			{
				form.DisplayLine = line;
			}
			

			// When called from rte - DisplayLine is -1, we need to refresh from TagData
			if (task == null || (ctrl.IsRepeatable && orgLine != form.DisplayLine))
			{
				ctrl.SetPrevValue();
			}
			else
			{
				ctrl.ComputeAndRefreshDisplayValue(true);
			}

			// Repeatable check boxes also refresh the table while DisplayLine still holds the
			// requested line.
			if (ctrl.IsRepeatable && ctrl.isCheckBox())
			{
				((MgForm)form).refreshTable(false);
			}
			//restore displayLine to normal
			form.DisplayLine = orgLine;
		}

		internal char ValidateCharacter(int taskID, char chr, int position)
		{
			// The character is checked against the picture of the task's last parked control, not
			// of a control chosen by index.
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getLastParkedCtrl();
			return ctrl.getPIC().validateChar(chr, position);
		}

		internal void SetKeyboardLanguage(int taskID, int ditIdx, bool restoreLanguage)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1).SetKeyboardLanguage(restoreLanguage);
		}

		internal void SetSuggestedValueOfChoiceCtrl(int taskID, int ditIdx, string suggestedValue)
		{
			Commands.setSuggestedValue((GuiMgControl)RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1), suggestedValue);
		}

		internal bool IsCaretAtTopOfTexBox(int taskID, int ditIdx)
		{
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			return Commands.getIsTopOfTextBox(ctrl, ctrl.getDisplayLine(true));
		}

		internal bool IsCaretAtEndOfTexBox(int taskID, int ditIdx)
		{
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			return Commands.getIsEndOfTextBox(ctrl, ctrl.getDisplayLine(true));
		}

		internal void SetCurrentEditingControl(int taskID, int ditIdx)
		{
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			// The editing control is cleared only when ditIdx is 0; any other value leaves it as
			// it is.
			if( task != null && ditIdx == 0)
			{
				task.CurrentEditingControl = null;
			}
		}

		internal void ClearTable(int taskID)
		{
			((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).ClearTable();
		}

		internal void RefreshTable(int taskID, bool refreshAllRows)
		{
			((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).refreshTable(refreshAllRows);
		}

		//SuspendPaint/ResumePaint should not be called from GUI thread (calls twips)
		internal void SuspendPaint(int taskID, int ditIdx)
		{
			((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).SuspendPaint(ditIdx);
		}

		internal void ResumePaint(int taskID, int ditIdx)
		{
			((MgForm)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).ResumePaint(ditIdx);
		}

		/// <summary>
		/// With scrollAlternateColor, an odd number of rows scrolled from row 0 flips the first-row
		/// colour: -3 or 1 flips it, -2 does not. A negative rowsToScroll with 10 rows and start 0
		/// and -2 removes rows 0 and 1, the count drops to 8, and 2 new rows go in at index 8.
		/// </summary>
		internal void ScrollTable(int taskID, int rowStart, int rowsToScroll, bool scrollAlternateColor, bool manipulateEditors)
		{
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgForm form = (MgForm)task.getForm();
			if (scrollAlternateColor && (Math.Abs(rowsToScroll) % 2) > 0 && rowStart == 0)
			{
				form.ToggleAlternateColorForFirstRow();
			}

			if (rowsToScroll < 0)
			{
				// removing rows from the top of the table and insert rows at the end of the table
				form.RemoveRows(rowStart, -rowsToScroll, manipulateEditors);
				// The row count is read after the removal, so the inserted rows land at the new
				// end of the table.
				form.InsertRows(task.getForm().Rows.Count, -rowsToScroll, manipulateEditors);			
			}
			else
			{
				// inserting rows at the top of the table and remove rows from the end
				form.InsertRows(rowStart, rowsToScroll, manipulateEditors);
				// The row count is read after the insert. RemoveRows then starts rowsToScroll rows
				// before the end.
				form.RemoveRows(task.getForm().Rows.Count - rowsToScroll, rowsToScroll, manipulateEditors);
			}

			//refresh the new lines at the top
			form.refreshTable(true);
		}
		
		internal void SetVScrollThumbPos(int taskID, int index)
		{	
			((DataView) RTEmanager.TasksManager.GetTaskByID(taskID).DataView).SetVScrollThumbPos(index);
		}

		internal void SetVScrollPageSize(int taskID, int pageSize)
		{
			((MgForm) RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).SetVScrollPageSize(pageSize);
		}

		internal void SetMaxVScrollValue(int taskID, int count)
		{			
			((DataView) RTEmanager.TasksManager.GetTaskByID(taskID).DataView).SetMaxVScrollValue(count);
		}
		
		internal void SetTableVScrollByRowNum(int taskID)
		{
			// An unknown task is ignored here, unlike the other scroll setters, which assume the
			// task exists.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{
				((MgForm)task.getForm()).SetTableVScrollByRowNum();
			}
		}

		internal string GetFileOpenDialog(string caption, string initialDir, string fileName, string filterString, bool checkExist, bool multiSelect)
		{
			return Commands.fileOpenDialogBox(caption, initialDir, fileName, filterString, checkExist, multiSelect);
		}

		internal string GetChoiceControlItemsList(int taskID, int ditIdx)
		{
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			// The form builds the item list of the control; GetChoiceControlDisplayList below
			// returns its display list in the same way.
			return ctrl.getForm().GetChoiceControlItemList(ctrl);
		}

		internal string GetChoiceControlDisplayList(int taskID, int ditIdx)
		{
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			return ctrl.getForm().GetChoiceControlDisplayList(ctrl);
		}

		internal int GetDNFieldPreviousValueKey()
		{
			try
			{
				// The current runtime context is cast to RuntimeContext to read the key; failures
				// follow the log-then-rethrow pattern.
				return ((RuntimeContext)Manager.GetCurrentRuntimeContext()).FieldPrevValueObjectsCollectionkey;
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		/// <summary>
		/// Registers the handlers of this executor at the runtime endpoint
		/// </summary>
		internal void RegisterHandlers()
		{
			// Each line hands one method to the endpoint as a delegate, so changing a method's
			// signature means changing its Register method as well. The data view entries use the
			// nested static DVControlManager, and some names differ from the method they bind, for
			// example RegisterSetActiveRowState binds SetActiveHighlightRowState.
			RteExecutorEndpoint.RegisterFillFontsTable(FillFontsTable);
			RteExecutorEndpoint.RegisterFillColorsTable(FillColorsTable);
			RteExecutorEndpoint.RegisterReloadMenusDelegate(ReloadMenus);
			RteExecutorEndpoint.RegisterEnableXPThemes(EnableXPThemes);
			RteExecutorEndpoint.RegisterSetProcessDPIAwareness(SetProcessDPIAwareness);
			RteExecutorEndpoint.RegisterSetLogoFileName(SetLogoFileName);
			RteExecutorEndpoint.registerOpenTaskDelegate(OpenTask);
			RteExecutorEndpoint.registerOpenPartiallyLoadedTaskDelegate(OpenPartiallyLoadedTask);
			RteExecutorEndpoint.registerCloseTaskDelegate(CloseTask);
			RteExecutorEndpoint.registerIsClosingDelegate(IsClosing);
			RteExecutorEndpoint.RegisterSetTaskMode(SetTaskMode);
			RteExecutorEndpoint.RegisterStartTimer(StartTimer);
			RteExecutorEndpoint.RegisterStopTimer(StopTimer);
			RteExecutorEndpoint.registerOpenFormDelegate(OpenForm);
			RteExecutorEndpoint.registerCloseFormDelegate(CloseForm);
			RteExecutorEndpoint.registerLoadFormsUserStateDelegate(LoadFormsUserState);
			RteExecutorEndpoint.registerDisableFormsUserStateDelegate(DisableFormsUserState);
			RteExecutorEndpoint.registerSaveFormsUserStateDelegate(SaveFormsUserState);
			RteExecutorEndpoint.registerToggleInsertModeDelegate(ToggleInsertMode);
			RteExecutorEndpoint.RegisterSetFocus(SetFocus);
			RteExecutorEndpoint.RegisterSetCtrlModifiable(SetCtrlModifiable);
			RteExecutorEndpoint.RegisterMessageBox(ShowMessageBox);
			RteExecutorEndpoint.RegisterClearStatusBar(ClearStatusBar);
			RteExecutorEndpoint.RegisterUpdateStatusBar(UpdateStatusBar);
			RteExecutorEndpoint.RegisterClearTable(ClearTable);
			RteExecutorEndpoint.RegisterRefreshTable(RefreshTable);
			RteExecutorEndpoint.RegisterSuspendPaint(SuspendPaint);
			RteExecutorEndpoint.RegisterResumePaint(ResumePaint);
			RteExecutorEndpoint.RegisterScrollTable(ScrollTable);
			RteExecutorEndpoint.RegisterSetVScrollThumbPos(SetVScrollThumbPos);
			RteExecutorEndpoint.RegisterSetMaxVScrollValue(SetMaxVScrollValue);
			RteExecutorEndpoint.RegisterSetTableVScrollByRowNum(SetTableVScrollByRowNum);
			RteExecutorEndpoint.RegisterSetColumnSortMark(SetColumnSortMark);
			RteExecutorEndpoint.RegisterActivateOrphanFormDelegate(ActivateOrphanForm);
			RteExecutorEndpoint.RegisterStoreLastOrphanFormInFrameDelegate(StoreLastOrphanFormInFrame);
			RteExecutorEndpoint.RegisterSaveLastClickedCtrlNameDelegate(SaveLastClickedCtrlName);
			RteExecutorEndpoint.RegisterProcessComboDroppingDownDelegate(ProcessComboDroppingDown);
			RteExecutorEndpoint.RegisterLockTreeUpdate(LockTreeUpdate);
			RteExecutorEndpoint.RegisterSuspendLayout(SuspendLayout);
			RteExecutorEndpoint.RegisterResumeLayout(ResumeLayout);
			RteExecutorEndpoint.RegisterContextSetFocus(ContextSetFocus);
			RteExecutorEndpoint.RegisterInvokeGuiCommangs(InvokeGuiCommangs);
			RteExecutorEndpoint.RegisterGetOpenFormsCount(GetOpenFormsCount);
			RteExecutorEndpoint.RegisterGetFileOpenDialog(GetFileOpenDialog);
			RteExecutorEndpoint.RegisterGetChoiceControlItemsList(GetChoiceControlItemsList);
			RteExecutorEndpoint.RegisterGetChoiceControlDisplayList(GetChoiceControlDisplayList);
			RteExecutorEndpoint.RegisterSetCaret(SetCaret);
			RteExecutorEndpoint.RegisterCloseSplashWindow(CloseSplashWindow);
			RteExecutorEndpoint.RegisterProcessMaskEditorAction(ProcessMaskEditorAction);
			RteExecutorEndpoint.RegisterProcessRichTextAction(ProcessRichTextAction);
			RteExecutorEndpoint.RegisterIsWideAllowed(IsWideAllowed);
			RteExecutorEndpoint.RegisterOnWide(OnWide);
			RteExecutorEndpoint.RegisterAutoWideModeCheck(OnAutoWideModeCheck);
			RteExecutorEndpoint.RegisterWasControlModifiedByUser(WasControlModifiedByUser);
			RteExecutorEndpoint.RegisterOpenFormDesigner(OpenFormDesigner);
			RteExecutorEndpoint.RegisterGetChoiceCount(GetChoiceCount);
			RteExecutorEndpoint.RegisterGetCurrentChoiceIndex(GetCurrentChoiceIndex);
			RteExecutorEndpoint.RegisterValidateCharacter(ValidateCharacter);
			RteExecutorEndpoint.RegisterSetKeyboardLanguage(SetKeyboardLanguage);
			RteExecutorEndpoint.RegisterSetSuggestedValueOfChoiceCtrl(SetSuggestedValueOfChoiceCtrl);
			RteExecutorEndpoint.RegisterIsCaretAtTopOfTexBox(IsCaretAtTopOfTexBox);
			RteExecutorEndpoint.RegisterIsCaretAtEndOfTexBox(IsCaretAtEndOfTexBox);
			RteExecutorEndpoint.RegisterSetCurrentEditingControl(SetCurrentEditingControl);
			RteExecutorEndpoint.RegisterComputeAndRefreshControlValue(ComputeAndRefreshControlValue);
			RteExecutorEndpoint.RegisterEnterControl(EnterControl);
			RteExecutorEndpoint.RegisterLeaveControl(LeaveControl);
			RteExecutorEndpoint.RegisterDragSetData(DragSetData);
			RteExecutorEndpoint.RegisterBeginDrag(BeginDrag);
			RteExecutorEndpoint.RegisterHandleDrop(HandleDrop);
			RteExecutorEndpoint.RegisterEvaluateOpcode(EvaluateOpcode);
			RteExecutorEndpoint.RegisterEvalClipWrite(EvalClipWrite);
			RteExecutorEndpoint.RegisterEvalClipRead(EvalClipRead);
			RteExecutorEndpoint.RegisterDisplayRow(DisplayRow);
			RteExecutorEndpoint.RegisterSetRowToDefaultValues(SetRowToDefaultValues);
			RteExecutorEndpoint.RegisterSetTableRowVisibility(SetTableRowVisibility);
			RteExecutorEndpoint.RegisterSetControlPrevValue(SetControlPrevValue);
			RteExecutorEndpoint.RegisterPushDcValues(PushDcValues);
			RteExecutorEndpoint.RegisterRefreshFormPropsWithExpressions(RefreshFormPropsWithExpressions);
			RteExecutorEndpoint.RegisterRefreshControlPropsWithExpressions(RefreshControlPropsWithExpressions);
			RteExecutorEndpoint.RegisterExecuteMnemonic(ExecuteMnemonic);
			RteExecutorEndpoint.RegisterSetDCValIdOnControl(SetDCValIdOnControl);
			RteExecutorEndpoint.RegisterGetNumberOfRowsInTable(GetNumberOfRowsInTable);
			RteExecutorEndpoint.RegisterSetNumberOfRowsInTable(SetNumberOfRowsInTable);
			RteExecutorEndpoint.RegisterGetHiddenRowsCountInTable(GetHiddenRowsCountInTable);
			RteExecutorEndpoint.RegisterSelectRow(SelectRow);
			RteExecutorEndpoint.RegisterSetMultiMarkState(SetMultiMarkState);
			RteExecutorEndpoint.RegisterSetActiveRowState(SetActiveHighlightRowState);
			RteExecutorEndpoint.RegisterSetEmptyDataview(SetEmptyDataview);
			RteExecutorEndpoint.RegisterDataViewWasRetrieved(DataViewWasRetrieved);
			RteExecutorEndpoint.RegisterTaskPrefixWasExecuted(TaskPrefixWasExecuted);
			RteExecutorEndpoint.RegisterValidateAndGetControlValue(ValidateAndGetControlValue);
			RteExecutorEndpoint.RegisterGetLinkValueFromLayer(GetLinkValueFromLayer);
			RteExecutorEndpoint.RegisterIsVisible(IsVisible);
			RteExecutorEndpoint.RegisterIsParkable(IsParkable);
			RteExecutorEndpoint.RegisterIsColumnSortable(IsColumnSortable);
			RteExecutorEndpoint.RegisterIsRefreshWhenHidden(IsRefreshWhenHidden);
			RteExecutorEndpoint.RegisterIsPasteAllowed(IsPasteAllowed);
			RteExecutorEndpoint.RegisterHasIndent(HasIndent);
			RteExecutorEndpoint.RegisterIsEnabled(IsEnabled);
			RteExecutorEndpoint.RegisterCreateDNMemberInfo(CreateDNMemberInfo);
			RteExecutorEndpoint.RegisterRemoveDNMemberInfo(RemoveDNMemberInfo);
			RteExecutorEndpoint.RegisterCreateDNObjectsCollectionEntry(CreateDNObjectsCollectionEntry);
			RteExecutorEndpoint.RegisterUpdateDNObject(UpdateDNObject);
			RteExecutorEndpoint.RegisterGetExceptionMessage(GetExceptionMessage);
			RteExecutorEndpoint.RegisterSetDNObjectNull(SetDNObjectNull);
			RteExecutorEndpoint.RegisterClearDNObjectsCollectionEntries(ClearDNObjectsCollectionEntries);
			RteExecutorEndpoint.RegisterRemoveDNObjectsCollectionEntries(RemoveDNObjectsCollectionEntries);
			RteExecutorEndpoint.RegisterCopyDNMemberInfoCollectionEntry(CopyDNMemberInfoCollectionEntry);
			RteExecutorEndpoint.RegisterConvertDNTypeToNonDNType(ConvertDNTypeToNonDNType);
			RteExecutorEndpoint.RegisterConvertNonDNTypeToDefaultDNType(ConvertNonDNTypeToDefaultDNType);
			RteExecutorEndpoint.RegisterAreObjectsEqual(AreObjectsEqual);
			RteExecutorEndpoint.RegisterIsDNObjectKeyValid(IsDNObjectKeyValid);
			RteExecutorEndpoint.RegisterKeyIsAssignableFrom(IsKeyAssignableFrom);
			RteExecutorEndpoint.RegisterTypesAreAssignable(AreTypesAssignable);
			RteExecutorEndpoint.RegisterIsControlFocusable(IsControlFocusable);
			RteExecutorEndpoint.RegisterAddAssembly(AddAssembly);
			RteExecutorEndpoint.RegisterRemoveAssembly(RemoveAssembly);
			RteExecutorEndpoint.RegisterEnterControlModifyHandler(EnterControlModifyHandler);
			RteExecutorEndpoint.RegisterLeaveControlModifyHandler(LeaveControlModifyHandler);
			RteExecutorEndpoint.RegisterGetDNFieldPreviousValueKey(GetDNFieldPreviousValueKey);
			RteExecutorEndpoint.RegisterConvertDNTypeToDefaultMagicType(ConvertDNTypeToDefaultMagicType);
			RteExecutorEndpoint.RegisterLoadAssembly(LoadAssembly);
			RteExecutorEndpoint.RegisterIsAssemblyLoaded(IsAssemblyLoaded);
			RteExecutorEndpoint.RegisterExecuteDotNetSnippet(ExecuteDotNetSnippet);
			RteExecutorEndpoint.RegisterFreeMemory(FreeMemory);
			RteExecutorEndpoint.RegisterEvalGetMenuPath(EvalGetMenuPath);
			RteExecutorEndpoint.RegisterEvalMenuCheckByName(EvalMenuCheckByName);
			RteExecutorEndpoint.RegisterEvalMenuShowByName(EvalMenuShowByName);
			RteExecutorEndpoint.RegisterEvalMenuEnableByName(EvalMenuEnableByName);
			RteExecutorEndpoint.RegisterEvalGetMenuIdx(EvalGetMenuIdx);
			RteExecutorEndpoint.RegisterEvalMenuAdd(EvalMenuAdd);
			RteExecutorEndpoint.RegisterEvalMenuRemove(EvalMenuRemove);
			RteExecutorEndpoint.RegisterEvalMenuReset(EvalMenuReset);
			RteExecutorEndpoint.RegisterEvalMenuSetName(EvalMenuSetName);
			RteExecutorEndpoint.RegisterExecuteMenuForKeyboard(ExecuteMenuForKeyboard);
			RteExecutorEndpoint.RegisterRefreshPulldownMenuActions(RefreshPulldownMenuActions);
			RteExecutorEndpoint.RegisterShowContextMenu(ShowContextMenu);
			RteExecutorEndpoint.RegisterRefreshFormUI(RefreshFormUI);
			RteExecutorEndpoint.RegisterRefreshMenusText(RefreshMenusText);
			RteExecutorEndpoint.RegisterActivateWindowFromWindowList(ActivateFromWindowList);
			RteExecutorEndpoint.RegisterGetWindowListCount(GetWindowListCount);
			RteExecutorEndpoint.RegisterCloseAllWindow(CloseAllWindow);
			RteExecutorEndpoint.RegisterOnRuntimeReset(OnRuntimeReset);
			RteExecutorEndpoint.RegisterOnContextCreation(OnContextCreation);
			RteExecutorEndpoint.RegisterOnContextTermination(OnContextTermination);
			RteExecutorEndpoint.RegisterSetCurrentContextID(SetCurrentContextID);
			RteExecutorEndpoint.RegisterIsGuiThread(IsGuiThread);
			RteExecutorEndpoint.RegisterMarkWorkThread(MarkWorkThread);
			RteExecutorEndpoint.RegisterInitMainProgramFormForParallelContext(InitMainProgramFormForParallelContext);
			RteExecutorEndpoint.RegisterCloseMainProgramFormForParallelContext(CloseMainProgramFormForParallelContext);
			RteExecutorEndpoint.RegisterOnContextKill(OnContextKill);
			RteExecutorEndpoint.RegisterShowHelp(ShowHelp);
			RteExecutorEndpoint.RegisterCloseHelp(CloseHelp);
			RteExecutorEndpoint.RegisterShowHelpForMenu(ShowHelpByHelpIndex);
			RteExecutorEndpoint.RegisterShowAuthenticationDialog(ShowAuthenticationDialog);
			RteExecutorEndpoint.RegisterAddTreeNode(AddTreeNode);
			RteExecutorEndpoint.RegisterGetTreeNodeFirstChild(GetTreeNodeFirstChild);
			RteExecutorEndpoint.RegisterGetTreeNodeNextSibling(GetTreeNodeNextSibling);
			RteExecutorEndpoint.RegisterSetExpandTreeNode(SetExpandTreeNode);
			RteExecutorEndpoint.RegisterUpdateSelectedTreeNode(UpdateSelectedTreeNode);
			RteExecutorEndpoint.RegisterGetSelectedTreeNode(GetSelectedTreeNode);
			RteExecutorEndpoint.RegisterSetTreeNodeChildrenRetrieved(SetTreeNodeChildrenRetrieved);
			RteExecutorEndpoint.RegisterGetDestTreeNodeOnMove(GetDestTreeNodeOnMove);
			RteExecutorEndpoint.RegisterGetTreeNodeLevel(GetTreeNodeLevel);
			RteExecutorEndpoint.RegisterGetTreeNodeParent(GetTreeNodeParent);
			RteExecutorEndpoint.RegisterShowTreeTempEditor(ShowTreeTempEditor);
			RteExecutorEndpoint.RegisterGetNumberOfChildNodes(GetNumberOfChildNodes);
			RteExecutorEndpoint.RegisterGetTreeNodeAfterDel(GetTreeNodeAfterDel);
			RteExecutorEndpoint.RegisterDeleteTreeNode(DeleteTreeNode);
			RteExecutorEndpoint.RegisterIsTreeNodeAncestor(IsTreeNodeAncestor);
			RteExecutorEndpoint.RegisterMoveTreeNode(MoveTreeNode);
			RteExecutorEndpoint.RegisterCleanTree(CleanTree);
			RteExecutorEndpoint.RegisterGetSelectedIndices(GetSelectedIndices);
			RteExecutorEndpoint.RegisterUnmanagedToManagedSampleMethod(UnmanagedToManagedSampleMethod);
			RteExecutorEndpoint.RegisterFreeAllocatedMemory(FreeAllocatedMemory);
			RteExecutorEndpoint.RegisterInitiateLoadingDataTable(DVControlManager.InitiateLoadingDataTable);
			RteExecutorEndpoint.RegisterTerminateLoadingDataTable(DVControlManager.TerminateLoadingDataTable);
			RteExecutorEndpoint.RegisterInsertRowInDataViewControl(DVControlManager.InsertRow);
			RteExecutorEndpoint.RegisterDeleteRowFromDataViewControl(DVControlManager.DeleteRow);
			RteExecutorEndpoint.RegisterComputeAndRefreshDataViewColumnValue(DVControlManager.ComputeAndRefreshColumnValue);
			RteExecutorEndpoint.RegisterRejectDataViewControlChanges(DVControlManager.RejectColumnChanges);
			RteExecutorEndpoint.RegisterInvokeOS(InvokeOS);
			RteExecutorEndpoint.RegisterInvokeUDPInGUIThread(InvokeUDPInGUIThread);
			RteExecutorEndpoint.RegisterOpenCounterProgressScreen(OpenCounterProgressScreen);
			RteExecutorEndpoint.RegisterUpdateCounterProgressScreen(UpdateCounterProgressScreen);
			RteExecutorEndpoint.RegisterCloseCounterProgressScreen(CloseCounterProgressScreen);
			RteExecutorEndpoint.RegisterExecuteWSGatewayRequest(ExecuteWSGatewayRequest);
			RteExecutorEndpoint.RegisterPrintPreviewSetCursor(PrintPreviewSetCursor);
			RteExecutorEndpoint.RegisterPrintPreviewStart(PrintPreviewStart);
			RteExecutorEndpoint.RegisterPrintPreviewUpdate(PrintPreviewUpdate);
			RteExecutorEndpoint.RegisterCreateRichWindow(CreateRichWindow);
			RteExecutorEndpoint.RegisterPrintPreviewClose(PrintPreviewClose);
			RteExecutorEndpoint.RegisterPrintPreviewGetActiveForm(PrintPreviewGetActiveForm);
			RteExecutorEndpoint.RegisterCreateGuiWindow(CreateGuiWindow);
			RteExecutorEndpoint.RegisterDestroyGuiWindow(DestroyGuiWindow);
			RteExecutorEndpoint.RegisterPrintPreviewShow(PrintPreviewShow);
			RteExecutorEndpoint.RegisterShowPrintDialog(ShowPrintDialog);
			RteExecutorEndpoint.RegisterSendChar(SendChar);
			RteExecutorEndpoint.RegisterSetVScrollPageSize(SetVScrollPageSize);
			RteExecutorEndpoint.RegisterEraseLastControlInfo(EraseLastControlInfo);
		}
		
		internal void SetColumnSortMark(int taskID, int ditIdx, int direction)
		{
			// The sort mark is queued, not flushed, and only when the control has a field and its
			// table column exists and is visible.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgControlBase ctrl = task.getCtrl(ditIdx - 1);
			// The control is a normal field in a table or in a tree
			MgControlBase tableColumn = task.getForm().getControlColumn(ctrl);
			if (ctrl != null && ctrl.getField() != null && tableColumn != null && tableColumn.isVisible())
			{
				Commands.addAsync(CommandType.SET_TABLE_COLUMN_SORT_MARK, tableColumn, direction, false);
			}
		}

		private void SuspendLayout(int taskID)
		{
			// Suspends layout on the task's form; ResumeLayout below resumes it, and the two are
			// expected in pairs.
			RTEmanager.TasksManager.GetTaskByID(taskID).getForm().SuspendLayout();
		}

		private void ResumeLayout(int taskID)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).getForm().ResumeLayout();
		}

		private void CloseSplashWindow()
		{
			SplashScreenManager.Instance.CloseSplashWindow();
		}		
		
		private Modifiers getModifier(int modifierCode)
		{
			// Maps codes 0 to 6 onto Modifiers; any other code, for example 9, falls back to
			// MKEY_NONE.
			Modifiers modifier = Modifiers.MKEY_NONE;
			switch (modifierCode)
			{
				case 0: modifier = Modifiers.MKEY_NONE; break;
				case 1: modifier = Modifiers.MKEY_CTRL; break;
				case 2: modifier = Modifiers.MKEY_SHIFT; break;
				case 3: modifier = Modifiers.MKEY_ALT; break;
				case 4: modifier = Modifiers.MKEY_ALT_CTRL; break;
				case 5: modifier = Modifiers.MKEY_SHIFT_CTRL; break;
				case 6: modifier = Modifiers.MKEY_SHIFT_ALT; break;
			}

			return modifier;
		}		
		
		private int[] prepareParamList(System.Collections.Generic.List<string> mainProgVars)
		{
			// Turns the menu's main program variable list into ints: "Skip" becomes -1 and every
			// other entry is parsed as a number, so ["3", "Skip"] gives [3, -1]. A null list
			// returns null, and a non-numeric entry makes int.Parse throw.
			int[] ArrParams = null;
			if (mainProgVars != null)
			{
				ArrParams = new int[mainProgVars.Count];

				for (int i = 0; i < ArrParams.Length; ++i)
				{
					if (mainProgVars[i].CompareTo("Skip") == 0)
					{
						ArrParams[i] = -1;
					}
					else
					{
						ArrParams[i] = int.Parse(mainProgVars[i]);
					}
				}
			}			
			return ArrParams;
		}

        private static RaisedBy GetRaisedByEnum(char raisedByChar)
        {
            // 'F', 'G', 'W' and 'K' have their own values; any other character counts as raised by
            // the program.
            RaisedBy raisedBy = RaisedBy.RAISEDBY_PROGRAM;
            switch (raisedByChar)
            {
                case 'F':
                    raisedBy = RaisedBy.RAISEDBY_FIELD;
                    break;
                case 'G':
                    raisedBy = RaisedBy.RAISEDBY_GUI;
                    break;
                case 'W':
                    raisedBy = RaisedBy.RAISEDBY_WINDOW;
                    break;
                case 'K':
                    raisedBy = RaisedBy.RAISEDBY_KEYBOARD;
                    break;
            }
            return raisedBy;
        }

		#region TreeNode API

		internal int AddTreeNode(int taskID, int parentNodeId, int afterNodeId, bool addedByUser)
		{
			// When the form has no tree yet, a new MgTree is built for the task. The node is added
			// and sent to the GUI, the queue is flushed, and the new node ID is returned.
			Task myTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgTree mgTree = (MgTree) myTask.getForm().getMgTree() ?? new MgTree(myTask);
			int newNodeId = mgTree.AddNodeAndSendToGui(parentNodeId, afterNodeId, addedByUser);
			Commands.beginInvoke();
			return newNodeId;
        }
		
		internal int GetTreeNodeFirstChild(int taskID, int parentNodeId)
		{			
			Task myTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			// Uses the same fallback to a new MgTree as AddTreeNode; the tree methods after this
			// one assume the form already has a tree.
			MgTree mgTree = (MgTree)myTask.getForm().getMgTree() ?? new MgTree(myTask);
			return mgTree.GetTreeNodeFirstChild(parentNodeId);
		}

		internal int GetTreeNodeNextSibling(int taskID, int nodeId)
		{
			MgTree mgTree = (MgTree) RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree();
			return mgTree.GetTreeNodeNextSibling(nodeId);
		}

		internal void SetExpandTreeNode(int taskID, int nodeId, bool val)
		{
			MgTree mgTree = ((MgTree) RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree());
			// Expanding or collapsing is flushed to the GUI at once; the last argument is passed
			// as true.
			mgTree.setExpanded(nodeId, val, true);
			Commands.beginInvoke();
		}

		internal bool UpdateSelectedTreeNode(int taskID, int nodeId)
		{
			((MgTree) RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree()).UpdateSelectedNode(nodeId);
			Commands.beginInvoke();
			// Always returns true once the selection has been updated and flushed.
			return true;
		}

		internal int GetSelectedTreeNode(int taskID)
		{
			return ((MgTree) RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree()).GetSelectedNode();
		}

		internal void SetTreeNodeChildrenRetrieved(int taskID, int nodeId, bool val)
		{
			((MgTree) RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree()).setChildrenRetrieved(nodeId, val);
			Commands.beginInvoke();
		}

		internal int GetDestTreeNodeOnMove(int taskID, ref int nodeId, char direction, char unit)
		{
			Task mgTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgTree mgTree = (MgTree) mgTask.getForm().getMgTree();

			// nodeId 0 means the node at the form's DisplayLine, and that value is written back to
			// the caller through ref before the destination line is computed.
			if (nodeId == 0)
			{
				// use the selected(to-be-moved) node
				nodeId = mgTask.getForm().DisplayLine;
			}
			return mgTree.calculateLine(direction, unit, nodeId);
		}

		internal int GetTreeNodeLevel(int taskID, int nodeId)
		{
			var mgTree = RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree();
			return mgTree.getLevel(nodeId);
		}

		internal int GetTreeNodeParent(int taskID, int nodeId)
		{
			var mgTree = RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree();
			return mgTree.getParent(nodeId);
		}

		internal void ShowTreeTempEditor(int taskID)
		{
			((MgTree) RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree()).ShowTreeTempEditor();
		}

		internal int GetNumberOfChildNodes(int taskID, int nodeId, bool directChildsOnly)
		{
			var mgTree = RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree();
			return mgTree.GetNumberOfChildNodes(nodeId, directChildsOnly);
		}

		internal int GetTreeNodeAfterDel(int taskID, int nodeId, bool gotoNextNode)
		{
			var mgTree = RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree();

			//make the next node current
			return mgTree.calcLineForRemove(gotoNextNode, nodeId);
		}

		internal void DeleteTreeNode(int taskID, int nodeId)
		{
			// Removing and moving nodes flush the queue at once so the tree on screen follows the
			// change.
			RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree().delete(nodeId);
			Commands.beginInvoke();
		}

		internal void MoveTreeNode(int taskID, int nodeId, int afterNodeId)
		{
			RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree().moveNode(nodeId, afterNodeId);
			Commands.beginInvoke();
		}

		internal bool IsTreeNodeAncestor(int taskID, int ancestorNodeId, int childNodeId)
		{
			return RTEmanager.TasksManager.GetTaskByID(taskID).getForm().getMgTree().isAncestor(ancestorNodeId, childNodeId);
		}

		internal void LockTreeUpdate(int taskID, bool lockTree)
		{
			// lockTree true turns updates off and false turns them on again; an unknown task is
			// ignored, as in CleanTree.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{
				task.getForm().getMgTree().allowUpdate(!lockTree);
				Commands.beginInvoke();
			}
		}

		internal void CleanTree(int taskID)
		{
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			if (task != null)
			{
				task.getForm().getMgTree().clean();
				Commands.beginInvoke();
			}
		}	
	
		#endregion

		#region DotNetAPIs

		/// <summary>
		/// Both conversion entry points call ConvertExpVal with the same arguments, so the
		/// direction of the conversion follows from the values passed, not from which method is
		/// called.
		/// </summary>
		internal int ConvertDNTypeToNonDNType(int taskID, IntPtr srcExpVal, IntPtr destExpVal)
		{
			try
			{
				return ConvertExpVal(taskID, srcExpVal, destExpVal);
			}
			catch(Exception exception)
			{
				if( !(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		internal int ConvertNonDNTypeToDefaultDNType(int taskID, IntPtr srcExpVal, IntPtr destExpVal)
		{
			try
			{
				return ConvertExpVal(taskID, srcExpVal, destExpVal);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		/// <summary>
		/// Copies the native source and destination into ManagedExpVal objects, converts within the
		/// task, writes the destination back to destExpVal, and returns the evaluator's code.
		/// </summary>
		private int ConvertExpVal(int taskID, IntPtr srcExpVal, IntPtr destExpVal)
		{
			try
			{
				ManagedExpVal managedExpValSrc = (ManagedExpVal)MarshalUtils.UnMarshalIntPtrToObject(srcExpVal, typeof(ManagedExpVal));
				ManagedExpVal managedExpValDest = (ManagedExpVal)MarshalUtils.UnMarshalIntPtrToObject(destExpVal, typeof(ManagedExpVal));
				Task myTask = RTEmanager.TasksManager.GetTaskByID(taskID);
				int retVal = new RteExpressionEvaluator().ConvertExpVal(managedExpValSrc, ref managedExpValDest, myTask);
				MarshalUtils.MarshalObjectToIntPtr(managedExpValDest, destExpVal, true);
				return retVal;
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		//-1 on Error
		internal int CreateDNMemberInfo(int objectHandle)
		{
			try
			{
				return DNManager.CreateDNMemberInfo(objectHandle);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		/// <summary>
		/// Removes one member info entry by its collection key; failures follow the
		/// log-then-rethrow pattern.
		/// </summary>
		internal void RemoveDNMemberInfo(int dnMemberInfoCollectionkey)
		{
			try
			{
				DNManager.RemoveDNMemberInfoCollectionEntry(dnMemberInfoCollectionkey);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		//-1 on Error
		internal int CreateDNObjectsCollectionEntry(int assemblyHashcode, string typeName, string currentTaskDNEventsNames)
		{
			try
			{
				// Creates an object entry for the type in the assembly given by hash code, along
				// with the current task's event names; failures are logged unless they are
				// DNException and always rethrown.
				return DNManager.CreateDNObjectsCollectionEntry(assemblyHashcode, typeName, currentTaskDNEventsNames);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}
			
		internal void UpdateDNObject(int destDNObjectsCollectionKey, int srcKey, bool srcIsExp)
		{
			try
			{
				// srcIsExp tells DNManager whether srcKey refers to an expression value instead of
				// another collection entry.
				DNManager.UpdateDNObject(destDNObjectsCollectionKey, srcKey, srcIsExp);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		internal string GetExceptionMessage()
		{
			try
			{
				// Returns the message of the exception kept in the current context's DNException
				// holder, or an empty string when none is kept.
				string msg = string.Empty;
				Exception exception = Manager.GetCurrentRuntimeContext().DNException.get();
				if (exception != null)
				{
					msg = exception.Message;
				}
				return msg;
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		internal void SetDNObjectNull(int dnObjectsCollectionKey)
		{
			try
			{
				DNManager.SetDNObjectNull(dnObjectsCollectionKey);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}
		
		internal void ClearDNObjectsCollectionEntries(IntPtr dnObjectsCollectionKeyList, int size)
		{
			try
			{
				// size sets how many keys are copied from the native pointer into the managed
				// array.
				int[] dnObjectsCollectionKeyArray = new int[size];
				MarshalUtils.UnMarshalToArray(dnObjectsCollectionKeyList, dnObjectsCollectionKeyArray);
				DNManager.ClearDNObjectsCollectionEntries(dnObjectsCollectionKeyArray);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		internal void RemoveDNObjectsCollectionEntries(IntPtr dnObjectsCollectionKeyList, int size, IntPtr removeEvents)
		{
			try
			{
				// Keys and their remove-events flags are read as two parallel arrays of the same
				// size, so entry i of one array belongs to entry i of the other.
				int[] DNObjectsCollectionKeyArray = new int[size];
				MarshalUtils.UnMarshalToArray(dnObjectsCollectionKeyList, DNObjectsCollectionKeyArray);
				bool[] RemoveEventsArray = new bool[size];
				MarshalUtils.UnMarshalToArray(removeEvents, RemoveEventsArray);
				DNManager.RemoveDNObjectsCollectionEntries(DNObjectsCollectionKeyArray, RemoveEventsArray);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}
		
		internal void CopyDNMemberInfoCollectionEntry(int srcDNMemberInfoCollectionKey, ref int destDNMemberInfoCollectionKey)
		{
			try
			{
				 // The destination key is passed by ref, so DNManager can hand back a key for the
				 // copy.
				 DNManager.CopyDNMemberInfoCollectionEntry(srcDNMemberInfoCollectionKey, ref destDNMemberInfoCollectionKey);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}
		
		internal bool AreObjectsEqual(IntPtr ptrDNKey1, IntPtr ptrDNKey2)
		{
			try
			{
				// Each native key is copied into a new ManagedDNCollectionKey with
				// Marshal.PtrToStructure, which fills an existing class instance, before the two
				// are compared.
				ManagedDNCollectionKey dNKey1 = new ManagedDNCollectionKey();
				ManagedDNCollectionKey dNKey2 = new ManagedDNCollectionKey();
				Marshal.PtrToStructure(ptrDNKey1, dNKey1);
				Marshal.PtrToStructure(ptrDNKey2, dNKey2);
				return DNManager.AreObjectsEqual(dNKey1, dNKey2);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}
		
		internal bool IsDNObjectKeyValid(int key)
		{
			try
			{
				return DNManager.IsDNObjectKeyValid(key);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}
		
		internal bool IsKeyAssignableFrom(int dnObjectsCollectionKey, int assemblyHashCode, string typeName)
		{
			// Unlike the wrappers above, this method and AreTypesAssignable do not catch, log or
			// rethrow.
			return DNManager.IsKeyAssignableFrom(dnObjectsCollectionKey, assemblyHashCode, typeName);
		}
				
		internal bool AreTypesAssignable(int assemblyHashCode1, string type1, int assemblyHashCode2, string type2)
		{
			return DNManager.AreTypesAssignable(assemblyHashCode1, type1, assemblyHashCode2, type2);
		}

		#endregion

		#region MgControlIsFocusable

		internal bool IsControlFocusable(int taskID, int ditIdx)
		{
			// Asks the GUI layer whether the control can take focus, using the 1-based ditIdx.
			return Commands.canFocus(RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1));
		}

		#endregion

		#region Print Preview

		internal void PrintPreviewStart(double contextID, IntPtr ioPtr, int copies, bool enablePDlg, uint callerWindowTaskId)
		{
			// The print preview form is the context's frame form when it has one, otherwise the
			// top-most form of the calling task.
			Task callerWindow = RTEmanager.TasksManager.GetTaskByID((int)callerWindowTaskId);
			MgFormBase form = ContextsManager.GetRuntimeContext((long)contextID).FrameForm;
			if (callerWindow != null && form == null)
				form = callerWindow.getTopMostForm();
			Commands.printPreviewStart((long)contextID, ioPtr, copies, enablePDlg, form);
		}

		internal void PrintPreviewSetCursor(IntPtr prnPrevData)
		{
			Commands.printPreviewSetCursor(prnPrevData);
		}

		internal void PrintPreviewUpdate(IntPtr prnPrevData)
		{
			Commands.printPreviewUpdate(prnPrevData);
		}

		internal void CreateRichWindow(double contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle)
		{
            Commands.CreateRichWindow((long)contextID, ctrlPtr, prmPtr, style, dwExStyle);
		}

		internal int ShowPrintDialog(IntPtr gpd)
		{
			return Commands.showPrintDialog(gpd);
		}

		internal void PrintPreviewClose(IntPtr printPreviewData, IntPtr hWnd)
		{
			Commands.printPreviewClose(printPreviewData, hWnd);
		}

		internal IntPtr PrintPreviewGetActiveForm()
		{
			return Commands.printPreviewGetActiveForm();
		}

		internal IntPtr CreateGuiWindow(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam)
		{
			return Commands.CreateGuiWindow(exStyle, className, windowName, style, x,
																		y, width, height, hwndParent, hMenu, hInstance,
																		lParam);
		}

		internal void DestroyGuiWindow(IntPtr hWndPtr)
		{
			Commands.DestroyGuiWindow(hWndPtr);
		}

		internal void PrintPreviewShow(IntPtr hWnd)
		{
			Commands.printPreviewShow(hWnd);
		}

		#endregion //Print Preview

		#region Help

		internal void CloseHelp(int taskID)
		{

			// A call for a task other than its context's last focused task is redirected by
			// calling this method again with that task's tag, parsed as an int.
			Task curTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			RuntimeContext curContext = curTask != null ? ContextsManager.GetRuntimeContext(curTask.ContextID) : null;
			
			//default close by last focused task
			if ( curTask != null && 
				curContext.LastFocusedTask != null && 
				curTask != curContext.LastFocusedTask)
			{
				CloseHelp(Int32.Parse(curContext.LastFocusedTask.getTaskTag()));
				return;
			}

			// The help is closed on the task's top-most form, or on the orphan form with this ID.
			// A window-list form without its own internal help window passes the close to its
			// top-most frame form.
			MgFormBase form = curTask != null ? curTask.getTopMostForm() : RTEmanager.TasksManager.GetOrphanForm(taskID);
			// Task will be null for orphan form
			// Dialog close
			if (form != null)
			{
				if (form.IsValidWindowTypeForWidowList && form.GetInternalHelpWindowForm() == null)
				{
					form = form.getTopMostFrameForm();
					if (form != null)
						form.CloseInternalHelp();
				}
				else
					form.CloseInternalHelp();
			}			
		}

		private void ShowWindowsHelp(string filePath, HelpCommand helpCmd, string helpKey)
		{
			//Translates the path factor logical name 
			filePath = RTEmanager.CoreExecutor.TranslateLogicalName(Manager.GetCurrentContextID(), filePath);

			try
			{
				if (String.IsNullOrEmpty(filePath))
				{
					RTEmanager.CoreExecutor.WriteErrorToLog(Manager.GetCurrentContextID()
						, "Help URL is invalid");
				}
				else
				{
					Manager.ShowWindowHelp(filePath, helpCmd, helpKey);

				}
				
			}
			catch (Exception ex)
			{
				RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID()
						, ex.Message);
			}
        }

        #endregion
		#region Counter Progress Screen

		private int OpenCounterProgressScreen(double contextID, int taskID, string title)
		{
			// Falls back to the context's main program at control index 0. The returned screen ID
			// is what UpdateCounterProgressScreen and CloseCounterProgressScreen take.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID) ??
						RTEmanager.GetMainProgram((long)contextID, 0);
			return CounterProgressScreenManager.OpenScreen(task.getTopMostForm(),task, title);
		}
		private void UpdateCounterProgressScreen(int screenID, int counter)
		{
			CounterProgressScreenManager.UpdateScreen(screenID, counter);
		}
		private void CloseCounterProgressScreen(int screenID)
		{
			CounterProgressScreenManager.CloseScreen(screenID);
		}
		#endregion

		#region WSGateway

		private string ExecuteWSGatewayRequest(int assemblyHashCode, 
						string wcfClientProxyClassName, string methodName, 
						string wcfEndpointElementName, string request, string createMember, string updateMember, string deleteMember)
		{
			// The request runs through the current runtime context's WebsInvoker, and its response
			// string is returned unchanged.
			var context = ContextsManager.GetRuntimeContext(Manager.GetCurrentContextID());
			return context.WebsInvoker.ExecuteRequest(assemblyHashCode, wcfClientProxyClassName, methodName, 
														wcfEndpointElementName, request, createMember, updateMember, deleteMember);
		}

		#endregion //WSGateway

		private void EraseLastControlInfo(double contextID)
		{
			RuntimeContext context = ContextsManager.GetRuntimeContext((long)contextID);
			context.EraseLastControlInfo();
		}

		#region Authentication

		/// <summary>
		/// Holds the input language that was active before the authentication dialog, so it can be
		/// restored afterwards.
		/// </summary>
		public InputLanguage orgInputLanguage { set; get; }

		/// <summary>
		/// Reopens the dialog after each failed check until authentication succeeds or the user
		/// cancels. result starts true and becomes false on success, so the method returns true
		/// after success and false after a cancel. The input language is restored at the end in
		/// both cases, and the language bar refresh is queued before and after under the same
		/// condition.
		/// </summary>
		private bool ShowAuthenticationDialog(string userName, string password, string applicationName)
        {
			bool result = true;
			orgInputLanguage = Application.CurrentInputLanguage;
			AuthenticationDialogHandler dialogHandler = new AuthenticationDialogHandler(userName, password, applicationName, string.Empty);
			
			if (Manager.Environment.Language == 'H' && !Manager.Environment.GetSpecialEngLogon()) {
				Commands.addAsync(CommandType.REFRESH_LANGUAGE_BAR_STATE, null, 0, true, false);
			}

			DialogResult dialogResult = dialogHandler.openDialog();

			while(dialogResult != DialogResult.Cancel)
			{
				UsernamePasswordCredentials credentials = dialogHandler.getCredentials();
				bool authenticationResult = RTEmanager.CoreExecutor.Authenticate(credentials.Username, credentials.Password);
				if (authenticationResult)
				{
					result = false;
					break;
				}
				else
				{
					dialogResult = dialogHandler.openDialog();
				}
			}

			if (Manager.Environment.Language == 'H' && !Manager.Environment.GetSpecialEngLogon()) {
				Commands.addAsync(CommandType.REFRESH_LANGUAGE_BAR_STATE, null, 0, true, true);
			}
			dialogHandler.closeDialog();
			Application.CurrentInputLanguage = orgInputLanguage;
			return !result;
		}

		#endregion

		#region Expression API
		
		internal int EvaluateOpcode(int taskID, int opCode, IntPtr expVals, int size, ref IntPtr resVal)
		{
			// size sets how many values are read from expVals. The result is read from resVal,
			// evaluated into, and written back to the same pointer.
			ManagedExpVal[] managedExpVals = new ManagedExpVal[size];
			MarshalUtils.UnMarshalToArray(expVals, managedExpVals);
			ManagedExpVal managedResVal = (ManagedExpVal)MarshalUtils.UnMarshalIntPtrToObject(resVal, typeof(ManagedExpVal));
			Task myTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			int retVal = new RteExpressionEvaluator().EvaluateOpcode(myTask, opCode, managedExpVals, ref managedResVal);
			MarshalUtils.MarshalObjectToIntPtr(managedResVal, resVal, false);
			return retVal;
		}

		#endregion


		#region Clip API

		internal bool EvalClipWrite(int taskID, String clipdata)
		{
			// Writes the clipboard first, then, when the task's last parked control is a
			// modifiable text or tree edit, tells the core executor to enable paste for it. Always
			// returns true.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			Manager.ClipboardWrite(null, clipdata);
			
			if (task != null && task.getLastParkedCtrl() != null)
			{
				MgControlBase ctrl = task.getLastParkedCtrl();

				if (ctrl.isTextOrTreeEdit() && ctrl.isModifiable())
				{
					RTEmanager.CoreExecutor.EnablePaste(task.ContextID, ctrl.getForm().getTask().getTaskTag(), ctrl.getDitIdx(), true);
				}
			}
			return true;
		}

		internal String EvalClipRead()
		{
			String clipdata = string.Empty;
			clipdata = Manager.ClipboardRead();
			return clipdata;
		}

		#endregion

		#region Drag & Drop 

		internal void DragSetData(int taskID, int ditIdx, int lineNo)
		{
			// the same task
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			MgControlBase ctrl = task.getCtrl(ditIdx - 1);

			Manager.DragSetData(ctrl, lineNo);
		}

		internal void BeginDrag(int taskID, int ditIdx, int lineNo)
		{
			// maybe tree node editor
			Task myTask = RTEmanager.TasksManager.GetTaskByID(taskID);
			// The task's top-most form goes to the drag as the source form together with the
			// control and line.
			MgFormBase formBase = myTask.getTopMostForm();

			Manager.BeginDrag(myTask.getCtrl(ditIdx - 1), formBase, lineNo);
        }

		internal void HandleDrop(int taskID, int ditIdx)
		{
			MgControlBase ctrl = RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			// The drop goes to the mask editor as a fixed action code with no character and no IME
			// data.
			Manager.TextMaskEditor.ProcessAction(ctrl, 410, null, null);
        }
		#endregion

		#region InvokeOs

		internal int InvokeOS(string osCommand, bool wait, bool blockUI, int show, ref string errMsg, ref int exitCode)
		{
			// errMsg is cleared first. When both wait and blockUI are set, the UI-blocking count
			// is raised before the launch and lowered after the call returns.
			errMsg = null;
			if (wait & blockUI)
			{
				ContextsManager.UpdateUIBlockingOperationsCount(true);
			}
			int ret = ProcessLauncher.InvokeOS(osCommand, wait, (CallOsShow)show, ref errMsg, ref exitCode);
			if (wait & blockUI)
			{
				ContextsManager.UpdateUIBlockingOperationsCount(false);
			}
			return ret;
		}

		// Executes the UDP invokation in the UI thread
		internal int InvokeUDPInGUIThread(double contextID)
		{
			return Commands.invokeUDP(contextID);
		}

		#endregion //InvokeOs

		#region DotNetAPIs

		private void LoadAssembly(string assemblyName, IntPtr ptrAssemblyContents, int contentLength, bool isGuiThreadExecution)
		{
			try
			{
				// Loads assembly bytes from native memory of the given length;
				// isGuiThreadExecution is passed through, and failures follow the log-then-rethrow
				// pattern.
				DNSnippetManager.LoadAssembly(assemblyName, ptrAssemblyContents, contentLength, isGuiThreadExecution);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		private bool IsAssemblyLoaded(string assemblyName)
		{
			return DNSnippetManager.IsAssemblyLoaded(assemblyName);
		}

		private IntPtr ExecuteDotNetSnippet(string assemblyName, string methodName, ref IntPtr expValsPtr, int expValsCount)
		{
			try
			{
				// Runs the named method of a loaded snippet assembly with the native values; the
				// returned pointer comes from DNSnippetManager, and FreeMemory releases such
				// pointers.
				return DNSnippetManager.ExecuteDotNetSnippet(assemblyName, methodName, ref expValsPtr, expValsCount);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}

		private void FreeMemory(IntPtr ptr)
		{
			MarshalUtils.FreeIntPtr(ptr);
		}

		private void ConvertDNTypeToDefaultMagicType(ref IntPtr expVal)
		{
			try
			{
				// Looks up the .NET object by the int key held in the value's data, converts it to
				// the default storage type for its runtime type, and writes the result back into
				// the same native value.
				ManagedExpVal managedExpVal = (ManagedExpVal)MarshalUtils.UnMarshalIntPtrToObject(expVal,
														typeof(ManagedExpVal));
				int objKey = (int)MarshalUtils.UnMarshalIntPtrToObject(managedExpVal.data, typeof(int));
				DNMemberInfo mbrInfo = DNMemberInfoCollection.getInstance().get(objKey);

				if (mbrInfo != null)
				{
					Type type = ReflectionServices.GetType(mbrInfo.value);
					object dotNetValue = mbrInfo.value;
					StorageAttribute defaultMagicType = DNConvert.getDefaultMagicTypeForDotNetType(type);
					string serializedValue = DNConvert.convertDotNetToMagic(dotNetValue, defaultMagicType);
					GuiExpressionEvaluator.ExpVal convertedExp = new GuiExpressionEvaluator.ExpVal(defaultMagicType, false, serializedValue);
					managedExpVal.attr = Convert.ToSByte(convertedExp.Attr); //deciaml attr
					// ConvertExpValToManagedExpVal runs twice: first to learn the length, then,
					// after a buffer of that length has been allocated into data, to fill it.
					int len = RteExpressionEvaluator.ConvertExpValToManagedExpVal(convertedExp, ref managedExpVal);
					managedExpVal.len = len;
					managedExpVal.attr = (sbyte)defaultMagicType; //hex attr
					managedExpVal.data = MarshalUtils.AllocIntPtr(len);
					RteExpressionEvaluator.ConvertExpValToManagedExpVal(convertedExp, ref managedExpVal);
				}
				else
				{
					expVal = IntPtr.Zero;
				}
				MarshalUtils.MarshalObjectToIntPtr(managedExpVal, expVal, false);
			}
			catch (Exception exception)
			{
				if (!(exception is DNException))
				{
					RTEmanager.CoreExecutor.WriteExceptionToLog
					(
						Manager.GetCurrentContextID(),
						exception.Message + "\n" + exception.StackTrace
					);
				}
				throw exception;
			}
		}


		#endregion

		#region Context Management

		//after run-time reset, this methos is called
		internal void OnRuntimeReset()
		{
			//Remove the cached images - must be called in the gui thread
			Commands.ClearImagesCache();
			// The window list and the application menus are dropped after the image cache has been
			// cleared.
			Manager.MenuManager.WindowList.RemoveAll();
			Manager.MenuManager.removeApplicationMenus();

			// Since all running tasks are terminated, it is safe to unload assemblies
			DNSnippetManager.RemoveDNSnippetAssemblies(); 

		}
		
		internal void OnContextCreation(double contextID, bool isClientContext)
		{
			// The same flag passed to OnContextTermination decides whether TasksManager's context
			// is cleared too.
			if (isClientContext)
			{
				ContextsManager.CreateClientContext((long)contextID);
			}
			else
			{			
				ContextsManager.CreateOLContext((long)contextID);
			}
		}
		
		internal void OnContextTermination(double contextID, bool isClientContext)
        {
			// The runtime context is always removed; only non-client contexts also clear
			// TasksManager's context.
			ContextsManager.RemoveRuntimeContext((long)contextID);
			if (!isClientContext)
			{
				RTEmanager.TasksManager.ClearContext();
			}
        }

		internal void OnContextKill(double contextID, bool isClientContext) 
		{
            // Non-client contexts terminate all their tasks first; both kinds then go through the
            // normal termination.
            if (!isClientContext)
            {				
				ContextsManager.GetRuntimeContext((long)contextID).TerminateAllTasks();
            }
			OnContextTermination(contextID, isClientContext);
        }

		internal void SetCurrentContextID(double contextID)
		{
			// The double ID is cast to long before it becomes the current context.
			Manager.SetCurrentContextID((long)contextID);
		}		

		internal void InitMainProgramFormForParallelContext(int taskID)
		{
			// Finds the main program for the task's context and control index and sets up GUI
			// objects on its form as an MDI frame.
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			RuntimeContext context = ContextsManager.GetRuntimeContext(task.ContextID);
			Task mainTask = (Task)RTEmanager.TasksManager.GetMainProgByCtlIdx(task.ContextID, task.getCtlIdx());
		
			MgForm MDIFrame = (MgForm)mainTask.getForm();
			MDIFrame.InitGuiObjectsForMDIFrame();
		}

		internal void CloseMainProgramFormForParallelContext(int taskID, ref bool isLastMDICtx)
		{			
			Task task = RTEmanager.TasksManager.GetTaskByID(taskID);
			RuntimeContext context = ContextsManager.GetRuntimeContext(task.ContextID);
			// IsClosing is set on the context before the frame is closed; isLastMDICtx is filled
			// in by TasksManager.
			context.IsClosing = true;
			RTEmanager.TasksManager.CloseMDIFrameForParallelContext(context, ref isLastMDICtx);
		}

		#endregion //ContextManagement

		#region Other

		internal bool IsGuiThread()
		{
			// Both thread helpers hand off to Misc, which keeps track of the thread state.
			return Misc.IsGuiThread();
		}
		
		internal void MarkWorkThread()
		{
			Misc.MarkWorkThread();
		}

		#endregion				// Other

		#region Unit Test Methods

		/// <summary>
		/// Fills fixed sample values into the three ref arguments. The string is allocated with
		/// StringToHGlobalUni, so the caller owns it and can free it through FreeAllocatedMemory.
		/// The structure is read from the pointer, changed, and written back in place with false,
		/// so its old contents are not freed first.
		/// </summary>
		internal void UnmanagedToManagedSampleMethod(ref int intDataRef, ref IntPtr wcStrPtr, ref IntPtr refUnmanagedSampleClass)
		{
			//intData
			intDataRef = 100;
      
			//Unicode string
			wcStrPtr = Marshal.StringToHGlobalUni("Sample Vendor");
      
			//Sample Class
			BridgeTestClass_M bridgeTestClass_M = (BridgeTestClass_M)Marshal.PtrToStructure(refUnmanagedSampleClass, typeof(BridgeTestClass_M));
			bridgeTestClass_M.Str = "Hello world !";
			bridgeTestClass_M.iVar = 1000;
			bridgeTestClass_M.bnFlag = true;
			bridgeTestClass_M.arr = new sbyte[] { 77, 65, 71, 73, 67, 0 };
			bridgeTestClass_M.obj.i = 2000;
			bridgeTestClass_M.obj.j = 3000;
			Marshal.StructureToPtr(bridgeTestClass_M, refUnmanagedSampleClass, false);
		}

		internal void FreeAllocatedMemory(ref IntPtr dataPtr)
		{
			// Frees the block from the HGlobal heap, then zeroes the caller's pointer.
			Marshal.FreeHGlobal(dataPtr);//Free memory of intData and wcstr
			dataPtr = (IntPtr)0;
		}

        #endregion //Methods for UNitTest

        #region PulldownMenus

        internal string EvalGetMenuPath(double contextID, int ctlIdx, int taskID)
		{
			// The path is resolved in the main program of the given context and control index,
			// using the last clicked menu UID kept on the context of taskID's task; that task is
			// looked up by its ID as a string.
			Task maintask = RTEmanager.GetMainProgram((long)contextID, ctlIdx);
			int uid = ContextsManager.GetRuntimeContext(RTEmanager.TasksManager.GetTaskByID(taskID.ToString()).ContextID).LastClickedMenuUid;
			return Manager.MenuManager.GetMenuPath(maintask, uid);
		}

		internal bool EvalMenuCheckByName(int taskID, String entryName, bool check)
		{
			// The menu-changing methods below look tasks up by string ID, change the menu, flush,
			// and return the menu manager's result; EvalGetMenuIdx and EvalMenuReset do not flush.
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			bool result = Manager.MenuManager.MenuCheckByName(task, entryName, check);
			Commands.beginInvoke();
			return result;
		}

		internal bool EvalMenuShowByName(int taskID, String entryName, bool show)
		{
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			bool result = Manager.MenuManager.MenuShowByName(task, entryName, show);
			Commands.beginInvoke();
			return result;
		}

		internal bool EvalMenuEnableByName(int taskID, String entryName, bool enable)
		{
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			bool result = Manager.MenuManager.MenuEnableByName(task, entryName, enable);
			Commands.beginInvoke();
			return result;
		}

		internal int EvalGetMenuIdx(double contextID, int ctlIdx, String entryName, bool isPublic) 
		{
            Task maintask = RTEmanager.GetMainProgram((long)contextID, ctlIdx);
            return Manager.MenuManager.GetMenuIdx(maintask, entryName, isPublic);
		}
		
		internal bool EvalMenuAdd(double contextID, int ctlIdx, int taskID, int menuIndex, String menuPath)
		{
            Task maintask = RTEmanager.GetMainProgram((long)contextID, ctlIdx);           
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			bool result = Manager.MenuManager.MenuAdd(maintask, task, menuIndex, menuPath);
			Commands.beginInvoke();
			return result;
		}

		internal bool EvalMenuRemove(double contextID, int ctlIdx, int taskID, int menuIndex, String menuPath)
		{
			Task maintask = RTEmanager.GetMainProgram((long)contextID, ctlIdx); ;
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			bool result = Manager.MenuManager.MenuRemove(maintask, task, menuIndex, menuPath);
			Commands.beginInvoke();
			return result;
		}

		internal bool EvalMenuReset(double contextID, int ctlIdx, int taskID)
		{
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
            Task maintask = RTEmanager.GetMainProgram((long)contextID, ctlIdx);
			return Manager.MenuManager.MenuReset(maintask, task);
		}

		internal bool EvalMenuSetName(int taskID, String entryName, String entryText)
		{
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			bool result = Manager.MenuManager.SetMenuName(task, entryName, entryText);
			Commands.beginInvoke();
			return result;
		}

		/// <summary>
		/// Runs the menu entry bound to a key and modifier. Returns false when the task is unknown
		/// or when a program or OS command entry ran, and true when no entry matched or an event
		/// entry was dispatched.
		/// </summary>
		internal bool ExecuteMenuForKeyboard(int taskID, int keyCode, int modifierCode){
			KeyboardItem keyboardItem = new KeyboardItem(keyCode, getModifier(modifierCode));
			MenuEntry menuEntry = null;
			Task task = (Task)RTEmanager.TasksManager.GetTaskByID(taskID.ToString());
			string sourceContextName = "";

			if (task == null)
				return false;

			MgForm form = (MgForm)task.getTopMostForm();
			if (form != null && form.ConcreteWindowType != WindowType.SDI)
				form = (MgForm)form.getTopMostFrameForm();	// Menu entry can be executed only from a parent form menu bar, not from the form itself

			if (form != null)
            {
            menuEntry = form.getMenuEntrybyAccessKey(keyboardItem, MenuStyle.StyleMenu);
            }                        

			if (menuEntry != null)
			{

				// An event entry with a destination context passes that name as sourceContextName
				// to the handlers below; otherwise it stays empty.
				if (menuEntry is MenuEntryEvent && ((MenuEntryEvent)menuEntry).DestinationContext != null)
				{
					sourceContextName = ((MenuEntryEvent)menuEntry).DestinationContext;
				}
				int[] arrParams = null;
				switch (((GuiMenuEntry)menuEntry).menuType())
				{
					case GuiMenuEntry.MenuType.PROGRAM:
						MenuEntryProgram menuEntryProg = (MenuEntryProgram)menuEntry;
						int prg = menuEntryProg.Idx;
						int comp = menuEntryProg.Comp;
            int ctlIdx = menuEntryProg.getParentMgMenu().CtlIdx;                        
						char sourceCtx = (char)menuEntryProg.SourceContext;

						int ctxidvee = menuEntryProg.ReturnCtxIdVee;						
						// The parameter list is built from the entry's main program variables with
						// "Skip" turned into -1.
						arrParams = prepareParamList(menuEntryProg.MainProgVars);
						RTEmanager.CoreExecutor.HandleProgramMenuSelection(task.ContextID, prg, comp, ctlIdx, arrParams, ctxidvee, sourceCtx, true, form);
						break;
					case GuiMenuEntry.MenuType.OSCOMMAND:
						MenuEntryOSCommand menuEntryOs = (MenuEntryOSCommand)menuEntry;
						RTEmanager.CoreExecutor.HandleOSCommandMenuSelection(task.ContextID, menuEntryOs.OsCommand, menuEntryOs.Wait, (int)menuEntryOs.Show, true);
						break;
					case GuiMenuEntry.MenuType.EVENTKEYBOARD:
						MenuEntryEvent menuEntryEvtKbd = (MenuEntryEvent)menuEntry;
						RTEmanager.CoreExecutor.AddKeyboardEvent(task.ContextID,
																	menuEntryEvtKbd.KbdEvent.getModifier(), menuEntryEvtKbd.KbdEvent.getKeyCode(), false, '\0', sourceContextName);
						break;
					case GuiMenuEntry.MenuType.USEREVENT:
						MenuEntryEvent menuEntryUsrEvt = (MenuEntryEvent)menuEntry;
						arrParams = prepareParamList(menuEntryUsrEvt.MainProgVars);						
						RTEmanager.CoreExecutor.HandleUserEventMenuSelection(task.ContextID, menuEntryUsrEvt.UserEvtIdx, menuEntryUsrEvt.UserEvtCompIndex, 0, arrParams, sourceContextName);
						break;
					case GuiMenuEntry.MenuType.INTERNALEVENT:
						MenuEntryEvent menuEntryIntEvt = (MenuEntryEvent)menuEntry;
						arrParams = prepareParamList(menuEntryIntEvt.MainProgVars);
						RTEmanager.CoreExecutor.HandleInternalEventMenuSelection(task.ContextID,
																				menuEntryIntEvt.InternalEvent, arrParams, sourceContextName);

						break;
				}

				if (!(menuEntry is MenuEntryEvent))
				{
					//don't let the runtime to raise the application event in this case
					return false;
				}

			}
			//to allow the events on the application level 
			return true;
		}

		internal void RefreshMenusText(double contextID)
		{
			Manager.MenuManager.RefreshMenusText((long) contextID);
		}
		#endregion

		#region SendChar

		private void SendChar(int taskID, int ditIdx, int line, char chr)
		{
			// The control is cast to GuiMgControl to check whether it sits in a table before the
			// character is posted.
			GuiMgControl guiCtrl = (GuiMgControl) RTEmanager.TasksManager.GetTaskByID(taskID).getCtrl(ditIdx - 1);
			// fake the requested line only for non-table controls
			if (!guiCtrl.IsTableChild)
			{
				line = 0;
			}
			Commands.postCharEvent(guiCtrl, line, chr);
		}

		#endregion //SendChar
		#endregion

		#region DataView Control

		/// <summary>
		/// Forwards the data view control requests to the data view control manager of the task's form
		/// </summary>
		private static class DVControlManager
		{
			/// <summary>
			/// Each request looks up the task's form DVControlManager again, so no manager is
			/// cached between calls.
			/// </summary>
			private static GuiDVControlManager GetDVControlManager(int taskID)
			{
				return RTEmanager.TasksManager.GetTaskByID(taskID).getForm().DVControlManager;
			}

			internal static void InitiateLoadingDataTable(int taskID)
			{
				GetDVControlManager(taskID).InitiateLoadingDataTable();
			}

			internal static void TerminateLoadingDataTable(int taskID)
			{
				GetDVControlManager(taskID).TerminateLoadingDataTable();
			}

			internal static int InsertRow(int taskID)
			{
				return GetDVControlManager(taskID).InsertRow();
			}

			internal static void DeleteRow(int taskID, int rowIdx, ref int nextPosIsn, ref int nextRowIdx)
			{
				GuiDVControlManager dvControlManager = GetDVControlManager(taskID);
				// The deleted row's follow-up position comes back through nextPosIsn, and
				// nextRowIdx is read from the data table's current row after the delete.
				nextPosIsn = dvControlManager.DeleteRow(rowIdx);
				nextRowIdx = dvControlManager.DVDataTableObj.CurrRow;
			}

			internal static void ComputeAndRefreshColumnValue(int taskID, int fldIdx)
			{
				// Registered as ComputeAndRefreshDataViewColumnValue, but it only calls
				// ComputeColumnValue for the field.
				GetDVControlManager(taskID).ComputeColumnValue(fldIdx);
			}

			internal static void RejectColumnChanges(int taskID, int pos, int fldIdx)
			{
				GetDVControlManager(taskID).RejectColumnChanges(pos, fldIdx);
			}
		}

		#endregion
	}
}
