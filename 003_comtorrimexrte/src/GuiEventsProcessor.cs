/*
 * Translates GUI-layer events into runtime work. RegisterSubclassHandlers attaches a handler to
 * each GUI event delegate; some handlers are in this class and others are RTEmanager.CoreExecutor
 * methods. Most handlers here cast the incoming control or form to its Mg type and read the owning
 * task's ContextID, task tag and the control's ditIdx. They then queue an action or tree event on
 * RTEmanager.CoreExecutor. Other handlers raise events through
 * Manager.EventsManager.addGuiTriggeredEvent, or update per-context RuntimeContext state such as
 * the clicked control, last clicked menu uid and click position. Scroll handling shares the static
 * MMEventsTranslate map and caps pending mouse-wheel line scrolls per task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommandType = com.torrimex.unipaas.gui.CommandType;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using com.torrimex.rte.events;
using com.torrimex.rte.gui;
using com.torrimex.rte.tasks;
using com.torrimex.unipaas;
using com.torrimex.unipaas.dotnet;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.management;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using Microsoft.Win32;
using Manager = com.torrimex.unipaas.Manager;

namespace com.torrimex.rte
{
	// Subclasses EventsProcessor to perform RTE specific actions. 
	class GuiEventsProcessor : EventsProcessor
	{ 
		/// <summary>
		/// Maps the four line and page scroll codes to their MM counterparts. ReplaceMMEvents uses
		/// the map only while the Control key is down, and codes outside it, such as
		/// EVENT_TABLE_TOP or 0, pass through unchanged.
		/// </summary>
		static Dictionary<int, int> MMEventsTranslate = new Dictionary<int, int>
		{
			{ (int) EventType.EVENT_LINE_UP, (int) EventType.EVENT_MM_LINE_UP },
			{ (int) EventType.EVENT_LINE_DOWN, (int) EventType.EVENT_MM_LINE_DOWN },
			{ (int) EventType.EVENT_PAGE_DOWN, (int) EventType.EVENT_MM_PAGE_DOWN },
			{ (int) EventType.EVENT_PAGE_UP, (int) EventType.EVENT_MM_PAGE_UP}
		};

		// Here the task bind with the relevant event
		protected override void RegisterSubclassHandlers()
		{
			// Handlers are attached with +=, so running this registration twice on one instance
			// would invoke each handler twice per event. Entries bound to RTEmanager or
			// RTEmanager.CoreExecutor methods hand the event to the runtime without passing
			// through this class.
			Events.FocusEvent          				+= ProcessFocus;
			Events.BrowserStatusTxtChangeEvent		+= processBrowserStatusTxtChangeEvent;
			Events.BrowserExternalEvent				+= processBrowserExternalEvent;
			Events.DisposeEvent        				+= Dispose;
			Events.EnableCutCopyEvent  				+= EnableCutCopy;
			Events.SelectionEvent      				+= ProcessSelectionEvent;
			Events.TimerEvent          				+= ProcessTimerEvent;
			Events.ScrollTableEvent    				+= ProcessScrollTableEvent;
			Events.TableResizeEvent					+= ProcessTableResizeEvent; 
			Events.TableReorderEvent				+= ProcessTableReorder;
			Events.NonParkableLastParkedCtrlEvent	+= OnNonParkableLastParkedCtrl;
			Events.GetResourceObjectEvent			+= GetResourceObject;
			Events.GetMainProgramEvent  			+= RTEmanager.GetMainProgram;
			Events.DotNetEvent          			+= ProcessDotNetEvent;
			Events.DVControlRowChangedEvent			+= ProcessDVControlRowChanged;
			Events.DVControlColumnValueChangedEvent += ProcessDVControlColumnValueChanged;
			Events.MenuProgramSelectionEvent  		+= OnMenuProgramSelection;
			Events.MenuEventSelectionEvent    		+= OnMenuEventSelection;
			Events.MenuOSCommandSelectionEvent		+= OnMenuOSCommandSelection;
			Events.MenuWindowSelectionEvent   		+= OnMenuWindowMenuSelection;
			Events.IsBatchRunningInContextEvent		+= RTEmanager.CoreExecutor.IsBatchRunningInContext;
			Events.BeforeContextMenuEvent			+= OnBeforeContextMenu;
			Events.OnOpenContextMenuEvent			+= AddOpenContextMenuEvent;
			Events.IsFormLockAllowedEvent			+= isFormLockAllowed;
			Events.WriteExceptionToLogEvent		    += WriteExceptionToLog;
			Events.WriteErrorToLogEvent		        += WriteErrorToLog;
			Events.WriteWarningToLogEvent		    += WriteWarningToLog;
			Events.ShouldLogEvent		            += RTEmanager.CoreExecutor.ShouldLog;
			// The developer log event and the GUI log event both go to the same debug writer.
			Events.WriteDevToLogEvent               += WriteDebugToLog;
			Events.WriteGuiToLogEvent		        += WriteDebugToLog;
			Events.GetMessageStringEvent		    += RTEmanager.CoreExecutor.GetMessageString;
			Events.TranslateLogicalNameEvent		+= TranslateLogicalName;
			Events.TranslateEvent                   += TranslateByMLS;

			// Tree events: collapse, expand and node-selection changes become AddTreeEvent calls
			// with a numeric task tag, while the edit-node events are raised back through
			// Manager.EventsManager.
			Events.WideEvent                        += ProcessWide;
			Events.CollapseEvent                    += ProcessCollapseTreeNode;
			Events.ExpandEvent                      += ProcessExpandTreeNode;
			Events.EditNodeEvent                    += ProcessEditTreeNode;
			Events.EditNodeExitEvent                += processEditNodeExit; 
			Events.TreeNodeSelectChangeEvent		+= ProcessTreeNodeSelectChange;
			Events.TreeHandleKeyDownEvent			+= TreeHandleKeyDown;
            Events.PrintPreviewSetCursorEvent       += RTEmanager.CoreExecutor.PrintPreviewSetCursor;
			Events.PrintPreviewStartEvent			+= RTEmanager.CoreExecutor.PrintPreviewStart;
            Events.PrintPreviewUpdateEvent          += RTEmanager.CoreExecutor.PrintPreviewUpdate;
			Events.CreateRichWindowEvent			+= RTEmanager.CoreExecutor.CreateRichWindow;
			Events.CreateGuiWindowEvent				+= RTEmanager.CoreExecutor.CreateGuiWindow;
			Events.DestroyGuiWindowEvent			+= RTEmanager.CoreExecutor.DestroyGuiWindow;
			Events.ShowPrintDialogEvent				+= RTEmanager.CoreExecutor.ShowPrintDialog;
			Events.PrintPreviewCloseEvent			+= RTEmanager.CoreExecutor.PrintPreviewClose;
			Events.GetDataViewContentEvent			+= RTEmanager.CoreExecutor.GetDataViewContent;
			Events.InvokeUDPEvent					+= RTEmanager.CoreExecutor.InvokeUDP;
            Events.ShouldBlockMouseEventsEvent		+= ShouldBlockMouseEvents;
			Events.GetRuntimeContextEvent			+= GetRuntimeContext;
			Events.GetContextIDEvent				+= GetcontextID;
            Events.SaveLastClickedCtrlEvent			+= SaveLastClickedControlName;
			Events.SaveLastClickInfoEvent			+= SaveLastClickInfo;

			// From here on, some handlers answer yes/no queries from the GUI rather than queue
			// work for the runtime.
			Events.DNControlValueChangedEvent       += ProcessDNControlValueChangedEvent; 
			Events.ShowFormEvent			        += OnShowForm;
			Events.OnFormActivateEvent		        += OnFormActivate;
			Events.OnZoomEvent				        += OnZoom;
			Events.OnNCActivateEvent		        += OnNCActivate;
			Events.SetModalEvent			        += SetModal;
			Events.InitWindowListMenuItemsEvent     += InitWindowListItems;
			Events.HandleKeyUpMessageEvent	        += OnKeyUp;
			Events.OnIsLogonRTLEvent		        += IsLogonRTL;
			Events.OnIsSpecialEngLogonEvent	        += IsSpecialEngLogon;
			Events.OnIsSpecialIgnoreButtonFormatEvent += IsSpecialIgnoreButtonFormat;
			Events.CopyDataEvent			        += CopyData;
			Events.HelpInVokedOnMenuEvent	        += OnHelpInVokedOnMenu;
			Events.HelpCloseEvent			        += OnHelpClose;
			Events.CutEvent                         += OnCut;
			Events.CopyEvent                        += OnCopy;
			Events.PasteEvent                       += OnPaste;
			Events.ClearEvent                       += OnClear;
			Events.UndoEvent                        += OnUndo;
			Events.ShouldAddEnterAsKeyEvent			+= ShouldAddEnterAsKeyEvent;
			Events.CanTreeClickBeSkippedOnMouseDownEvent += CanTreeClickBeSkippedOnMouseDownEvent;
			Events.ShouldBlockUIEvent               += ShouldBlockUIEvent;
		}

		private bool ShouldBlockUIEvent()
		{
			// UI events are blocked while any UI-blocking operation is counted; a count of zero
			// lets them through.
			return ContextsManager.UIBlockingOperationsCount > 0;
		}

		#region events processors (keys/objects)

		/// <summary>
		/// Identical to the external-event handler below except for the action code. The text goes
		/// to the runtime with the owning task's context, tag and the control's ditIdx.
		/// </summary>
		internal void processBrowserStatusTxtChangeEvent(GuiMgControl guiMgCtrl, String text)
		{
			// The direct cast throws InvalidCastException if the control is only an MgControlBase,
			// so these browser handlers accept runtime MgControl instances only.
			MgControl mgCtrl = (MgControl)guiMgCtrl;
			TaskBase mgTask = mgCtrl.getForm().getTask();
			RTEmanager.CoreExecutor.AddBrowserTextChangeAction((int) InternalInterface.MG_ACT_VMEM_BROWSER_TXT_CHANGE,mgTask.ContextID, mgTask.getTaskTag(), mgCtrl.getDitIdx(),text);
		}
		
		internal void processBrowserExternalEvent(GuiMgControl guiMgCtrl, String text)
		{	
			MgControl mgCtrl = (MgControl)guiMgCtrl;
			TaskBase mgTask = mgCtrl.getForm().getTask();
			RTEmanager.CoreExecutor.AddBrowserTextChangeAction((int) InternalInterface.MG_ACT_BROWSER_EXTERNAL,mgTask.ContextID, mgTask.getTaskTag(), mgCtrl.getDitIdx(),text);
		}
		
		/// <summary>
		/// Combo boxes queue WHEN_SELECTED as soon as they get focus, and any control when the
		/// user clicks it (at the line clicked). The clicked control is recorded only when focus
		/// came from a produced click.
		/// </summary>
		internal void ProcessFocus(GuiMgControl guiMgCtrl, int line, bool isProduceClick, bool onMultiMark)
		{
			MgControlBase mgControl = (MgControlBase) guiMgCtrl;

			// A combo box that gains focus without a produced click still gets WHEN_SELECTED, but
			// the clicked control stays unchanged.
			if (mgControl.isComboBox() || isProduceClick)
				Manager.EventsManager.addGuiTriggeredEvent(mgControl, (int)EventType.EVENT_WHEN_SELECTED, line, null, onMultiMark);

			// Mark the current clicked control only if the control received focus via a produce-click.
			if (isProduceClick)
			{
				RuntimeContext runtimeCtx = GetRuntimeContext(mgControl.getForm().getTask().ContextID);
				runtimeCtx.CurrentClickedCtrl = mgControl;
			}
		}

		/// <summary>
		/// Returns true only for an MgControl that is neither a subform nor a radio button. Such a
		/// control becomes the current clicked control and gets a programmatic WHEN_SELECTED at the
		/// clicked line before the menu opens. Any other control returns false and queues nothing,
		/// apart from the tree step below.
		/// </summary>
		private bool OnBeforeContextMenu(GuiMgControl guiMgControl, int line, bool onMultiMark)
		{
			bool shouldShowContextMenu = false;

			// In case the control descends from MgControl, update the current clicked control.
			if (guiMgControl is MgControl)
			{
				MgControl mgControl = (MgControl) guiMgControl;

				if (!mgControl.isSubform() && !mgControl.isRadio())
				{
					RuntimeContext runtimeCtx = GetRuntimeContext(mgControl.getForm().getTask().ContextID);
					runtimeCtx.CurrentClickedCtrl = mgControl;
					Manager.EventsManager.addGuiTriggeredEvent(mgControl, (int)EventType.EVENT_WHEN_SELECTED, line, onMultiMark: onMultiMark, raisedBy: RaisedBy.RAISED_BY_PROG);
					shouldShowContextMenu = true;
				}

				// On a tree, a right-click on another node also queues a node change from the
				// form's DisplayLine to the clicked line. A line of 0 or below skips this, and
				// ProcessTreeNodeSelectChange drops a change to the same node.
				if (mgControl.isTreeControl() && line > 0)
				{
					ProcessTreeNodeSelectChange(guiMgControl, mgControl.getForm().DisplayLine, line);
				}
			}

			return shouldShowContextMenu;
		}


		/// <summary>
		/// Queues EV_CONTEXT_MENU with the click position. left goes in the first value slot, then
		/// line, then top. With no control, the task comes from the form and ditIdx stays -1. A
		/// control that isn't an MgControl also keeps -1 but takes the task from its own form.
		/// </summary>
		public void AddOpenContextMenuEvent(GuiMgControl guiMgControl, GuiMgForm guiMgForm, int left, int top, int line)
		{
			MgControlBase ctrl = null;
			int ditIdx = -1;
			TaskBase task = null;

			if (guiMgControl != null)
			{
				ctrl = (MgControlBase) guiMgControl;

				if (guiMgControl is MgControl)
				{
					// A wide control reports the ditIdx of the wide parent control on its top-most
					// form. The selection, scroll and resize handlers make the same substitution.
					ditIdx = ctrl.isWideControl() ? ctrl.getTopMostForm().getWideParentControl().getDitIdx() : ctrl.getDitIdx();
				}

				task = ctrl.getForm().getTask();
			}
			else
			{
				task = ((MgFormBase)guiMgForm).getTask();
			}
			RTEmanager.CoreExecutor.AddAction(task.ContextID,
			                                  task.getTaskTag(),
			                                  ditIdx,
			                                  (int) EventType.EV_CONTEXT_MENU,
			                                  left, line, top, false, false);
		}

		void Dispose(GuiMgForm form)
		{			
		}
		
		/// <summary>
		/// First tells the runtime the new cut/copy state for the control. Then it mirrors that
		/// state on the Cut and Copy action menus of the top-most frame form and calls
		/// Commands.beginInvoke, as the window-list handler does after queuing GUI commands.
		/// </summary>
		void EnableCutCopy(GuiMgControl ctrl, bool enable)
		{
			TaskBase mgTask = ((MgControl) ctrl).getForm().getTask();
			RTEmanager.CoreExecutor.EnableCutCopy(mgTask.ContextID, mgTask.getTaskTag(), ((MgControl) ctrl).getDitIdx(), enable);

			MgFormBase mgForm = ((MgControl) ctrl).getForm();
			if (mgForm != null)
			{
				mgForm = mgForm.getTopMostFrameForm();
				if (mgForm != null)
				{
					mgForm.EnableActionMenu((int) EventType.EVENT_CUT, enable);
					mgForm.EnableActionMenu((int) EventType.EVENT_COPY, enable);
					Commands.beginInvoke();
				}
			}
		}

		/// <summary>
		/// Only choice controls, buttons and check boxes are handled; other types return before
		/// anything is queued. A button becomes a hyperlink action, or, with a connected control,
		/// WHEN_SELECTED plus BROWSER_LOAD on that control. Other types become WHEN_SELECTED
		/// carrying the parsed selection. A produced click on a type other than button, radio or
		/// tab then also queues WHEN_CONTROL_EXIT.
		/// </summary>
		void ProcessSelectionEvent(String val, GuiMgControl guiMgCtrl, int line, bool produceClick)
		{
			MgControlBase mgControl = (MgControlBase) guiMgCtrl;
			// This cast to MgControl runs before the type filter below, so a plain MgControlBase
			// throws here whatever its type.
			long runtimeContextId = ((MgControl) mgControl).getForm().getTask().ContextID;
			String taskTag = mgControl.getForm().getTask().getTaskTag();

			int selection = 0;

			TaskBase mgTask = mgControl.getForm().getTask();

			if (!mgControl.isChoiceControl() && mgControl.Type != MgControlType.CTRL_TYPE_BUTTON && mgControl.Type != MgControlType.CTRL_TYPE_CHECKBOX)
			{
				return;
			}

			// if the control is repeatable or has tree -> should take the line from the event.
			// if the control is not repeatable or hasTree -> should be of the Current task.
			if (!mgControl.IsRepeatable && !mgControl.getForm().hasTree())
			{
				line = mgTask.getForm().DisplayLine;
			}

			if (mgControl.Type == MgControlType.CTRL_TYPE_BUTTON)
			{
				// Clicking a button that is not the task's last parked control counts as a
				// produced click, even when the GUI passed false.
				if (mgControl.getForm().getTask().getLastParkedCtrl() != mgControl)
				{
					produceClick = true;
				}

				bool isValidParkable = mgControl.IsParkable(false);

				// Both BROWSER_BEFORE_UPDATE and ACTIVATE_UPON_ENTRY default to true when the
				// control does not define the property.
				bool isBeforeUpdate = true;

				if (mgControl.GetComputedProperty((int)PropInterface.PROP_TYPE_BROWSER_BEFORE_UPDATE) != null)
				{
					isBeforeUpdate = mgControl.GetComputedProperty((int)PropInterface.PROP_TYPE_BROWSER_BEFORE_UPDATE).GetComputedValueBoolean();
				}

				bool isUseTree = true;

				if (mgControl.GetComputedProperty((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY) != null)
				{
					isUseTree = mgControl.GetComputedProperty((int) PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY).GetComputedValueBoolean();
				}

				if (mgControl.IsHyperTextButton())
				{
					// The condition reduces to: parkable, or not parkable with no field or with
					// BROWSER_BEFORE_UPDATE false. For example, a non-parkable hypertext button
					// with a field and BROWSER_BEFORE_UPDATE true gets no XPARK.
					if (((mgControl.getField() == null || !isBeforeUpdate) && !isValidParkable) || isValidParkable)
					{
						// The park line is 0 for a non-repeatable control and the event line
						// otherwise.
						Commands.addAsync(CommandType.XPARK, mgControl, !mgControl.IsRepeatable ? 0 : line, true);
					}
				}
				// With a connected control, both actions target that control's ditIdx with value
				// 0, and the button's own hyperlink action is not queued.
				if (guiMgCtrl.ConnectedControl != null)
				{
					RTEmanager.CoreExecutor.AddAction(runtimeContextId, taskTag, ((MgControl) mgControl.ConnectedControl).getDitIdx(),
					                                      (int)EventType.EVENT_WHEN_SELECTED, 0, line, false, false, RaisedBy.RAISED_BY_PROG);

					RTEmanager.CoreExecutor.AddAction(runtimeContextId, taskTag, ((MgControl)mgControl.ConnectedControl).getDitIdx(),
					                                      (int)InternalInterface.MG_ACT_BROWSER_LOAD, 0, line, false, false);
				}
				else
				{
					// The isTreeControl flag is built from isButton() and !IsRepeatable, not from
					// any tree check. produceClick and isBeforeUpdate are encoded as 1 or 0 in the
					// two value slots.
					bool isTreeControl = mgControl.isButton() && !mgControl.IsRepeatable;
					RTEmanager.CoreExecutor.AddAction(runtimeContextId, taskTag, mgControl.getDitIdx(), (int)InternalInterface.MG_ACT_HYPERLINK, produceClick ? 1 : 0, line, isBeforeUpdate ? 1 : 0, isUseTree, isTreeControl);
				}
			}
			else
			{
				// An empty value on a check box gives selection -1 only for a three-state box; a
				// two-state box with an empty value keeps 0.
				if (mgControl.Type == MgControlType.CTRL_TYPE_CHECKBOX && val == "")
				{
					if (mgControl.GetComputedBooleanProperty((int) PropInterface.PROP_TYPE_THREE_STATES, false))
					{

						selection = -1; // an empty value of a three-state check box is -1
					}
				}
				else
				{

					// A multiple-selection list box sends -1 instead of an index. Any other value
					// goes through int.Parse, which throws FormatException on non-numeric text
					// such as an empty string from a non-check-box control.
					if (mgControl.IsMultipleSelectionListBox())
					{
						selection = -1;
					}
					else // the event param is either the ordinal of the CB, or the CB is listbox
					{
						selection = int.Parse(val);
					}

				}

				// Here ACTIVATE_UPON_ENTRY is read through GetComputedBooleanProperty with a
				// default of true, and the wide flag travels with the action.
				int actionDitIdx = mgControl.isWideControl() ? mgControl.getTopMostForm().getWideParentControl().getDitIdx() : mgControl.getDitIdx();

				RTEmanager.CoreExecutor.AddAction(runtimeContextId, taskTag, actionDitIdx,
				                                  (int)EventType.EVENT_WHEN_SELECTED, selection, line,mgControl.isWideControl(),
				                                  mgControl.GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true));
			}

			// Buttons, radio buttons and tabs are excluded. For example, a check box clicked by
			// produce-click queues WHEN_SELECTED and then WHEN_CONTROL_EXIT, in that order and for
			// the same line.
			if (produceClick && (mgControl.Type != MgControlType.CTRL_TYPE_BUTTON && mgControl.Type != MgControlType.CTRL_TYPE_RADIO && mgControl.Type != MgControlType.CTRL_TYPE_TAB))
			{
				int actionDitIdx = mgControl.isWideControl() ? mgControl.getTopMostForm().getWideParentControl().getDitIdx() : mgControl.getDitIdx();

				RTEmanager.CoreExecutor.AddAction(runtimeContextId, taskTag,
				                                actionDitIdx, (int)EventType.EVENT_WHEN_CONTROL_EXIT, 0, line,mgControl.isWideControl(), true);
			}
		}

		private bool isFormLockAllowed()
		{
			// The cast assumes Manager.EventsManager is the runtime's EventsManager type; any
			// other implementation throws InvalidCastException.
			return ((EventsManager)Manager.EventsManager).AllowFormsLock;
		}

		/// <summary>
		/// Returns whether the scroll counts as handled. Scrolls not raised by the mouse wheel
		/// start as handled, while wheel scrolls count only as decided below. A false result queues
		/// nothing. When the scroll is handled and the control's subform, if any, is parkable, it
		/// becomes one or more queued runtime actions.
		/// </summary>
		bool ProcessScrollTableEvent(Object guiMgObject, int line, int rowsToScroll, bool isPageScroll,
		                             bool isTableScroll, bool isRaisedByMouseWheel, bool isRaisedByCtxMenu)
		{

            MgControlBase mgControlBase = null;
			MgFormBase mgForm = null;
            bool isScrollSucceeded = !isRaisedByMouseWheel; 
			int ditIdx = -1;

			// The object is expected to be a control or a form. For a form alone, ditIdx stays -1
			// and the action addresses the form.
			if (guiMgObject is MgControlBase)
			{
				mgControlBase = (MgControlBase)guiMgObject;
				mgForm = mgControlBase.getForm();
				ditIdx = mgControlBase.isWideControl() ? mgControlBase.getTopMostForm().getWideParentControl().getDitIdx() : mgControlBase.getDitIdx();
			}
			else if (guiMgObject is MgFormBase)
			{
				mgForm = (MgFormBase)guiMgObject;
			}

            // Handle mouse wheel scrolling - do not scroll if special disableWheel=0 or the control is a combo which is dropped down.
			if (isRaisedByMouseWheel)
			{
				// A wheel scroll proceeds when the disable-mouse-wheel special is off or the form
				// is in line mode. Otherwise the result stays false and nothing is queued.
				if (!Manager.Environment.GetSpecialDisableMouseWheel() || mgForm.isLineMode())
				{
					// If the control is a table scroll it and return
					// else this is a list box/combobox or richedit control, let their processing continue and handle themselves
					if (mgControlBase != null)
					{
						if (!mgControlBase.isListBox() && !mgControlBase.isRichEditControl() &&
							!mgControlBase.IsDotNetControl() &&
							!(mgControlBase.isTextControl() && mgControlBase.GetComputedBooleanProperty((int) (PropInterface.PROP_TYPE_MULTI_LINE), false)) &&
							!(mgControlBase.isComboBox() && Commands.IsComboBoxInDroppedDownState((GuiMgControl)mgControlBase, line)))
						{
							isScrollSucceeded = true;
						}
						else
						{
							// For list boxes, rich edits, .NET controls, multi-line text and
							// dropped-down combos, a wheel scroll counts only when the GUI flags
							// it as a table or page scroll.
							isScrollSucceeded = isTableScroll | isPageScroll;
						}
					}
					else if (mgForm != null)
					{
						isScrollSucceeded = true;
					}
				}
			}

			if (isScrollSucceeded)
			{
				int eventCode = 0;
                long actionsToAdd = 1;

				// If this is a Sub-form, and it doesn't want to be parked, don't add any action. The parent form will park.
				MgControl subformCtrl = mgControlBase != null ? (MgControl) mgControlBase.getForm().getSubFormCtrl() : null;
				// A form-only scroll skips the subform check. A control inside a non-parkable
				// subform queues nothing but still returns the computed isScrollSucceeded.
				if (subformCtrl == null || subformCtrl.IsSubformParkable())
				{
					long contextID = GetcontextID(mgForm);
					String taskTag = mgForm.getTask().getTaskTag();
					// A table scroll from the context menu sends a single
					// EV_RUN_CONTROL_VIA_SCRIPT action. On a table scroll, that code becomes
					// TABLE_TOP when rowsToScroll is 0 and TABLE_BOTTOM when it is positive.
					// rowsToScroll itself travels in the line slot.
					if ((mgControlBase != null && mgControlBase.isTableControl()) && isRaisedByCtxMenu)
					{
						eventCode = ReplaceMMEvents(eventCode);
	
						eventCode = (int) EventType.EV_RUN_CONTROL_VIA_SCRIPT;
						if (isTableScroll)
						{
							if (rowsToScroll == 0)
								eventCode = (int) EventType.EVENT_TABLE_TOP;
							else if (rowsToScroll > 0)
								eventCode = (int) EventType.EVENT_TABLE_BOTTOM;
						}
	
						RTEmanager.CoreExecutor.AddAction(contextID, taskTag, ditIdx, eventCode, 0, rowsToScroll, 0, mgControlBase != null ? mgControlBase.isWideControl() : false, true, RaisedBy.RAISED_BY_VIA_CTX_MENU);
					}
					else
					{
						// Otherwise the code is chosen by sign and kind. For example, -3 with
						// isPageScroll gives PAGE_UP once, while -3 with neither flag gives
						// LINE_UP repeated up to three times, as capped by
						// calculateLineScrollActionsToAdd. Zero rows leaves eventCode at 0 and
						// queues one action with that code.
						if (rowsToScroll < 0 & isTableScroll)
							eventCode = (int) EventType.EVENT_TABLE_TOP;
						else if (rowsToScroll > 0 & isTableScroll)
							eventCode = (int) EventType.EVENT_TABLE_BOTTOM;
						else if (rowsToScroll < 0 & isPageScroll)
							eventCode = (int) EventType.EVENT_PAGE_UP;
						else if (rowsToScroll > 0 & isPageScroll)
							eventCode = (int) EventType.EVENT_PAGE_DOWN;
						else if (rowsToScroll != 0)
						{
							eventCode = rowsToScroll < 0 ? (int) EventType.EVENT_LINE_UP : (int) EventType.EVENT_LINE_DOWN;

							actionsToAdd = calculateLineScrollActionsToAdd(mgForm, eventCode, rowsToScroll);
						}


						// Ctrl is read again on every pass, so with Ctrl held LINE_DOWN is queued
						// as MM_LINE_DOWN. Once translated, the stored MM code is not in the map
						// and stays as it is. RaisedBy is MOUSE_WHEEL for wheel input and
						// VIA_CTX_MENU for anything else.
						for (int i = 0; i < actionsToAdd; i++)
						{
							eventCode = ReplaceMMEvents(eventCode);
							
							RTEmanager.CoreExecutor.AddAction(contextID, taskTag, ditIdx, eventCode, 0, 0, 0, mgControlBase !=null ? mgControlBase.isWideControl() : false, true, isRaisedByMouseWheel ? RaisedBy.RAISED_BY_MOUSE_WHEEL : RaisedBy.RAISED_BY_VIA_CTX_MENU);
						}
					}
				}
			}
			return isScrollSucceeded;
		}

		private static int ReplaceMMEvents(int eventCode)
		{
			int translatedValue;
			// Control.ModifierKeys reads the keyboard state at the moment of this call, not the
			// state when the GUI event was raised.
			if ((Control.ModifierKeys & Keys.Control) != 0 && 
				MMEventsTranslate.TryGetValue(eventCode, out translatedValue))
			{
				eventCode = translatedValue;
			}

			return eventCode;
		}

		/// <summary>
		/// Caps line-scroll actions so that those already pending for this task plus the new ones
		/// stay within a maximum. For example, rowsToScroll -5 with 28 wheel LINE_UP actions
		/// pending and a cap of 30 gives max(30-28, 0) = 2; with 32 pending it gives 0.
		/// </summary>
		private long calculateLineScrollActionsToAdd(MgFormBase mgForm, int eventCode, int rowsToScroll)
		{
			long contextID = GetcontextID(mgForm);
			String taskTag = mgForm.getTask().getTaskTag();

			long actionsToAdd = Math.Abs(rowsToScroll);
			long actionCount = 0;

			int specialJapaneseMouseWheelScroll = Manager.Environment.GetLocalFlagInt('s');

			// Pending actions raised by the mouse wheel are counted unless isLocaleDefLangJPN is
			// true and the 's' local flag is 0 or below; in that case the cap applies to this
			// batch alone.
			if (!UtilStrByteMode.isLocaleDefLangJPN() || specialJapaneseMouseWheelScroll > 0)
			{
				actionCount = (long)RTEmanager.CoreExecutor.GetActionCount(contextID, taskTag, eventCode, RaisedBy.RAISED_BY_MOUSE_WHEEL);
			}

			// The cap is 30 unless isLocaleDefLangJPN is true and the flag is non-zero, in which
			// case the flag itself is the cap. For example, flag 10 under that locale allows at
			// most 10 pending, while a negative flag gives max(negative, 0) = 0 actions.
			long maxActions = !UtilStrByteMode.isLocaleDefLangJPN() || specialJapaneseMouseWheelScroll == 0 ? 30 : specialJapaneseMouseWheelScroll;
			if (actionCount + actionsToAdd > maxActions)
			{
				actionsToAdd = Math.Max(maxActions - actionCount, 0);
			}

			return actionsToAdd;
		}

		void ProcessTableResizeEvent(GuiMgControl ctrl, int newRowsInPage)
		{
			MgControlBase mgControl = (MgControlBase) ctrl;
			
			// the rows that fit in the tree or table are the form's rows in page; the core hears
			// of a table's
			mgControl.getForm().setRowsInPage(newRowsInPage);
			// A tree only updates the form's row count. A table also notifies the runtime with
			// EV_RESIZE, carrying the new row count in the line slot, but only when the form
			// allows refreshing repeatable controls.
			if (!mgControl.isTreeControl() && mgControl.getForm().isRefreshRepeatableAllowed())
			{
				int ditIdx = mgControl.isWideControl() ? mgControl.getTopMostForm().getWideParentControl().getDitIdx() : mgControl.getDitIdx();
				RTEmanager.CoreExecutor.AddAction(mgControl.getForm().getTask().ContextID, mgControl.getForm().getTask().getTaskTag(),
				                                  ditIdx, (int)EventType.EV_RESIZE, 0, newRowsInPage, mgControl.isWideControl(), true);
			}
		}

		/// <summary>
		/// Buttons, status bars and controls on help windows are never blocked here. Any other
		/// control is blocked when its task is neither interactive nor the main program.
		/// </summary>
		internal bool ShouldBlockMouseEvents(GuiMgControl guiMgCtrl)
		{
			bool shouldBlockMouseEvents = false;
			if (!guiMgCtrl.isButton() && !guiMgCtrl.IsStatusBar() && !((MgFormBase)guiMgCtrl.GuiMgForm).IsHelpWindow)
			{
				TaskBase task = ((MgControlBase)guiMgCtrl).getForm().getTask();
				shouldBlockMouseEvents = !task.IsInteractive && !task.isMainProg();
			}
			return shouldBlockMouseEvents;
		}

		/// <summary>
		/// Converts the reordered controls into their ditIdx values, in list order, and hands them
		/// to the runtime for the task's tab order. A null list does nothing, and an empty list
		/// sends an empty array.
		/// </summary>
		internal void ProcessTableReorder(GuiMgControl guiMgCtrl, List<GuiMgControl> guiTabOrderList)
		{
			int[] tabOrderList = null;
			
			if (guiTabOrderList != null)
			{
				tabOrderList = new int[guiTabOrderList.Count];

				int idx = 0;
				TaskBase task = ((MgControlBase)guiMgCtrl).getForm().getTask();
				
				foreach (MgControlBase ctrl in guiTabOrderList)
				{
					tabOrderList[idx++] = ctrl.getDitIdx();
				}

				RTEmanager.CoreExecutor.ApplyTabOrderAfterTableReorder(task.ContextID ,task.getTaskTag(), tabOrderList);
			}
		}

		/// <summary>
		/// Queues NEXT_FIELD only when the task is not exiting edit mode and the last focused task
		/// of the current context qualifies. That task qualifies if it is this control's task, or
		/// if it is closing and its form's parent is this control's form. int.Parse on the tag
		/// expects a numeric task tag.
		/// </summary>
		internal void OnNonParkableLastParkedCtrl(GuiMgControl ctrl)
		{
			MgControlBase mgControl = (MgControlBase) ctrl;
			string taskTag = mgControl.getForm().getTask().getTaskTag();
			long ctxId = mgControl.getForm().getTask().ContextID;
			int ditIdx = mgControl.getDitIdx();

			if(!RTEmanager.CoreExecutor.IsTaskInExitingEditMode(ctxId, int.Parse(taskTag)))
			{
				// The current runtime context is used here, not the control's own ContextID as in
				// most other handlers.
				var runtimeCtx =(RuntimeContext) Manager.GetCurrentRuntimeContext();

				if (runtimeCtx.LastFocusedTask != null)
				{
					if (runtimeCtx.LastFocusedTask.getTaskTag() == taskTag ||
					    (runtimeCtx.LastFocusedTask.IsClosing &&
					     runtimeCtx.LastFocusedTask.getForm().ParentForm == mgControl.getForm()))
					{
						RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int) EventType.EVENT_NEXT_FIELD, 0, 0, false,
							mgControl.GetComputedBooleanProperty((int) PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true),
							RaisedBy.RAISED_BY_PROG);
					}
				}
			}
		}

		void ProcessTimerEvent(MgTimer mgTimer)
		{            
			// The timer must be an RTETimer; its ContextID and TimerHandle identify the timer to
			// the runtime.
			RTEmanager.CoreExecutor.ProcessTimerEvent(((RTETimer)mgTimer).ContextID, ((RTETimer)mgTimer).TimerHandle);
		}
        
		/// <summary>
		/// Records the clicked menu uid in the global context and also in the current context when
		/// it differs. Then it converts the entry's main-program variable list and asks the runtime
		/// to run the program. Entries equal to "Skip" become -1; for example, ["3","Skip","7"]
		/// becomes {3,-1,7}. A null list passes null.
		/// </summary>
		void OnMenuProgramSelection(long contextID, MenuEntryProgram menuEntryProgram, GuiMgForm activeForm, bool activatedFromMdiFrame)
		{  
			int programIDX = menuEntryProgram.Idx;
			int programCompIndex = menuEntryProgram.Comp;
			int[] programVars = null;
			int parentControlIdx = menuEntryProgram.getParentMgMenu().CtlIdx;
			// SourceContext is converted through int to char for the runtime call.
			char srcContextType = (char)(int)menuEntryProgram.SourceContext;
			int ReturnCtxIdVee = menuEntryProgram.ReturnCtxIdVee;

			RuntimeContext globalContext = ContextsManager.GetRuntimeContext(ContextsManager.GlobalcontextID);
			RuntimeContext currentContext = (RuntimeContext) Manager.GetCurrentRuntimeContext();
			globalContext.LastClickedMenuUid = menuEntryProgram.menuUid();
			if ((currentContext != null) && (currentContext != globalContext))
				currentContext.LastClickedMenuUid = menuEntryProgram.menuUid();

			if (menuEntryProgram.MainProgVars != null)
			{

				programVars = new int[menuEntryProgram.MainProgVars.Count];
				for (var i = 0; i < programVars.Length; i++)
				{
					// Any entry that is neither "Skip" nor an integer makes int.Parse throw, and
					// by then the menu uid has already been recorded.
					if ("Skip".CompareTo(menuEntryProgram.MainProgVars[i]) == 0)
						programVars[i] = -1;
					else
						programVars[i] = int.Parse(menuEntryProgram.MainProgVars[i]);
				}
			}
			RTEmanager.CoreExecutor.HandleProgramMenuSelection(contextID, programIDX, programCompIndex, parentControlIdx, programVars, ReturnCtxIdVee,
					srcContextType, false, activeForm);
        }

        void OnHelpInVokedOnMenu(GuiMenuEntry menuEntry, GuiMgForm activeForm)
        {
            RTEmanager.CoreExecutor.HandleHelpOnMenuEvent(menuEntry, activeForm);
        }

        void OnHelpClose(GuiMgForm activeForm)
        {
            RTEmanager.CoreExecutor.HandleHelpCloseEvent(activeForm);
        }
		void OnMenuOSCommandSelection(long contextID, MenuEntryOSCommand osCommandMenuEntry, GuiMgForm activeForm)
		{
			// A null OsCommand is sent as an empty string; Show is converted to int and sent along
			// with Wait.
			int show = (int)osCommandMenuEntry.Show;
			bool wait = osCommandMenuEntry.Wait;
			string osCommand = "";
			
			if (osCommandMenuEntry.OsCommand != null)
				osCommand = osCommandMenuEntry.OsCommand;

			RTEmanager.CoreExecutor.HandleOSCommandMenuSelection(contextID, osCommand, wait, show, false);
		}

		//called by Guimanager when magic menu entry is clicked.
		void OnMenuEventSelection(long contextID, MenuEntryEvent menuEntryEvent, GuiMgForm activeForm, int ctlIdx)
		{
			// Uses the same "Skip"-to--1 conversion as program selection, but here it runs before
			// the menu uid is recorded, so a bad entry throws before LastClickedMenuUid changes.
			// The menu type then picks the runtime call, and any other type does nothing.
			int[] programVars = null;
			string destinationContext = "";
			if (menuEntryEvent.MainProgVars != null)
			{
				programVars = new int[menuEntryEvent.MainProgVars.Count];
				for (var i = 0; i < programVars.Length; i++)
				{
					if ("Skip".CompareTo(menuEntryEvent.MainProgVars[i]) == 0)
						programVars[i] = -1;
					else
						programVars[i] = int.Parse(menuEntryEvent.MainProgVars[i]);
				}
			}
			RuntimeContext globalContext = ContextsManager.GetRuntimeContext(ContextsManager.GlobalcontextID);
			RuntimeContext currentContext = (RuntimeContext) Manager.GetCurrentRuntimeContext();
			globalContext.LastClickedMenuUid = menuEntryEvent.menuUid();
			if ((currentContext != null) && (currentContext != globalContext))
				currentContext.LastClickedMenuUid = menuEntryEvent.menuUid();

			if (menuEntryEvent.DestinationContext != null)
				destinationContext = menuEntryEvent.DestinationContext;
			
			switch (menuEntryEvent.menuType())
			{
				case GuiMenuEntry.MenuType.AS400:
					// An AS400 entry replays its stored keyboard event, with modifier and key
					// code, into the destination context.
					RTEmanager.CoreExecutor.AddKeyboardEvent(contextID, menuEntryEvent.KbdEvent.getModifier(), menuEntryEvent.KbdEvent.getKeyCode(),
					                                         false, '\0', destinationContext);
					break;
				
				case GuiMenuEntry.MenuType.INTERNAL_EVT:
					RTEmanager.CoreExecutor.HandleInternalEventMenuSelection(contextID, menuEntryEvent.InternalEvent, programVars, destinationContext);
					break;
				
				case GuiMenuEntry.MenuType.USR:
					RTEmanager.CoreExecutor.HandleUserEventMenuSelection(contextID, menuEntryEvent.UserEvtIdx, menuEntryEvent.UserEvtCompIndex,
					                                                     menuEntryEvent.getParentMgMenu().CtlIdx, programVars, destinationContext);
					break;
				
				default:
					break;
			}
		}

		static void OnMenuWindowMenuSelection(MenuEntryWindowMenu menuEntry)
		{
			var runtimeContext = (RuntimeContext) Manager.GetCurrentRuntimeContext();

			// An entry with no form does nothing. Otherwise the form is brought to the front and
			// WINDOW_LIST is raised on its task.
			if (menuEntry.MgForm != null)
			{
				Commands.addAsync(CommandType.TOFRONT, menuEntry.MgForm, true);
				Commands.beginInvoke();

				Manager.EventsManager.addGuiTriggeredEvent(menuEntry.MgForm.getTask(), (int)EventType.EVENT_ACTION_WINDOW_LIST);
			}
		}


		/// <summary>
		/// Returns null when neither resource set holds the name.
		/// </summary>
		static object GetResourceObject(string resourceName)
		{
			object resObj = MgResources.Properties.Resources.ResourceManager.GetObject(resourceName);

			// In case the resource is not found in MG resources try to get it from RTE resources
			if (resObj == null)
				resObj = com.torrimex.rte.Properties.Resources.ResourceManager.GetObject(resourceName);

			return resObj;
		}

		/// <summary>
		/// Stores the sender and each parameter as new entries in the DN object collection and
		/// passes their keys to the runtime in parameter order. Without a control, the event goes
		/// to ContextsManager rather than a specific task, and the -1 values above are not sent. A
		/// null sender or parameter throws at GetType().
		/// </summary>
		void ProcessDotNetEvent(Object sender, GuiMgControl mgControl, string eventName, Object[] parameters)
		{
			long contextID = -1;
			string taskTag = "-1";
			int ditIdx = -1;
			if (mgControl != null)
			{
				ditIdx = ((MgControlBase) mgControl).getDitIdx();
				taskTag = ((MgControlBase) mgControl).getForm().getTask().getTaskTag();
				contextID = ((MgControlBase) mgControl).getForm().getTask().ContextID;
			}

			var dnObjCollection = DNManager.getInstance().DNObjectsCollection;

			// insert the sender to the dn-user object collection
			int senderKey = dnObjCollection.CreateEntry(sender.GetType());
			dnObjCollection.Update(senderKey, sender);

			int[] dnObjKeys = new int[parameters.Length];
			for (var i = 0; i < parameters.Length; i++)
			{
				int dnKey = dnObjCollection.CreateEntry(parameters[i].GetType());
				dnObjCollection.Update(dnKey, parameters[i]);
				dnObjKeys[i] = dnKey;
			}
			if (mgControl != null)
				RTEmanager.CoreExecutor.ProcessDotNetEvent(contextID, int.Parse(taskTag), ditIdx, eventName, senderKey, dnObjKeys);
			else
				ContextsManager.ProcessDotNetEvent(eventName, senderKey, dnObjKeys);
		}
		
		/// <summary>
		/// When the task's mode is 'E', the table's pending changes are rejected and nothing is
		/// queued. Otherwise the column id is mapped to a field index, which is sent in the control
		/// slot together with the DN key.
		/// </summary>
		void ProcessDVControlColumnValueChanged(object dataTable, int columnId, int dnKey)
		{
			MgControl ctrl = (MgControl) DVDataTableCollection.GetDVControlManager(dataTable).DVControl;
			if (ctrl.getForm().getTask().getMode() == 'E')
			{
				((DataTable) dataTable).RejectChanges();
			}
			else
			{
				int fldIdx = ctrl.getForm().DVControlManager.DVDataTableObj.GetFldIdx(columnId);
				string taskTag = ctrl.getForm().getTask().getTaskTag();
				long ctxId = ctrl.getForm().getTask().ContextID;
				RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, fldIdx,
				                                  (int)PropInterface.PROP_TYPE_DV_CONTROL_UPDATE_COLUMN_VALUE_DN_OBJECT_KEY,
				                                  dnKey, 0, false, true);
			}
		}
		
		void ProcessDVControlRowChanged(object dataTable, int rowIdx, int posIsn)
		{
			MgControl ctrl = (MgControl)DVDataTableCollection.GetDVControlManager(dataTable).DVControl;
			string taskTag = ctrl.getForm().getTask().getTaskTag();
			long ctxId = ctrl.getForm().getTask().ContextID;
			int ditIdx = ctrl.getDitIdx();
			// The control, tag and ditIdx are read before this check. A posIsn of -1 queues
			// nothing; otherwise the ISN goes in the first value slot and rowIdx in the line slot.
			if (posIsn == -1)
				return;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx,
			                                  (int) PropInterface.PROP_TYPE_DV_CONTROL_UPDATE_CURRENT_ROW_VIA_ISN, posIsn, rowIdx, false, true);
		}

		protected override bool processFormClose(GuiMgForm guiMgForm)
		{
			// An MDI frame close is queued as EVENT_CLOSE on the global context, and
			// proceedWithFormClosing stays false. Any other form's close is decided by the base
			// class.
			bool proceedWithFormClosing = false;

			MgFormBase mgFormBase = (MgFormBase) guiMgForm;
			if (mgFormBase.IsMDIFrame)
			{
				RTEmanager.CoreExecutor.AddAction(ContextsManager.GlobalcontextID, mgFormBase.getTask().getTaskTag(), -1, (int)EventType.EVENT_CLOSE, 0, 0, true, false);
				
			}
			else
			{
				proceedWithFormClosing = base.processFormClose(guiMgForm);
			}

			return proceedWithFormClosing;
		}

		void ProcessWide(GuiMgControl guiMgCtrl)
		{
			MgControl mgCtrl = (MgControl) guiMgCtrl;
		
			// The cast runs before the null check, so a control that isn't an MgControl throws.
			// EVENT_WIDE is queued only for a non-wide control whose form has no wide window open.
			if (mgCtrl != null && !mgCtrl.isWideControl() && !mgCtrl.getForm().wideIsOpen())
			{
				String taskTag = mgCtrl.getForm().getTask().getTaskTag();
				long ctxId = mgCtrl.getForm().getTask().ContextID;
				int ditIdx = mgCtrl.getDitIdx();

				RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int)EventType.EVENT_WIDE, 0, 0, false, true);
			}
		}

		void ProcessCollapseTreeNode(GuiMgControl guiMgCtrl, int line)
		{
			MgControlBase ctrl = (MgControlBase) guiMgCtrl;
			var ctxId = ctrl.getForm().getTask().ContextID;
			string taskTag = ctrl.getForm().getTask().getTaskTag();

			// A tree event carries the form's current DisplayLine and the node line; the expand
			// handler below differs only in its event code.
			RTEmanager.CoreExecutor.AddTreeEvent(ctxId, Int32.Parse(taskTag), (int)EventType.EVENT_COLLAPSE_NODE, ctrl.getForm().DisplayLine, line);	
		}

		void ProcessExpandTreeNode(GuiMgControl guiMgCtrl, int line)
		{
			MgControlBase ctrl = (MgControlBase) guiMgCtrl;
			var ctxId = ctrl.getForm().getTask().ContextID;
			string taskTag = ctrl.getForm().getTask().getTaskTag();

			RTEmanager.CoreExecutor.AddTreeEvent(ctxId, Int32.Parse(taskTag), (int)EventType.EVENT_EXPAD_NODE, ctrl.getForm().DisplayLine, line);	 
		}

		void ProcessEditTreeNode(GuiMgControl guiMgCtrl, int line)
		{
			MgControlBase ctrl = (MgControlBase) guiMgCtrl;

			// Starting a node edit is raised as KILL_CONTROL_FOCUS at the node's line, and leaving
			// the edit as TREE_EDIT_NODE_KEY_DOWN.
			Manager.EventsManager.addGuiTriggeredEvent(ctrl, (int)EventType.EVENT_KILL_CONTROL_FOCUS, line);	
		}

		void processEditNodeExit(GuiMgControl guiMgCtrl, int line)
		{
			MgControlBase ctrl = (MgControlBase) guiMgCtrl;

			Manager.EventsManager.addGuiTriggeredEvent(ctrl, (int)EventType.EVENT_TREE_EDIT_NODE_KEY_DOWN, line);
		}

		void ProcessTreeNodeSelectChange(GuiMgControl guiMgCtrl, int currNode, int nextNode)
		{
			// We don't deal with the situation of same node, because the node is already selected
			if (currNode != nextNode)
			{
				MgControlBase ctrl = (MgControlBase)guiMgCtrl;
                var ctxId = ctrl.getForm().getTask().ContextID;
                string taskTag = ctrl.getForm().getTask().getTaskTag();

				// For example, currNode 4 and nextNode 7 queue a single change from 4 to 7, while
				// 4 and 4 queue nothing.
				RTEmanager.CoreExecutor.AddTreeEvent(ctxId, Int32.Parse(taskTag), (int)EventType.EVENT_TREE_CHILD_PARENT_CHANGE, currNode, nextNode);
			}
		}

		bool TreeHandleKeyDown(Keys keyCode)
		{
			// Left and Right return false; every other key returns true.
			bool ShouldTreeCloseQuitTaskAndMoveToNextField = true;

			// This handler checks which key was pressed and
			// identify if it should close the task or it should move to the next control
			if (keyCode ==  Keys.Left || keyCode == Keys.Right)
				ShouldTreeCloseQuitTaskAndMoveToNextField = false;

			return ShouldTreeCloseQuitTaskAndMoveToNextField;
		}

		/// <summary>
		/// Getting the context ID on the Runtime side. 
		/// For help windows the ID is taken from the task of the parent form
		/// </summary>
		/// <param name="guiMgForm"></param> 
		/// <returns>Context Id</returns>
		long GetcontextID(GuiMgForm guiMgForm)
		{
			var amgForm = (MgFormBase)guiMgForm;
			var taskForContextIdCalc = amgForm.IsHelpWindow ? amgForm.ParentForm.getTask() : amgForm.getTask();
			return taskForContextIdCalc.ContextID;
		}

		RuntimeContext GetRuntimeContext(long contextID)
		{
			return ContextsManager.GetRuntimeContext(contextID);
		}

		void SaveLastClickedControlName(GuiMgControl guiMgControl, String ctrlName)
		{
			// The cast requires an MgControl; the name is stored on the RuntimeContext of that
			// control's task.
			RuntimeContext context = ContextsManager.GetRuntimeContext(((MgControl)guiMgControl).getForm().getTask().ContextID);
			context.LastClickedCtrlName = ctrlName;
		}

		void SaveLastClickInfo(GuiMgForm guiMgForm, String controlName, int X, int Y, int offsetX, int offsetY, bool LastClickCoordinatesAreInPixels)
		{
			RuntimeContext context = ContextsManager.GetRuntimeContext(((MgFormBase)guiMgForm).getTask().ContextID);
			// The coordinates are stored as given, and LastClickCoordinatesAreInPixels records
			// which unit they are in.
			context.SaveLastClickInfo(controlName, X, Y, offsetX, offsetY, LastClickCoordinatesAreInPixels);
		}

		void ProcessDNControlValueChangedEvent(GuiMgControl guiMgCtrl, int line)
		{
			// Stores the control's current .NET value under a fresh DN key created without a type.
			// It then queues DNCONTROL_VALUECHANGED carrying that key and the line.
			Object value = ((MgControlBase)guiMgCtrl).GetDNControlValue();
			var dnObjCollection = DNManager.getInstance().DNObjectsCollection;
			int dnKey = dnObjCollection.CreateEntry(null);
			dnObjCollection.Update(dnKey, value);

			int ditIdx = ((MgControl)guiMgCtrl).getDitIdx();
			string taskTag = ((MgControl)guiMgCtrl).getForm().getTask().getTaskTag();
			long ctxId = ((MgControl)guiMgCtrl).getForm().getTask().ContextID;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx,
					  (int)InternalInterface.MG_ACT_DNCONTROL_VALUECHANGED, dnKey, line, false, true);
		}
		
		void OnShowForm(GuiMgForm guiMgForm)
		{
			// The context comes from GetcontextID, so a help window counts for its parent's
			// context. A missing context, or a flag that is already set, is left alone.
			var runtimeCtx = ContextsManager.GetRuntimeContext(GetcontextID(guiMgForm));
			if (runtimeCtx != null && !runtimeCtx.IsFirstFormOpened)
			{
				runtimeCtx.IsFirstFormOpened = true;
			}
		}
		
		void OnZoom(GuiMgForm guiMgForm, int zoomPercent)
		{
			MgFormBase mgFormBase = (MgFormBase)guiMgForm;
			var taskTag = mgFormBase.getTask().getTaskTag();
			var ctxId = mgFormBase.getTask().ContextID;
			// A ditIdx of -1 addresses the form rather than a control; zoomPercent goes in the
			// first value slot.
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, -1, (int)PropInterface.PROP_TYPE_FORM_ON_ZOOM, zoomPercent, 0, false, false);
		}
		
		void OnFormActivate(GuiMgForm guiMgForm)
		{
			long contextID = ((MgFormBase)guiMgForm).getTask().ContextID;

			// If this task blocks the execution of the context we want the context to switch
			// by posting the OnContextSwitch() to the queue. We do this now so it will be handled
			// before any events that will be handled on the new context.
			if (ContextsManager.WillCauseContextSwitch(contextID))
				ContextsManager.OnContextSwitch(contextID);

            // If there is a preview opened on another window, put the focus back on the Print Preview
            if (PrintPreviewFocusManager.GetInstance().ShouldPrintPreviewBeFocused)
            {
                IntPtr printPreviewControlHandle = PrintPreviewFocusManager.GetInstance().PrintPreviewFormHandle;
                ((Form)Control.FromHandle(printPreviewControlHandle)).Activate();
            }
        }
		
		void SetModal(MgFormBase mgForm, bool on)
		{
			TaskBase task = mgForm.getTask();
			string taskTag = task.getTaskTag();
			// The task tag is parsed as an int for the runtime's SetModal.
			RTEmanager.CoreExecutor.SetModal(task.ContextID, Int32.Parse(taskTag), on);
		}

		void InitWindowListItems(GuiMgForm guiMgForm, object menuObject, MenuStyle menuStyle)
		{
			MgFormBase mgFormBase = (MgFormBase)guiMgForm;
			Manager.MenuManager.WindowList.CreateWindowMenuEntries((GuiMgForm)mgFormBase, menuObject, menuStyle);
		}

		void OnKeyUp(GuiMgForm guiMgForm, int keyCode)
		{
			// After a window-list action taken from the keyboard, the key-up of a key bound to
			// that action completes it. The pending action is cleared, keyboard mode is turned off
			// so OnNCActivate reorders windows again, the form becomes most recent and WINDOW_LIST
			// is raised. A LastProcessedAction of 0 or less skips all of this.
			if (Manager.MenuManager.WindowList.LastProcessedAction > 0 &&
			    RTEmanager.CoreExecutor.IsKeyAssociatedWithAction(Manager.MenuManager.WindowList.LastProcessedAction, keyCode))
			{
				MgFormBase mgFormBase = (MgFormBase)guiMgForm;
				Manager.MenuManager.WindowList.LastProcessedAction = 0;
				Manager.MenuManager.WindowList.SourceIsKbd = false;
				Manager.MenuManager.WindowList.SetRecent(mgFormBase);
				Manager.EventsManager.addGuiTriggeredEvent(mgFormBase.getTask(), (int)EventType.EVENT_ACTION_WINDOW_LIST);
			} 
		}
		
		void WriteErrorToLog(String message)
		{
			// Log writes, like the translations below, use the current context ID rather than the
			// context of any particular form.
			RTEmanager.CoreExecutor.WriteErrorToLog(Manager.GetCurrentContextID(), message);
		}

		void WriteExceptionToLog(String message)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), message);
		}

		void WriteWarningToLog(String message)
		{
			RTEmanager.CoreExecutor.WriteWarningToLog(Manager.GetCurrentContextID(), message);
		}

		void WriteDebugToLog(String message)
		{
			RTEmanager.CoreExecutor.WriteDebugToLog(Manager.GetCurrentContextID(), message);
		}

		String TranslateLogicalName(String logicalName)
		{
			return RTEmanager.CoreExecutor.TranslateLogicalName(Manager.GetCurrentContextID(), logicalName);
		}
	    
		String TranslateByMLS(String fromString)
		{
			return RTEmanager.CoreExecutor.TranslateByMLS(Manager.GetCurrentContextID(), fromString);         
		}

		bool IsLogonRTL()
		{
			// True only when the environment language code is 'H'.
			return Manager.Environment.Language == 'H';
		}
		
		bool IsSpecialEngLogon()
		{
			return Manager.Environment.GetSpecialEngLogon();
		}
		
		bool IsSpecialIgnoreButtonFormat()
		{
			return Manager.Environment.GetSpecialIgnoreButtonFormat();
		}
		
		void OnNCActivate(GuiMgForm guiMgForm)
		{
			MgFormBase mgFormBase = (MgFormBase)guiMgForm;
			_ = mgFormBase.getTask().ContextID;
			// while the window list is walked by its keys, its order waits for their key-up
			if (mgFormBase.IsValidWindowTypeForWidowList && !Manager.MenuManager.WindowList.SourceIsKbd)
			{
				Manager.MenuManager.WindowList.SetRecent(mgFormBase);
			}
		}
		
		void CopyData(GuiMgForm guiMgForm, System.IntPtr copyData)
		{
			// The pointer is passed to the runtime as is; for a help window, the context ID is
			// taken from its parent form's task.
			var ctxId = GetcontextID(guiMgForm);
			RTEmanager.CoreExecutor.CopyData(ctxId, copyData);
		}

		void OnCut(GuiMgControl guiMgCtrl)
		{
			// Cut, copy, paste, clear and undo differ only in the event code. Each requires an
			// MgControl and queues the code on the control's task with zero values.
			var ditIdx = ((MgControl)guiMgCtrl).getDitIdx();
			var taskTag = ((MgControl)guiMgCtrl).getForm().getTask().getTaskTag();
			var ctxId = ((MgControl)guiMgCtrl).getForm().getTask().ContextID;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int)EventType.EVENT_CUT, 0, 0, false, true);
		}

		void OnCopy(GuiMgControl guiMgCtrl)
		{
			var ditIdx = ((MgControl)guiMgCtrl).getDitIdx();
			var taskTag = ((MgControl)guiMgCtrl).getForm().getTask().getTaskTag();
			var ctxId = ((MgControl)guiMgCtrl).getForm().getTask().ContextID;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int)EventType.EVENT_COPY, 0, 0, false, true);
		}

		void OnPaste(GuiMgControl guiMgCtrl)
		{
			var ditIdx = ((MgControl)guiMgCtrl).getDitIdx();
			var taskTag = ((MgControl)guiMgCtrl).getForm().getTask().getTaskTag();
			var ctxId = ((MgControl)guiMgCtrl).getForm().getTask().ContextID;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int)EventType.EVENT_PASTE, 0, 0, false, true);
		}

		void OnClear(GuiMgControl guiMgCtrl)
		{
			var ditIdx = ((MgControl)guiMgCtrl).getDitIdx();
			var taskTag = ((MgControl)guiMgCtrl).getForm().getTask().getTaskTag();
			var ctxId = ((MgControl)guiMgCtrl).getForm().getTask().ContextID;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int)EventType.EVENT_CLEAR, 0, 0, false, true);
		}

		void OnUndo(GuiMgControl guiMgCtrl)
		{
			var ditIdx = ((MgControl)guiMgCtrl).getDitIdx();
			var taskTag = ((MgControl)guiMgCtrl).getForm().getTask().getTaskTag();
			var ctxId = ((MgControl)guiMgCtrl).getForm().getTask().ContextID;
			RTEmanager.CoreExecutor.AddAction(ctxId, taskTag, ditIdx, (int)EventType.EVENT_UNDO, 0, 0, false, true);
		}
		
		/// <summary>
		/// This handler and the tree-click one below return true for every call.
		/// </summary>
		bool ShouldAddEnterAsKeyEvent()
		{
			return true;
		}
		
		bool CanTreeClickBeSkippedOnMouseDownEvent()
		{
			return true;
		}

		protected override bool processKeyDown(GuiMgForm guiMgForm, GuiMgControl guiMgCtrl, Modifiers modifier, int keyCode, int start, int end, string text, ImeParam im, bool isActChar, string suggestedValue, bool ComboIsDropDown, bool handled)
		{
			bool isKeyHandled = handled;
			isKeyHandled = base.processKeyDown(guiMgForm, guiMgCtrl, modifier, keyCode, start, end, text, im, isActChar, suggestedValue, ComboIsDropDown, handled);

			// The base result is kept, except that an action character on a combo box or list box
			// is reported as handled even if the base returned false.
			if (isActChar && guiMgCtrl != null)
			{
				if (guiMgCtrl.isComboBox() || guiMgCtrl.isListBox())
					// need to signal to Gui Manager event manager that active char was handled by the RTE.
					isKeyHandled = true;
			}
			return isKeyHandled;
		}
	}
	#endregion // events processors
}
