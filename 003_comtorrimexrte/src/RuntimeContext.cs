using System;
using System.Collections.Generic;
using com.torrimex.util;
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.rte.dotnet;
using com.torrimex.unipaas.management;
using System.Collections.Concurrent;
using com.torrimex.unipaas.management.gui;
using com.torrimex.rte.tasks;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.rte.gateway;
using com.torrimex.unipaas.management.data;

namespace com.torrimex.rte
{
	/// <summary>
	/// Per-context runtime state; the frame window, its status bar and panes are mapped, unmapped
	/// and refreshed together.
	/// </summary>
	internal class RuntimeContext : RuntimeContextBase
	{
		internal Boolean IsMDI { get; set; }
		internal bool IsParallel { get; set; } // indicates whether the parallel feature is on for this context.
		internal bool IsClosing { get; set; }
		internal bool IsFirstFormOpened { get; set; } // indicates whether on first form of the context is opened.

		internal bool IsSDI
		{
			get { return FrameForm != null && FrameForm.IsSDIFrame; }
		//one cannot change state of this prop
		}
		internal Boolean IsModal { get; set; }
		internal Task LastFocusedTask { get; set; } // last focused task(used when we open a form as an activex)
		internal int FieldPrevValueObjectsCollectionkey { get; private set; }
		internal int ObjectsCollectionkeyResultDNExp { get; private set; }
		internal WebSGWInvoker WebsInvoker{get;}
		
		internal RuntimeContext(long contextID)
			: base(contextID)
		{
			// Two DN object collection entries are created here and released together by
			// RemoveDNObjectsCollectionEntries.
			FieldPrevValueObjectsCollectionkey = DNManager.CreateDNObjectsCollectionEntry(0, null, null);
			ObjectsCollectionkeyResultDNExp = DNManager.CreateDNObjectsCollectionEntry(0, null, null);
			IsFirstFormOpened = false;
			WebsInvoker = new WebSGWInvoker();
		}

		internal void RemoveDNObjectsCollectionEntries()
		{
			DNManager.RemoveDNObjectsCollectionEntries(new int[] { FieldPrevValueObjectsCollectionkey, ObjectsCollectionkeyResultDNExp }, new bool[] { false, false });
		}

		internal void CreateControlsMapEntriesForMDIFrame(MgFormBase globalMPForm)
		{
			if (FrameForm != null)
			{
				Commands.addAsync(CommandType.RUN_ON_MAIN_THREAD, FrameForm, 0, globalMPForm);

				// statusbar
				MgStatusBar frameStatusbar = FrameForm.GetStatusBar(false);
				if (frameStatusbar != null)
				{
					MgStatusBar gloablStatusbar = globalMPForm.GetStatusBar(false);
					Commands.addAsync(CommandType.RUN_ON_MAIN_THREAD, frameStatusbar, 0, gloablStatusbar);
					// statusbar panes
					for (int j = 0; j <= frameStatusbar.PanesCount; j++)
					{
						MgControlBase framePane = frameStatusbar.getPane(j);
						if (framePane != null)
						{
							// Each frame pane is paired with the pane at the same index on the
							// global status bar, which is assumed to exist whenever the frame has
							// one.
							Commands.addAsync(CommandType.RUN_ON_MAIN_THREAD, framePane, 0, gloablStatusbar.getPane(j));
						}
					}
				}

				// The queued commands only run once beginInvoke is called, after every form,
				// status bar and pane command has been added.
				Commands.beginInvoke();
			}
		}

		internal void RemoveControlsMapEntriesForMDIFrame()
		{
			if (FrameForm != null)
			{
				// statusbar panes
				MgStatusBar frameStatusbar = FrameForm.GetStatusBar(false);
				if (frameStatusbar != null)
				{
					for (int j = 0; j <= frameStatusbar.PanesCount; j++)
					{
						MgControlBase framePane = frameStatusbar.getPane(j);
						if (framePane != null)
						{
							// Panes are removed first, then the status bar, then the frame form,
							// so children go before their parent.
							Commands.addAsync(CommandType.REMOVE_CONTROL, framePane);
						}
					}
					Commands.addAsync(CommandType.REMOVE_CONTROL, frameStatusbar);
				}
				Commands.addAsync(CommandType.REMOVE_CONTROL, FrameForm);
				Commands.beginInvoke();
			}
		}

		internal void MapWidgets()
		{
			if (FrameForm != null)
			{
				Commands.MapWidget(FrameForm);

				// statusbar
				MgStatusBar frameStatusbar = FrameForm.GetStatusBar(false);
				if (frameStatusbar != null)
				{
					// The status bar is mapped before its panes, so a parent goes before its
					// children (the reverse of the order used when removing).
					Commands.MapWidget(frameStatusbar);
					// statusbar panes
					for (int j = 0; j <= frameStatusbar.PanesCount; j++)
					{
						MgControlBase framePane = frameStatusbar.getPane(j);
						if (framePane != null)
						{
							Commands.MapWidget(framePane);
						}
					}
				}
			}
		}

		internal void RefreshMenusAndStatusBar()
		{
			if (FrameForm != null)
			{
				// remove the current menus & toolbars from context form
				Commands.addAsync(CommandType.REMOVE_MENU_AND_TOOLBAR, FrameForm);
				// set the new data
				FrameForm.SetMenuAndToolBar();

				// add new command that will added the new menus & toolbars
				Commands.addAsync(CommandType.ADD_MENU_AND_TOOLBAR, FrameForm);

				// refresh the new statusbar
				RefreshStatusBar();
				Commands.beginInvoke();
			}
		}

		internal void RefreshStatusBar()
		{
			if (FrameForm != null)
			{
				MgStatusBar navbar = FrameForm.GetStatusBar(false);
				if (navbar != null)
					navbar.RefreshPanes();
			}
		}

		internal void TerminateAllTasks()
		{
			List<string> keys = com.torrimex.rte.tasks.TasksManager.GetKeysFromTasksCollection();
			// Walks the keys from last to first, and each key is removed from the tasks collection
			// after its task is handled.
			for (int i = keys.Count - 1; i >= 0; i--)
			{
				string key = keys[i];

				Task task = (Task)RTEmanager.TasksManager.GetTaskByID(key);
				if (task == null)
					continue;
				// Tasks that belong to other contexts are left untouched.
				if (task.ContextID != ContextID)
					continue;

				if (task.isMainProg())
				{
					bool exitFlow = false;
					// A main program with control index zero is the main task, so the MDI frame of
					// this context is closed before the main program is removed.
					if (task.getCtlIdx() == 0)
					{ // in case we are terminating the main task, we need to call hide the main form and close all forms
						RTEmanager.TasksManager.CloseMDIFrameForParallelContext(ContextsManager.GetRuntimeContext(ContextID), ref exitFlow);
					}
					com.torrimex.rte.tasks.TasksManager.RemoveMainProgram(ContextID, task.getCtlIdx());
				}
				else
				{
					MgFormBase form = task.getForm();
					if (form != null)
						Manager.Abort(form, null);
				}
				com.torrimex.rte.tasks.TasksManager.RemoveTask(key);
			}
		}
		public override TaskBase GetLastFocusedTask()
		{
			return LastFocusedTask;
		}
	}
}
