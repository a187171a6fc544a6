using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.dotnet;
using com.torrimex.rte.tasks;
using static com.torrimex.unipaas.Manager;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.management.gui;
using com.torrimex.util;

namespace com.torrimex.rte
{
	/// <summary>
	/// contains context related functions :
	/// 1. creates new RuntimeContext
	/// 2. stores RuntimeContext 
	/// 3. changes context
	/// 4. gets currently active context
	/// 5. get runtime context
	/// 6. remove runtime context
	/// 7. handles DotNet event already on context switch
	/// </summary>
	internal static class ContextsManager
	{
		private static readonly List<RuntimeContext> _runtimeContexts = new List<RuntimeContext>();
		private static long _foregroundCtxId; // the context that is currently in the foreground
		internal static long GlobalcontextID = 0; // the context that is being executed now (might not be the foreground)
		internal static long LastActivatedMDICtxId = 0; // the context id of the MDI form that was most recently activated
		private static readonly Object _runtimeContextsLock = new Object();

		public static int UIBlockingOperationsCount { get; private set; } // used for events that are not processed while LiveUpdate is active

		/// <summary>
		/// creates RuntimeContext
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="isFirstContext">is this the first context?</param>
		/// <returns></returns>
		private static RuntimeContext CreateRuntimeContext(long contextID, out bool isFirstContext)
		{
			RuntimeContext runtimeContext = new RuntimeContext(contextID);

			lock (_runtimeContextsLock)
			{
				_runtimeContexts.Add(runtimeContext);
				// The count is read under the same lock as the Add, so only one caller can see a
				// count of 1 and become the first context.
				isFirstContext = (_runtimeContexts.Count == 1);
			}

			// Only the first context sets GlobalcontextID. Later contexts leave it pointing at the
			// main one.
			if (isFirstContext)
				GlobalcontextID = contextID;

			return runtimeContext;
		}

		/// <summary>
		/// creates OldListeners context
		/// </summary>
		/// <param name="contextID"></param>
		/// <returns></returns>
		internal static RuntimeContext CreateOLContext(long contextID)
		{
			bool isFirstContext;
			RuntimeContext runtimeContext = CreateRuntimeContext(contextID, out isFirstContext);
			if (isFirstContext)
			{
				// The first context is treated as the main MDI one and becomes the initial
				// last-activated MDI context without a switch.
				LastActivatedMDICtxId = contextID;
				runtimeContext.IsMDI = true; // if it is the first context, it must be the main mdi one
			}
			else
			{
				runtimeContext.IsParallel = true;
				// This assumes the context in GlobalcontextID is still registered, because a null
				// result would throw here.
				RuntimeContext mainContext = GetRuntimeContext(GlobalcontextID);
				// The pending menu click moves to the new parallel context. Clearing it on the
				// main context stops it from being handled twice.
				runtimeContext.LastClickedMenuUid = mainContext.LastClickedMenuUid;
				mainContext.LastClickedMenuUid = 0;
			}
			return runtimeContext;
		}

		/// <summary>
		/// creates Client-server (Prologue) context
		/// </summary>
		/// <param name="contextID"></param>
		/// <returns></returns>
		internal static RuntimeContext CreateClientContext(long contextID)
		{
			bool isFirstContext;
			return CreateRuntimeContext(contextID, out isFirstContext);
		}

		/// <summary>
		/// remove the runtime context
		/// </summary>
		/// <param name="contextID"></param>
		internal static void RemoveRuntimeContext(long contextID)
		{
			lock (_runtimeContextsLock)
			{
				// Removing inside the foreach is allowed only because the loop breaks right away.
				// Continuing the enumeration after Remove would throw. An unknown id does nothing.
				foreach (RuntimeContext runtimeContext in _runtimeContexts)
				{
					if (runtimeContext.ContextID == contextID)
					{
						runtimeContext.RemoveDNObjectsCollectionEntries();
						_runtimeContexts.Remove(runtimeContext);
						break;
					}
				}
			}
		}

