using System;
using System.Collections.Generic;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util.Xml;
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;
using com.torrimex.util;
using com.torrimex.rte.exp;
using com.torrimex.unipaas.management.data;
using com.torrimex.rte.gui;

namespace com.torrimex.rte.tasks
{
	/// <summary>
	/// this class manages all the program tasks
	/// </summary>
	internal class TasksManager : IMGDataTable
	{
		/// <summary>
		/// Shared by every context and thread; reads and writes that go through the helpers below
		/// take _tasksCollectionLock, keyed by the task tag as a string.
		/// </summary>
		static private Dictionary<string, Task> _tasksCollection = new Dictionary<string, Task>();
		static private object _tasksCollectionLock = new object(); // to handle dictionary cocurrent access

		/// <summary>
		/// structure to locate the main program that is suitable for a specific ctlIdx, eventLevel
		/// </summary>
		private struct MainPrgKey
		{
			/// <summary>
			/// The long context ID is kept as a double; two keys are equal only when both the
			/// context ID and the control index match, by the default struct equality.
			/// </summary>
			private double _contextID;
			private int _ctlIdx;

			internal MainPrgKey(long contextID, int ctlIdx)
			{
				_contextID = contextID;
				_ctlIdx = ctlIdx;
			}
		}

		/// <summary>
		/// holds the main program task according to controle index and event level the lowest event level with the ctlIdx is chosen
		/// </summary>
		static private Dictionary<MainPrgKey, string> _mainPrgsCollection = new Dictionary<MainPrgKey, string>();
		static private object _mainPrgsCollectionLock = new object(); // to handle dictionary cocurrent access

		/// <summary>
		/// this collection represents the forms that were call off-parent
		/// </summary>
		[ThreadStatic] // thread static field for serveral threads using thier own dictionary
		static private Dictionary<int, MgForm> _orphansMgFormsCollection;

		//from TaskManager
		/// <summary>
		/// when should we reset it to null
		/// must be updated on every Task creation
		/// </summary>
		internal Task LastFocusedTask { get; set; }
		
		/// <summary>
		/// CTOR
		/// </summary>
        internal TasksManager()
        {
        }
		
		/// <summary>
		/// Registers the task as the main program of the given context and control index; a later
		/// call with the same pair replaces the earlier task ID, so the last call wins.
		/// </summary>
		internal static void AddMainProgram(long contextID, int ctlID, string taskID)
		{
			MainPrgKey mainPrgKey = new MainPrgKey(contextID, ctlID);
			lock (_mainPrgsCollectionLock)
			{
				// remove the main program if it exists, otherwise the assumption that only the lowest levele is kept breaks
				if (_mainPrgsCollection.ContainsKey(mainPrgKey))
					_mainPrgsCollection.Remove(mainPrgKey);
				_mainPrgsCollection.Add(mainPrgKey, taskID);
			}
		}

		/// <summary>
		/// removes main program from dictionary
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="ctlIdx"></param>
		internal static void RemoveMainProgram(long contextID, int ctlIdx)
		{
			// Removing a key that is not present does nothing, so closing a task twice does not
			// throw here.
			MainPrgKey mainPrgKey = new MainPrgKey(contextID, ctlIdx);
			lock (_mainPrgsCollectionLock)
			{
				_mainPrgsCollection.Remove(mainPrgKey);
			}
		}
		
		/// <summary>
		/// Adds the task to the tasks collection.
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="task"></param>
		internal static void AddTask(string taskID, Task task)
		{
			// Dictionary.Add throws on a duplicate task ID, so a task tag may be registered only
			// once until RemoveTask is called.
			lock (_tasksCollectionLock)
			{
				_tasksCollection.Add(taskID, task);
				// The ID must be a decimal integer string, because Int32.Parse throws otherwise,
				// after the task has already been added.
				DebugAssertNoCircularAncestors(Int32.Parse(taskID));
			}
		}

		/// <summary>
		/// Removes the task from the tasks collection
		/// </summary>
		/// <param name="taskID"></param>
		internal static void RemoveTask(string taskID)
		{
			lock (_tasksCollectionLock)
			{
				_tasksCollection.Remove(taskID);
			}
		}