		/// <summary>
		/// returns the specified RuntimeContext
		/// </summary>
		/// <param name="contextID"></param>
		/// <returns></returns>
		internal static RuntimeContext GetRuntimeContext(long contextID)
		{
			RuntimeContext runtimeContext = null;
			lock (_runtimeContextsLock)
			{
				foreach (RuntimeContext currentRuntimeContext in _runtimeContexts)
				{
					if (currentRuntimeContext.ContextID == contextID)
					{
						runtimeContext = currentRuntimeContext;
						break;
					}
				}
			}
			return runtimeContext;
		}

		/// <summary>
		/// will the new active context mark before the context is set inside DB
		/// the record manger doesn't always know when a mark will cause a context switch
		/// </summary>
		/// <param name="newActivecontextID"></param>
		/// <returns></returns>
		internal static bool WillCauseContextSwitch(double newActivecontextID)
		{
			// The id is compared as a double against the long foreground id, so it matches only
			// when the values are numerically equal.
			return (newActivecontextID != _foregroundCtxId);
		}

		/// <summary>
		/// perform operations that are needed on context switch:
		/// - for SDI, send an Attach event
		/// - display/hide menu
		/// - for MDI, map the widgets for the context's mdi frame
		/// - raises the Deactivate and Activate events for the relevant forms tasks
		/// </summary>
		/// <param name="contextID"></param>
		/// <returns></returns>
		internal static void OnContextSwitch(long contextID)
		{
			RuntimeContext runtimeContext = GetRuntimeContext(contextID);
			// handling of context switch should only be done after the first form opened (e.g. EventTrigger task is very early in the startup process),
			// because if the user closed the first form and more MDIs are not opened yet, the logic below will cause a client's internal error (because headers are not loaded).
			if (runtimeContext != null && !runtimeContext.IsClosing && runtimeContext.IsFirstFormOpened)
			{
				// The previous foreground id is captured before being overwritten, so
				// RaiseContextSwitchEvents receives both the new and the old context.
				double paralellCtxId = _foregroundCtxId;

				_foregroundCtxId = contextID;

				bool fireDeactivateFormQueEvent = false;
				MgFormBase mainForm = runtimeContext.FrameForm;

				// The topmost-form check runs before any menu or widget work, so the decision
				// rests on the state that existed when the switch began.
				if (runtimeContext.IsSDI && runtimeContext.LastFocusedTask != null && runtimeContext.LastFocusedTask.getTopMostForm() != null && 
					runtimeContext.LastFocusedTask.getTopMostForm().IsFloatingToolOrModal)
				{
					// if the user clicked on the floating tool task, the one that should get the deactivate event is not the topmost form...
					fireDeactivateFormQueEvent = true;
				}


				// these operations need to be performed only when the context switch is triggered by a new MDI form (otherwise they are performed redundantly)
				// (e.g. suppose there are two MDI contexts - if the user clicks a form in one of the contexts, we wouldn't call this function, of course)
				// if the context switch comes from active context save(MO), it does not mean that menu should change (i.e. we don't want to change menu if it's not really required)...
				// (e.g. for MDI contexts can't and shouldn't be kept synchronized with DB)
				if (mainForm != null && runtimeContext.IsMDI && LastActivatedMDICtxId != contextID)
				{
                    // This is recorded before the close check below, so a closing main program
                    // still counts as the last activated MDI context and does not retrigger this
                    // block.
                    LastActivatedMDICtxId = contextID;

					Task task = RTEmanager.GetMainProgram(mainForm.getTask().ContextID, mainForm.getTask().getCtlIdx());

					if (task != null && !task.IsClosing) // check that the MDI form is not under operation of close
					{
                        runtimeContext.MapWidgets();

						// is modality accomplished via menu? we need to check before the context switch occurs...
						bool modalCompletedThruMenu = mainForm.getPulldownMenu() == null;

						runtimeContext.RefreshMenusAndStatusBar();

						// this flag was turned off on WriteMenu and menu needs to turn back modal
						if (modalCompletedThruMenu && runtimeContext.LastFocusedTask != null)
							MenuManager.SetModal(contextID, !runtimeContext.LastFocusedTask.IsInteractive);
					}																						 
				}
				
				// no need to refresh menu only on MDIs (too late), MDI formEventManager will take care of it.
				if (!runtimeContext.IsMDI && !runtimeContext.IsSDI)
				{
					// non-MDI children as well as OL formForm need to also refresh the main form
					if (runtimeContext.IsModal)
						runtimeContext.RefreshMenusAndStatusBar();
					else
						runtimeContext.RefreshStatusBar();
				}

				RTEmanager.CoreExecutor.RaiseContextSwitchEvents(_foregroundCtxId, paralellCtxId);

				// Queued after the switch events, so the deactivate reaches the last focused task
				// of the new foreground context.
				if (fireDeactivateFormQueEvent)
					RTEmanager.CoreExecutor.AddAction(_foregroundCtxId, runtimeContext.LastFocusedTask.getTaskTag(), -1,
													 (int)CommandType.DEACTIVATE_FORM, 0, 0, false, false);
			}
		}