		/// <summary>
		/// Returns an array containing all tasksCollection keys.
		/// </summary>
		/// <returns></returns>
		internal static List<string> GetKeysFromTasksCollection()
		{
			// Returns a snapshot copied under the lock, so callers may enumerate it while tasks
			// are added or removed.
			List<string> keys = null;
			lock (_tasksCollectionLock)
			{
				keys = new List<string>(_tasksCollection.Keys);
			}
			return keys;
		}

		/// <param name="taskID"></param>
		internal static void DebugAssertNoCircularAncestors(int taskID)
		{
		}

		/// <summary>
		/// Retrurns the task with a given ID/Tag
		/// Whilst this looks very similar to (the more usablet GetTaskByID(String id), it is being called from the Mp4 (Because R-number widen from Int32 to Int64)
		/// Clients of the RTE Singelton that are C# can use either.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		internal Task GetTaskByID(int id)
		{
			string idAsString=null;
			// A negative ID maps to null, so the string overload returns null instead of looking
			// up a tag such as "-1".
			if(id>=0)
			  idAsString=id.ToString();
			return (Task)GetTaskByID(idAsString);
		}

		
		/// <summary>
		/// Gets an orphan form
		/// </summary>
		/// <param name="taskID"></param>
		/// <returns></returns>
		internal MgForm GetOrphanForm(int taskID)
		{
			MgForm mgForm = null;
			// The orphan dictionary is per thread and created lazily, so a thread that never
			// orphaned a form gets null here.
			if (_orphansMgFormsCollection != null)
				_orphansMgFormsCollection.TryGetValue(taskID, out mgForm);
			return mgForm;
		}

		public ITask GetTaskByID(String id)
		{
			Task task = null;
			// This lookup takes _tasksCollectionLock, like the add, remove and
			// main-program paths.
			if (id != null)
				lock (_tasksCollectionLock)
				{
					_tasksCollection.TryGetValue(id, out task);
				}
			return task;
		}

		/// <summary>
		/// Gets a task according to a program control index
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="ctlIdx"></param>
		/// <returns></returns>
		public ITask GetMainProgByCtlIdx(long contextID, int ctlIdx)
		{
			string taskID;
			bool existsInDict;
			// The two locks are taken one after the other and never nested, so this cannot
			// deadlock against AddMainProgram or AddTask.
			lock (_mainPrgsCollectionLock)
			{
				existsInDict = _mainPrgsCollection.TryGetValue(new MainPrgKey(contextID, ctlIdx), out taskID);
			}
			lock (_tasksCollectionLock)
			{
				// The indexer throws KeyNotFoundException if the main program was registered but
				// its task has since been removed from the tasks collection.
				return existsInDict ? _tasksCollection[taskID] : null;
			}
		}

		/// <summary> Fill data for the Tasks table. </summary>
		internal Task fillData(long contextID, String xmlData, MgFormBase parentForm)
		{
			Task task = null;
			XmlParser parser = new XmlParser(xmlData);
			// The parser is stored on the runtime context because Task.FillData and
			// InitInnerObjects read it from there instead of taking it as an argument.
			ContextsManager.GetRuntimeContext(contextID).Parser = parser;
			do
			{
			} while (InitInnerObjects(parser.getNextTag(), contextID, parentForm, ref task));
			return task;
		}