		/// <summary>
		/// returns context id that is associated with foreground context
		/// </summary>
		public static long GetForegroundContextID()
		{
			// This value is not locked. It is written only in OnContextSwitch.
			return _foregroundCtxId;
		}

		/// <summary>
		/// Process DotNet event(SenderKey, Key[]) and Execute appropriate MGData Events(EventName and parameters)
		/// Duplicate SenderKey and Keys[] so that IsEventEnabled will work.
		/// After the process is complete, remove all those duplicated references.
		/// </summary>
		/// <param name="eventName"></param>
		/// <param name="senderKey"></param>
		/// <param name="parametersKeys"></param>
		internal static void ProcessDotNetEvent(string eventName, int senderKey, int[] parametersKeys)
		{
			int duplicateSenderKey;
			int[] duplicateParametersKeys = new int[parametersKeys.Length];

			lock (_runtimeContextsLock)
			{
				foreach (RuntimeContext rc in _runtimeContexts)
				{
					// Each context gets fresh duplicates of the sender and parameter entries, so a
					// context that releases its copies cannot affect the others. The parameter
					// array is reused across iterations and refilled for each context.
					duplicateSenderKey = DNManager.getInstance().DuplicateDNObjectsCollectionEntry(senderKey);
					for (int i = 0; i < parametersKeys.Length; i++)
						duplicateParametersKeys[i] = DNManager.getInstance().DuplicateDNObjectsCollectionEntry(parametersKeys[i]);

					RTEmanager.CoreExecutor.ProcessDotNetEvent(rc.ContextID, -1, -1, eventName, duplicateSenderKey, duplicateParametersKeys);
				}
			}

			// The caller's original entries are released only after every context has received its
			// own duplicates. With no contexts registered, the originals are still removed.
			DNManager.getInstance().RemoveDNObjectsCollectionEntry(senderKey, false);
			DNManager.getInstance().RemoveDNObjectsCollectionEntries(parametersKeys, false);
		}

		/// <summary>
		/// Checks whether the specifired contextID is one of the parallel MDI contexts, and is not the only one remained
		/// </summary>
		/// <param name="contextID">ID of the context</param>
		/// <returns>Whether the specified context is the last parallel MDI context</returns>
		internal static bool IsLastParallelMDIContext(long contextID)
		{
			int sizeOfPrallelMDIContexts = 0;
			lock (_runtimeContextsLock)
			{
				foreach (RuntimeContext rc in _runtimeContexts)
				{
					// The context being asked about and contexts already closing are excluded. The
					// result is true only when exactly one other open MDI context remains.
					if (rc.IsMDI && rc.ContextID != contextID && !rc.IsClosing)
						sizeOfPrallelMDIContexts++;
				}
			}
			// For example, with contexts 1, 2 and 3 all MDI and open, asking about 1 counts 2 and
			// 3, giving 2, so the answer is false.
			return sizeOfPrallelMDIContexts == 1;
		}

		/// <summary>
		/// Update counters for operations not processed during LiveUpdate
		/// </summary>
		internal static void UpdateUIBlockingOperationsCount(bool increment)
		{
			// lock protects internal counter variable
			lock (_runtimeContextsLock)
			{
				// The counter shares the contexts lock. Decrementing without a matching increment
				// can make it negative.
				if (increment)
					UIBlockingOperationsCount++;
				else
					UIBlockingOperationsCount--;
			}
		}
	}
}