		internal bool InitInnerObjects(String currTagName, long contextID, MgFormBase parentForm, ref Task task)
		{
			bool readNextTag = true;
			XmlParser parser = ContextsManager.GetRuntimeContext(contextID).Parser;

			switch (currTagName)
			{
				case "xml": //NOTE:since doc is a CDATA we only get the internals 
					// Skips past the closing '>' of the opening tag, so parsing continues inside
					// the CDATA content.
					parser.setCurrIndex(parser.getXMLdata().IndexOf(">", parser.getCurrIndex()) + 1); //skip the xml tag
					break;

				case "/xml":
					parser.setCurrIndex2EndOfTag();
					readNextTag = false;
					break;

				case "task":
					task = new Task(contextID);
					task.FillData(parentForm);
					break;
				case "recompute"://Runtime MP don't initialise the Recompute code
					// The whole recompute section is skipped, from its opening tag to the '>'
					// after "/recompute", so none of its content is parsed.
					parser.setCurrIndex(parser.getXMLdata().IndexOf(">", parser.getCurrIndex()) + 1); //skip the recompute tag
					parser.setCurrIndex(parser.getXMLdata().IndexOf("/recompute", parser.getCurrIndex()) + 1);
					parser.setCurrIndex(parser.getXMLdata().IndexOf(">", parser.getCurrIndex()) + 1); //skip the /recompute tag
					break;
				default:
					if (currTagName.Equals("/task"))
					{
						parser.setCurrIndex2EndOfTag();
						readNextTag = false;
						break;
					}
					// Unknown tags are only logged, and parsing goes on with the next tag.
					RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), String.Format("Tag {0} was not processed", currTagName));
					break;
			}
			return readNextTag;
		}

		/// <summary>
		/// Opens a partially loaded task. The existence of the task in the collection is vital for the creation of new tasks.
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="parentTaskID"></param>
		internal void OpenPartiallyLoadedTask(long contextID, int taskID, int parentTaskID)
		{
			// The task is registered before its tag is set, so it appears under taskID even though
			// getTaskTag may not yet return it; its XML is loaded later, on demand, by
			// LoadIfPartiallyLoaded.
			Task task = new Task(contextID) { IsPartiallyLoaded = true, IsInteractive = false };
			TasksManager.AddTask(taskID.ToString(), task);
			task.setTaskId(taskID.ToString());
			// A parent ID of 0 means there is no parent.
			if (parentTaskID != 0)
				task.StudioParentTask = GetTaskByID(parentTaskID);
		}

		/// <summary>
		/// create a new form according to the task ID, the form may or may not be subform
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="subformParentTaskTag"></param>
		/// <param name="subformDitIdx"></param>
		internal void OpenForm(int taskID, int subformParentTaskTag, int subformDitIdx)
		{
			// The task must already be loaded, because a null task throws at the next line.
			Task task = GetTaskByID(taskID);
			// if it is subform need to set the SFcontrol in the new form
			RuntimeContext runtimeContext = ContextsManager.GetRuntimeContext(task.ContextID);
			// A parent tag of 0 means a top-level form; otherwise the subform control must be set
			// before InitForm runs.
			if (subformParentTaskTag != 0)
			{
				task.IsSubForm = true;
				((MgForm)task.getForm()).SetSubformControl(GetTaskByID(subformParentTaskTag), subformDitIdx);
				
			}
			task.InitForm();
			Manager.OpenForm(task.getForm());
			Manager.DoFirstRefreshTable(task.getForm());
			// The task is recorded as last focused only after the form has been opened and its
			// table first refreshed.
			runtimeContext.LastFocusedTask = task;
			task.getForm().FormRefreshed = true;
		}

		/// <summary>
		/// Activate an orphan form after searching it by executing old gui task
		/// </summary>
		/// <param name="newTaskID">New Current task, to which this form will become active</param>
		/// <param name="oldTaskID">Old gui task</param>
		internal void ActivateOrphanForm(int newTaskID, int oldTaskID)
		{
			// Must run on the thread that parked the form, since the orphan dictionary is thread
			// static.
			MgForm mgForm = GetOrphanForm(oldTaskID);
			_orphansMgFormsCollection.Remove(oldTaskID); // the form no longer in a task that executed Park - so remove the form from the list
														 // Replace task of last parked control
			Task nextTask = GetTaskByID(newTaskID);
			// Control references of the task's current form are cleared only when it is being
			// replaced by a different form.
			if (mgForm != nextTask.getForm())
			{
				nextTask.getForm().removeRefsToCtrls();
			}

			// execute Activate in new context - skip focus to restore focus to opponented control
			nextTask.SetForm(mgForm); // assign the new form to the task
			if (mgForm.isSubForm())
				nextTask.IsSubForm = true;
			else
			{
				// A blocking batch task shown in an MDI child is displayed modally before the
				// window is shown.
				if (nextTask.IsBlockingBatch && mgForm.IsMDIChild) // need to display it modal
					Commands.addAsync(CommandType.SHOW_MODAL, mgForm, true);

				Commands.addAsync(CommandType.SHOW_WINDOW, mgForm); // The MD form may be invisible if none of its children was visible.
				mgForm.Activate(true);
			}
			// The form is bound to its new task only after it is shown and activated.
			mgForm.SetTask(nextTask); // Inform the row about his new task
			mgForm.ReinitControls(); // reset Mg controls to original after displaying on RTE

		}

		/// <summary>
		/// Closes a form (made invisible and then dispose it) (will make the form/task orphan. attempt to execute later).
		/// Calling to execQDispose.
		/// </summary>
		/// <param name="taskID"></param>
		internal void CloseForm(int taskID)
		{
			Task task = GetTaskByID(taskID);
			// If the task is gone, the form is looked up among this thread's orphans; if neither
			// exists, mgForm is null and the next line throws.
			MgForm mgForm = task != null ? (MgForm)task.getForm() : GetOrphanForm(taskID);
			mgForm.SaveUserState();
			// the form the frame keeps to activate when the current one closes
			MgFormBase frame = Manager.GetCurrentRuntimeContext()?.FrameForm;
			MgFormBase keptForm = frame != null && frame.FormToBoActivatedOnClosingCurrentForm != mgForm ? frame.FormToBoActivatedOnClosingCurrentForm : null;
			// Check if the form is already closed, this may be due to race conditions or if it's possible that it was already closed cause an off thread task abort
			if (task == null)
			{
				Task formToBoActivated = null;
				MgFormBase parentForm = mgForm.ParentForm;
				if (keptForm != null)// if there is specific form to activate then check its parent task
					parentForm = keptForm;

				if (parentForm != null && parentForm.getTask() != null)
				{
					int boFormID;
					// A tag that does not parse gives 0, which then looks up task "0".
					Int32.TryParse(parentForm.getTask().getTaskTag(), out boFormID);
					// check if the current form's parent (or the BO form's parent) is already closed, if so don't active the BO form on closing the current form
					formToBoActivated = GetTaskByID(boFormID);
				}
				// If the parent task (or the task of the form to activate) is already closed,
				// activating the parent on close is suppressed.
				if (formToBoActivated == null)
				{// this form is already closed and here is its abort happens from off thread, so we can ignore its activating procedures - might be needed for non batch mode, for batch we need all the closed forms
					mgForm.DoNotActivateParentOnClose = true;
				}
			}
			
			// References to controls are removed only after the abort, because the abort still
			// uses them.
			Manager.Abort(mgForm, null);
			if (keptForm != null && keptForm.Opened && !mgForm.DoNotActivateParentOnClose)
				Commands.ActivateForm(keptForm);
			// this is a hack: while the abort of ChildForm happens, they access this muliple time for treeing procedures
			// setting null influence the it behavior for runtime
			mgForm.removeRefsToCtrls();

			if (task != null)
			{
				task.SetForm(null);
				RuntimeContext runtimeContext = ContextsManager.GetRuntimeContext(task.ContextID);
				// The context frame form is cleared so it does not keep pointing at a disposed
				// form.
				if (mgForm == runtimeContext.FrameForm)
				{
					runtimeContext.FrameForm = null;
				}
			}
			else // an orphan form
				_orphansMgFormsCollection.Remove(taskID);
		}

		/// <summary>
		/// an ROW that was assined to the current form is actually still linked to a previouse form to keep all its visual settings , this method works in such cases
		/// </summary>
		/// <param name="taskID"></param>
		internal void StoreLastOrphanFormInFrame(int taskID, bool store)
		{
			Task task = GetTaskByID(taskID);
			Manager.StoreLastOrphanFormInFrame(task != null ? (MgForm)task.getForm() : GetOrphanForm(taskID), store);
		}

		/// <summary>
		/// Closes a task. Disposing the task if it is the last task that uses its form.
		/// </summary>
		internal void CloseTask(int taskID, bool currentTaskFormIsNowOrphan, int triggeringTaskID, bool inSubformArea, bool restoreFocus)
		{
			Task task = GetTaskByID(taskID);
			bool focusSet = false;
			
			// A second close of the same task returns here, because the first close removed it
			// from the collection.
			if (task == null) //only one socket can call VisacqRestoreFocus and close the task
				return;


			// invokingTask is dereferenced below without a null check whenever focus is restored.
			Task invokingTask = GetTaskByID(triggeringTaskID);

			MgForm mgForm = (MgForm) task.getForm();

			if (!task.isMainProg() && currentTaskFormIsNowOrphan)
			{
				if (_orphansMgFormsCollection == null)
					_orphansMgFormsCollection = new Dictionary<int, MgForm>();
				// Dictionary.Add throws if the same task ID is already orphaned on this thread.
				_orphansMgFormsCollection.Add(taskID, mgForm); // add the orphan GuiTask  to list of GUI tasks (orphan tasks)
				task.DataViewWasRetrieved = false; // reset sign to make sure data view is refreshed in subnext execution

				// restore the focus to invokingTask only when task is not subform or we are interactively closing subform
				// in subform area there's no need to call setfocus cause this will be dome in the setfocus called in closeDisplay by non-UserClose
				// in command area there is a need to call setFocus cause by mouse click tasktag that is being closed is different than tasktag of userclose
				if (!task.IsSubForm | inSubformArea)
                {
					if (invokingTask.getForm() != null) // a dead task does not have form
					{
						// set focus to restore the focus to invokingTask
						Manager.SetFocus(invokingTask, null, -1, true);
						focusSet = true;
					}
				}
				if (task.IsBlockingBatch)
				{
					Commands.addAsync(CommandType.SHOW_MODAL, mgForm, false);// the SimpleMode+eExcecuted inside an OpenWindow wont be unhide
				}
			}
			if (restoreFocus || focusSet) // close window restore focus to invokingTask
			{
				// restoreFocus alone forces focus back; an earlier SetFocus also forces it only
				// for a modal window or inside a subform area.
				if (restoreFocus || (focusSet && (mgForm.ConcreteWindowType == WindowType.MODAL || inSubformArea))) 
				{
					MgControlBase invokingTaskLastParked = invokingTask.getLastParkedCtrl();
					int invokingTaskLine = invokingTaskLastParked == null ? 0 : invokingTaskLastParked.getDisplayLine(false);
					Manager.SetFocus(invokingTask, invokingTaskLastParked, invokingTaskLine, true);
				}
				// make parent form active
				// need to bring parent form to front 
				Task taskAllowingActivationOfItsForm = invokingTask;
				// Walks up the subform chain to the first non-subform task, whose form is the one
				// activated.
				while (taskAllowingActivationOfItsForm.IsSubForm)
					taskAllowingActivationOfItsForm = (Task)taskAllowingActivationOfItsForm.getForm().getSubFormCtrl().getForm().getTask();
				((MgForm)taskAllowingActivationOfItsForm.getForm()).Activate(false);

			}

			// This instance property and the runtime context's property are reset separately; the
			// first goes to the invoking task, the second to null.
			if (LastFocusedTask == task) // closed task is LastFocusedTask, reset to parent task after closing
				LastFocusedTask = invokingTask; //will either be null or assigned by SetFocus

			RuntimeContext runtimeContext = ContextsManager.GetRuntimeContext(task.ContextID);
			if (task == runtimeContext.LastFocusedTask) // closed task is LastFocusedTask, reset to null after closing. Effect of list of context is 2 level up
				runtimeContext.LastFocusedTask = null;

			// remove menu last
			if (task.isMainProg())
			{
				// remove task menu if it's not a partially loaded task, because that task's menu is removed either way
				if (!task.IsPartiallyLoaded)
                {
					string menusFileURL = task.getMenusFileURL();
					// The menu referenced by the closed task is removed from Active_menu_list in remove_app_menu_item.
					Manager.MenuManager.removeApplicationMenu(menusFileURL);
                }
				TasksManager.RemoveMainProgram(task.ContextID, task.getCtlIdx());
			}

			// Remove task from list of tasks
			TasksManager.RemoveTask(task.getTaskTag());
		}

		/// <summary>
		/// dispose orphan forms in a given Runtime context
		/// </summary>
		internal void ClearContext()
		{
			// Only this thread's orphans are aborted, because the dictionary is thread static.
			if (_orphansMgFormsCollection != null)
			{
				foreach (KeyValuePair<int, MgForm> curOrphansMgForms in _orphansMgFormsCollection)
					Manager.Abort(curOrphansMgForms.Value, null);
				_orphansMgFormsCollection.Clear();
			}
		}

		internal List<MgFormBase> GetTopMostForms(long contextID)
		{
			List<MgFormBase> topMostForms = new List<MgFormBase>();
			List<Task> valueCollection;
			lock (_tasksCollectionLock)
			{
				// A snapshot of the values is copied under the lock; the loop below enumerates
				// the copy, so other threads may change the collection meanwhile.
				valueCollection = new List<Task>(_tasksCollection.Values);
			}
			foreach (Task task in valueCollection)
			{
				if (task.ContextID == contextID)
				{
					MgFormBase mgForm = task.getForm();
					// Subform forms are left out; only top-level forms of the given context are
					// returned.
					if (mgForm != null && !mgForm.isSubForm())
						topMostForms.Add(mgForm);
				}
			}
			return topMostForms;
		}

		internal void CloseMDIFrameForParallelContext(RuntimeContext runtimeContext, ref bool isLastMDICtx)
		{
			RuntimeContext globalContext = ContextsManager.GetRuntimeContext(ContextsManager.GlobalcontextID);
			bool isLastParallelMDIContext = ContextsManager.IsLastParallelMDIContext(runtimeContext.ContextID);

			// remove MDI frame menu
			if (runtimeContext.IsMDI || runtimeContext.IsModal)
			{
				MgMenu mgMenu = runtimeContext.FrameForm.getPulldownMenu();

				//NOTE: Context's FrameForm doesn't have a Menu assigned if set invisible
				if ( mgMenu != null)
				{
					// Menus and status bar are refreshed only when the closing context was the
					// last activated MDI context or the last parallel MDI one.
					if (ContextsManager.LastActivatedMDICtxId == runtimeContext.ContextID || isLastParallelMDIContext)
						globalContext.RefreshMenusAndStatusBar();

					isLastMDICtx = isLastParallelMDIContext;
					Commands.addAsync(CommandType.SET_MENU, null, 
						(GuiMgForm)runtimeContext.FrameForm, MenuStyle.STANDARD, 
						(GuiMgMenu)mgMenu, true);

					// remove the toolbar from current MDI form also
					// removing toolbar from pane is not possible, so rather hide it
					if (runtimeContext.FrameForm.ShouldCreateToolbar && mgMenu.getToolbar(runtimeContext.FrameForm) != null)
						Commands.addAsync(CommandType.SET_TOOLBAR, (GuiMgForm)runtimeContext.FrameForm, 
								mgMenu.getToolbar(runtimeContext.FrameForm));

					// Flushes the queued menu and toolbar commands before the frame form is
					// cleared below.
					Commands.beginInvoke();
				}
			}

			// remove frame form map entry before making it null
			if (!runtimeContext.IsSDI)
				runtimeContext.RemoveControlsMapEntriesForMDIFrame();

			// if we aren't removing the last active MDI context, request globalContext to map its widgets again
			// (This needed to be done when deleting and recreating the global menu, so that it's correct with the menus of
			// the other remaining MDI contexts)
			if (isLastParallelMDIContext)
			{
				// Once the last parallel MDI context closes, the global context re-maps its
				// widgets and becomes the last activated MDI context.
				globalContext.MapWidgets();
				ContextsManager.LastActivatedMDICtxId = globalContext.ContextID;
			}

			// make frameform null
			runtimeContext.FrameForm = null;
		}
	}
}
