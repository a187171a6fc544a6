using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CommandType = com.torrimex.unipaas.gui.CommandType;
using System.Windows.Forms;
using System.Linq;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas;
using com.torrimex.util;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.rte.data;
using com.torrimex.rte.tasks;

namespace com.torrimex.rte.gui
{
	/// <summary> MgForm represents and manages a form/window in a Magic task.
	/// 
	/// </summary>
	internal class MgForm : MgFormBase
    {
		public override MgControlBase ConstructMgControl()
		{
			return new MgControl(); // MgControlBase is an abstract class; to construct an instance of it we create an instance of its subclass MgControl
		}

		public override MgControlBase ConstructMgControl(MgControlType type, TaskBase task, int parentControl)
		{
			return new MgControl(type, task, parentControl);
		}

        protected override MgControlBase ConstructMgControl(MgControlType type, MgFormBase parentMgForm, int parentControlIdx) 
        {
        	return new MgControl(type, parentMgForm, parentControlIdx);
        }

        /// <summary> inserts the specified number of rows starting at specified position</summary>
        /// <param name="rowStart">start row for insertion
        /// </param>
        /// <param name="rowsToInsert">number of rows to insert
        /// 
        /// </param>
        //IMP: SendCommand() is not used for sending the GUI commands, so that the ordering of commands wrt the command given by the user (i.e. insert a row) does not change
        internal void InsertRows(int rowStart, int rowsToInsert, bool manipulateTableEditors)
        {
            if (rowStart < 0 || rowsToInsert <= 0)
                return;

            // When rowStart is at or past the end, nulls are appended up to rowStart +
            // rowsToInsert so the list has no gaps; e.g. Count 3, rowStart 5, rowsToInsert 2
            // appends five nulls, giving Count 7.
            bool appending = rowStart >= Rows.Count;
            if (appending)
            {
                // we arrive here when we load form events at runtime
                int i;
                for (i = Rows.Count; i < (rowStart + rowsToInsert); i++)
                    Rows.Add(null); // fill the array with nulls, in case we are adding a new row past the end of existing rows 
            }
            else
            {//CR#821 to fix Index.. out of Range Exc for Event #8 in CalculateReceipient.
                int i;
                // Each pass inserts at rowStart, not at i, so the existing row at rowStart moves
                // down once per pass and the new nulls form one contiguous block.
                for (i = rowStart; i < (rowStart + rowsToInsert); i++)
                    Rows.Insert(rowStart, null);
            }
            
            // FB bug#65227 & bug#65125 & bug #65392 : Need to pass rowIdxStart as parameter because this._tableItemsCount is increased earlier 
            // than the creation of actual controls.
            if (appending) {
                ((MgControl)_tableMgControl).updatePrevValArrays(rowStart + rowsToInsert);
            }
            else {
                // This branch test uses the end-of-table state taken before Rows grew; the same
                // holds for the child-control test further down.
                for (int n = rowStart; n < (rowStart + rowsToInsert); n++)
                    ((MgControl)_tableMgControl).InsertPrevValAt(rowStart);
            }

            // This is queued before the child controls' arrays are resized and before
            // _tableItemsCount changes, so the GUI command is ordered ahead of whatever those
            // updates queue.
            Commands.addAsync(CommandType.ADD_TABLE_ROWS, _tableMgControl, 0, rowStart, rowsToInsert, manipulateTableEditors);

            List<MgControlBase> guiCtrl = TableChildren;
            if (guiCtrl != null)
            {
                for (int i = 0; i < guiCtrl.Count; i++)
                {
                    MgControl c = (MgControl)guiCtrl[i];
                    // Header children are not per-row, so they keep no per-row arrays to shift.
                    if (c.IsTableHeaderChild == false)
                    {
                        if (appending)
                        {
                            c.updateArrays(rowStart + rowsToInsert);
                        }
                        else
                        {
                            for (int n = rowStart; n < (rowStart + rowsToInsert); n++)
                                c.InsertAt(rowStart);
                        }
                    }
                }
            }
            // The count is raised only after every per-row array has grown, matching the note
            // above that the index must be passed in.
            _tableItemsCount += rowsToInsert;
        }
		
		/// <summary> removes the specified rows from a table</summary>
		/// <param name="rowStart">start row for deletion
		/// </param>
		/// <param name="rowsToRemove">number of rows to remove
		/// 
		/// </param>
		internal void  RemoveRows(int rowStart, int rowsToRemove, bool manipulateTableEditors)
		{
			if (rowStart < 0 || rowsToRemove <= 0)
				return ;
			
			int index;
			// RemoveAt(rowStart) runs rowsToRemove times, because every removal pulls the next row
			// into rowStart; e.g. rowStart 2, rowsToRemove 3 drops the old rows 2, 3 and 4. Rows
			// and the previous-value array shrink in step so they stay aligned.
			for (index = rowStart; index < rowStart + rowsToRemove; index++)
			{
				Rows.RemoveAt(rowStart);
				((MgControl)_tableMgControl).RemovePrevValIndexAt(rowStart);
			}

            // if rows are removed we should decrease the item count
            _tableItemsCount -= rowsToRemove;
            // The count is lowered before the command is queued and before child arrays shrink,
            // the reverse of InsertRows.
            Commands.addAsync(CommandType.REMOVE_TABLE_ROWS, _tableMgControl, 0, rowStart, rowsToRemove, manipulateTableEditors);
            
			List<MgControlBase> guiCtrl = TableChildren;
			if (guiCtrl != null)
			{
				for (int i = 0; i < guiCtrl.Count; i++)
				{
					MgControl c = (MgControl) guiCtrl[i];
					if (c.IsTableHeaderChild == false)
					{
						// Removal again always uses rowStart, for the same shifting reason as the
						// Rows loop above.
						for (index = rowStart; index < rowStart + rowsToRemove; index++)
							c.RemoveIndexAt(rowStart);
					}
				}
			}
		}

        /// <summary>
        /// Highlight the first table row with the alternate color so that the first column and the toggle button are the same color (min rows are rendered with alternate color). 
        /// </summary>
        internal void ToggleAlternateColorForFirstRow()
        {
            Commands.addAsync(CommandType.TOGGLE_ALTERNATE_COLOR_TABLE, this._tableMgControl);
        }

        internal void refreshTable(bool refreshAllRows)
		{
			Commands.addAsync(CommandType.TABLE_REFRESH, _tableMgControl);
            Commands.addAsync(CommandType.SEL_CHANGE, _tableMgControl, DisplayLine, refreshAllRows);
		}

		internal void SetVScrollThumbPos(int pos)
		{
            Commands.addAsync(CommandType.SET_VSCROLL_THUMB_POS, _tableMgControl, 0, pos);
		}

		internal void SetVScrollPageSize(int pageSize)
		{
			Commands.addAsync(CommandType.SET_VSCROLL_PAGE_SIZE, _tableMgControl, 0, pageSize);
		}

        /// <summary> Removes the rows from the table</summary>
        internal void ClearTable()
        {
            // check if MgForm is a dataview
            if (DVControlManager != null)
            {
                // A data-view form keeps its rows in the data table, so the per-row command path
                // below is skipped and the last created row marker is reset to -1.
                DVControlManager.ClearDataTable();
                LastDvRowCreated = -1;
            }
            else
            {
                //avoid filling the arrayLists repeatedly - when the table has a lot of rows it may hang with
                //relocaiton issues on large arrayLists.					 

                // remove all the rows of the table in _dom
                if (_tableMgControl != null)
                    Commands.addAsync(CommandType.REMOVE_ALL_TABLE_ROWS, _tableMgControl);

                // remove all rows of the table child controls
                int i;
                // ClearRow removes and reinserts one row, so every row in the page ends up as an
                // empty slot instead of shrinking the lists.
                for (i = 0; i < _rowsInPage; i++)
                    ClearRow(i);

                // clear the previous value array of the table control for all the rows - must be cleared after all the
                // table children are also cleared
                if (_tableMgControl != null)
                    ((MgControl)_tableMgControl).ResetTablePrevValArray();

                // clear the visible rows of the table child controls
                if (_tableMgControl != null)
                {
                    // The visible-row state is cleared last and followed by a full refresh so the
                    // view redraws from the cleared state.
                    Commands.addAsync(CommandType.REMOVE_ALL_TABLE_VISIBLE_ROWS, _tableMgControl);
                    refreshTable(true);
                }
            }
		}

        internal void SetTableVirtualItemsCount(int size)
		{
			Commands.addAsync(CommandType.VIRTUAL_TABLE_ITEM_COUNT, _tableMgControl, 0, size);
		}
		
		/// <summary> Refresh the specified rows's repeatable controls (run-time)</summary>
		/// <param name="rowIdx">row to process</param>
		/// <param name="repeatableOnly">a flag indicating whether to update only fields which are repeatable (i.e. inside the table).</param>
        /// <param name="dataCtrlPairs">String of Data Controller references in the format of "ind1,ref1,ind2,ref2". Cs: The data controller will be defined with the next command.</param>
		internal void  DisplayRow(int rowIdx, bool repeatableOnly, string dataCtrlPairs)
		{
            // Data controller references must be set before properties and the row are refreshed,
            // so the refresh reads the new references.
            SetDcRefs(dataCtrlPairs, false);
			refreshPropsOnExpression();
			refreshRow(rowIdx, repeatableOnly);
            if (HasTable())
            {
                Commands.addAsync(CommandType.SET_VISIBLE_ROW, _tableMgControl, rowIdx, true, false);
            }
			if (!repeatableOnly)
			{	// refresh the table as well if either non-repeatable made data changes
				if (HasTable())
				{
                    Commands.addAsync(CommandType.SEL_CHANGE, _tableMgControl, DisplayLine, false);
				}
                // The send happens only when non-repeatable data changed; for repeatable-only
                // refreshes the queued commands wait for a later send.
                Commands.beginInvoke(); // send the commands to the GUI thread for processing now
            }
		}
        
        internal void ClearRow(int rowIdx)
        {
            // Removing then inserting at the same index leaves the row count unchanged while
            // replacing the row's per-row values with empty ones.
            RemoveRows(rowIdx, 1, true);
            InsertRows(rowIdx, 1, true);
            Commands.beginInvoke();
        }
        
        /// <summary>
        /// DisplayLine is switched to rowIdx so each control's default is written to that row, then
        /// restored to the row that was selected.
        /// </summary>
        internal void SetRowToDefaultValues(int rowIdx)
        {
            int oldSelected = DisplayLine;
            DisplayLine = rowIdx;
            
            checkAndCreateRow(rowIdx);
            
            // iterate on all the controls in the form/row
            for (int k = 0; k < CtrlTab.getSize(); k++)
            {
                MgControlBase ctrl = this.CtrlTab.getCtrl(k);
                // Static and frame-set controls hold no data value and are skipped.
                if (!ctrl.isStatic() && !ctrl.isFrameSet())
                {
                    // support datasource changes
                    if (ctrl.SupportsDataSource())
                    {
                        ctrl.ResetDcValueId();
                    }

                    // reset the data value of the control to its default
                    if ((ctrl.getField() != null) || ctrl.expressionSetAsData())
                    {
                        ((MgControl)ctrl).SetToDefaultValue();
                    }
                }
            } // end of for - iteration on all the controls in the ro
            
            DisplayLine = oldSelected;
            Commands.beginInvoke();
        }
        
        internal void SetTableRowVisibility(int rowIdx, bool show)
        {
            if (_tableMgControl != null)
            {
                Commands.addAsync(CommandType.SET_VISIBLE_ROW, _tableMgControl, rowIdx, show, true);
                Commands.beginInvoke();
            }
        }

        #region Data Controller Private Functions
        /// <summary>
        /// Get the datacontroller references from the custom property
        /// and updates the data controls with the datacontrollers accordingly
        /// </summary>
        /// <param name="dataCtrlPairs">Defines the indices and refernces of the data controllers</param>
        /// <param name="refreshControl">Whether to refresh the datacontroller state on the control</param>
        private void SetDcRefs(string dataCtrlPairs, bool refreshControl)
        {
            if (!String.IsNullOrEmpty(dataCtrlPairs))
            {
                // The pairs are split by "$" and each pair by ",", as "index,reference"; a
                // malformed pair throws from Int32.Parse or from indexing a missing second item.
                string[] dataControllerPair = com.torrimex.util.StrUtil.tokenize(dataCtrlPairs, "$");
                int dataControllerPairLen = dataControllerPair.Length;

                for (int i = 0; i < dataControllerPairLen; i++)
                {
                    string[] eachDataController = dataControllerPair[i].Split(',');
                    this.setDCValIdOnControl(Int32.Parse(eachDataController[0]),
                        Int32.Parse(eachDataController[1]), refreshControl);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets the task of the form - used in FormRtObject
        /// </summary>
        /// <param name="task"></param>
        internal void SetTask(TaskBase task)
        {
            _task = task;
            if(_mgTree != null) // when the task's form has a tree, the tree also has the task object - we must set it
                ((MgTree)_mgTree).SetTask(task);
        }

        /// <summary>
        /// Activate the Form.
        /// </summary>
        internal void Activate(bool activatingForOrphanForm)
        {
            // CQ 89730 - Form flashes when preview window opens and closes till print is stopped by user
            if (!PrintPreviewFocusManager.GetInstance().ShouldPrintPreviewBeFocused)
            {
                // The bring-to-top is skipped while a print preview should keep focus, so the form
                // does not pop above it.
                Commands.addAsync(CommandType.BRING_TO_TOP, this, 0, null, activatingForOrphanForm);
                Commands.beginInvoke();
            }
        }

        /// <summary>
        /// RE-Initializes all the controls of the form.
        /// </summary>
        internal void ReinitControls()
        {
            MgFormBase topMostForm = getTopMostForm();
            // An open wide window on the top-most form is closed before the controls are
            // reinitialized.
            if (topMostForm.wideIsOpen())
                topMostForm.closeWide();

            for (int idx = 0; idx < CtrlTab.getSize(); idx++)
            {
                MgControl ctrl = CtrlTab.getCtrl(idx) as MgControl;
                if (ctrl != null)
                {
                    ctrl.ResetDcValueId();

                    // Tree controls keep their per-row arrays; all other controls have them reset.
                    if (!ctrl.isTreeControl())
                        ctrl.ResetArrays();

                    // set the virtual field, if any, for this control
                    if (ctrl.FieldStrID != null)
                        ctrl.setField(ctrl.FieldStrID);

                    //CR 863 - Code added to create a new Dot Net Object and attach it to a Magic Control when a special
                    //command "Refresh" calls this method.
                    if (ctrl.IsDotNetControl())
                        ctrl.ReattachDNKeyToControl();
                }
            }
        }

		/// <summary>
		/// Sets the subform control
		/// </summary>
		/// <param name="subformParentTask"></param>
		/// <param name="subformDitIdx"></param>
		internal void SetSubformControl(TaskBase subformParentTask, int subformDitIdx)
		{
			// The subform control is found on the parent task's form by its index, and the link is
			// set both ways: the control points to this form, and this form keeps the control.
			MgControl dnCtrl = (MgControl)subformParentTask.getForm().getCtrl(subformDitIdx);
			dnCtrl.SubformForm = this;
            // Assign Subform Control
            _subFormCtrl = dnCtrl;
		}

        /// <summary>
        /// Highlights current selected line in grid by passing GUI thread.
        /// </summary>
        /// <param name="sendAlways">true - Sends message always to highlight,
        /// false - Sends message to select line only if row has changed.</param>
        public override void SelectRow(bool sendAlways)
        {
            base.SelectRow(sendAlways);
            Commands.beginInvoke();
        }

        /// <summary>
        /// The method call first time table control refresh.
        /// </summary>
        public override void firstTableRefresh()
        {
            if (_tableMgControl != null)
            {
                base.firstTableRefresh();
                //CR# 868 - Select/Deselect is not supported for virtual table.
                InitTableControl(_rowsInPage, false, 0);

            }
        }
        /// <summary>
        /// Sets the table item count in the other side
        /// </summary>
        /// <param name="size"></param>
        /// <param name="removeAll"></param>
        public override void SetTableItemsCount(int size, bool removeAll, int tableItemsCount = 0)
        {
            if (!Opened)
                return;
            // The passed item count is always replaced with 0, and nothing is sent before the form
            // has opened.
            base.SetTableItemsCount(size, removeAll, 0);
        }
        internal void SetTableVScrollByRowNum()
        {
            Commands.addAsync(CommandType.SET_TABLE_VSCROLL_BY_ROW_NUM, _tableMgControl, 0, true);
        }

        public override bool SupportActiveRowHightlightState
        {
            get
            {
                // When Form is independent Or an MDI child form then We should not Highlight parents Line.
                return (base.SupportActiveRowHightlightState && ParentForm != null && getSubFormCtrl() != null);
            }
        }
        /// <summary>
        /// Suspend the paint of grid.
        /// </summary>
        /// <param name="ditIdx"></param>
        internal void SuspendPaint(int ditIdx)
        {
            // ditIdx is one-based here; the control at ditIdx - 1 is taken.
            MgControl tableMgControl = (MgControl)getCtrl(ditIdx - 1);
            if (tableMgControl.isTableControl() && tableMgControl.isVisible())
            {
                Commands.addAsync(CommandType.SUSPEND_TABLE_PAINT, tableMgControl);
                // The flag is set only when a suspend command was actually queued, so ResumePaint
                // resumes only tables that were suspended.
                tableMgControl.IsSuspended = true;
            }
        }
        /// <summary>
        /// Resume grid paint.
        /// </summary>
        /// <param name="ditIdx"></param>
        internal void ResumePaint(int ditIdx)
        {
            MgControl tableMgControl = (MgControl)getCtrl(ditIdx - 1);
            if (tableMgControl.IsSuspended)
            {
                Commands.addAsync(CommandType.RESUME_TABLE_PAINT, tableMgControl);
                Commands.beginInvoke(); //present immediately
                // The flag is cleared after the resume is sent, so a second ResumePaint call does
                // nothing.
                tableMgControl.IsSuspended = false;
            }
        }

        public override WindowType GetConcreteWindowTypeForMDIChild(bool isFitToMdi)
        {
            WindowType retVal=WindowType.MDI;
            if (this.ParentForm != null)
            {
                MgFormBase currentParent = this.ParentForm;
                // Independent solo-stream parents are skipped to reach the nearest parent that
                // decides the window type; a ParentForm of null on the way would throw.
                while (currentParent.ConcreteWindowType == WindowType.IndependentInSoloStream)
                {
                    currentParent = currentParent.ParentForm;
                }
                if (currentParent.IsMDIFrame || (currentParent.IsMDIChild))
                {
                    if (isFitToMdi)
                    {
                        retVal = WindowType.FitToMdiChild;
                    }
                    else
                    {
                        retVal = WindowType.MDIChild;
                    }
                }
                else
                {
                    // Under an SDI frame the child is given the MDI type; under any other parent
                    // it takes that parent's own concrete type.
                    if (currentParent.IsSDIFrame)
                    {
                        retVal = WindowType.MDI;
                    }
                    else
                    {
                        retVal = currentParent.ConcreteWindowType;
                    }
                }
            }

            return retVal;
        }
        public override bool ShouldPutActOnFormClose()
        {
            bool shouldPutActOnFormClose = false;
            // The close action is queued only when another task, not this one, had the last focus.
            if (RTEmanager.TasksManager.LastFocusedTask != this.getTask()) {
                shouldPutActOnFormClose = true;
            }

            return shouldPutActOnFormClose;
        }

        public override MgStatusBar GetStatusBarFromContext()
        {
            MgStatusBar retStatusbar = null;
            RuntimeContext currRuntimeCtx = ContextsManager.GetRuntimeContext(_task.ContextID);
            // A context that is neither MDI nor SDI borrows the status bar of the global context's
            // frame form.
            if (currRuntimeCtx.IsMDI == false && currRuntimeCtx.IsSDI == false)
            {
                MgFormBase mgFrameForm = ContextsManager.GetRuntimeContext(ContextsManager.GlobalcontextID).FrameForm;
                if (mgFrameForm != null)
                {
                    retStatusbar = mgFrameForm.GetStatusBar(false);
                }
            }
            else if(currRuntimeCtx.FrameForm != null) 
            {
                retStatusbar = currRuntimeCtx.FrameForm.GetStatusBar(false);
            }
            return retStatusbar;
        }

        /// <summary>
        /// In case of multiple MDI tasks and only one Task Freezed. While refreshing menu, in next iteration of event loop should
        /// Get Menu of the frame form where the event loop started. So at this time we should not allow Framform from other context
        /// to get hold in the TaskInRun. As other event loop may be active beyond the time to refresh the menu. (Replicate CQ 903743)
        /// </summary>
        /// <returns></returns>
        public override MgFormBase getTopMostFrameFormForMenuRefresh()
        {
            MgFormBase retFrmMgForm = base.getTopMostFrameForm();
            
            // The context's frame form is used only for a modal context and only when no top-most
            // frame form is found.
            if (retFrmMgForm == null && (ContextsManager.GetRuntimeContext(this.getTask().ContextID).IsModal))
            {
                // Try to get the framform from the context level
                retFrmMgForm = ContextsManager.GetRuntimeContext(this.getTask().ContextID).FrameForm;
            } 
            
            return retFrmMgForm;
        }

        /// <summary>
        /// Initializes Program form as a MDI Frame or MDI child or SDI frame as the case maybe.
        /// </summary>
        internal void InitMainProgramFormForParallelContext()
        {
            RuntimeContext runtimeCtx = ContextsManager.GetRuntimeContext(_task.ContextID);

            // An MDI child or a modal form only marks its context, and none of the frame setup
            // below runs.
            if (IsMDIChild)
            {
                runtimeCtx.IsMDI = true;
                return;
            }
            if (_task.getForm() != null && _task.getForm().IsModal)
            {
                runtimeCtx.IsModal = true;
                return;
            }
            ParentForm = null;

            // For the last activated MDI context whose frame has no MDI children left, activation
            // passes to the global context, whose widgets are remapped and whose menus and status
            // bar are refreshed.
            if (runtimeCtx.ContextID == ContextsManager.LastActivatedMDICtxId)
            {
                if (runtimeCtx.FrameForm.IsMDIFrame && Commands.GetMDIChildCount() == 0)
                {
                    RuntimeContext globalRtCtx = ContextsManager.GetRuntimeContext(ContextsManager.GlobalcontextID);
                    ContextsManager.LastActivatedMDICtxId = ContextsManager.GlobalcontextID;

                    globalRtCtx.MapWidgets();
                    globalRtCtx.RefreshMenusAndStatusBar();
                }
            }
            else
            {
                // For any other context, the widgets of the last activated MDI context are
                // remapped.
                ContextsManager.GetRuntimeContext(ContextsManager.LastActivatedMDICtxId).MapWidgets();
            }

            runtimeCtx.IsMDI = false;
            if (IsSDIFrame)
            {
                // For an SDI frame, the MDI-frame control map entries are removed, the main
                // program's form is cleared, and this form becomes the context's frame form.
                runtimeCtx.RemoveControlsMapEntriesForMDIFrame();
                ((Task)RTEmanager.TasksManager.GetMainProgByCtlIdx(_task.ContextID, _task.getCtlIdx())).SetForm(null);

                runtimeCtx.FrameForm = this;
            }
        }

        /// <summary>
        /// In case of multiple MDI Tasks should assign same gui wigets for the MDI Frame.
        /// </summary>
        internal void InitGuiObjectsForMDIFrame()
        {
            RuntimeContext runtimeCtx = ContextsManager.GetRuntimeContext(_task.ContextID);

            // The main program of this context supplies the MDI frame form; its menu and status
            // bar are built and its controls are mapped against the global main program's form.
            MgFormBase MDIFrmuiRef = ((TaskBase)RTEmanager.TasksManager.GetMainProgByCtlIdx(_task.ContextID, _task.getCtlIdx())).getForm();
            if (MDIFrmuiRef != null)
            {
                MDIFrmuiRef.InitMenuInfo();

                ((MgForm)MDIFrmuiRef).InitStatusBar(true);

                TaskBase glbTask = ((TaskBase)RTEmanager.TasksManager.GetMainProgByCtlIdx(ContextsManager.GlobalcontextID, 0));
                runtimeCtx.FrameForm = MDIFrmuiRef;
                runtimeCtx.CreateControlsMapEntriesForMDIFrame(glbTask.getForm());
            }
        }

        /// <summary>
        /// Create a statusbar.
        /// </summary>
        /// <param name="createAllPanes">true - create all panes,
        /// false - create all panes if and only if mgdata panes or global statuar screen locater present.</param>
        /// <returns>Status bar created status</returns>
        protected override bool InitStatusBar(bool createAllPanes)
        {
            bool stausBarCreated = base.InitStatusBar(createAllPanes);
            // The screen locator pane is added only when the base class created the status bar.
            if (stausBarCreated)
                _statusBar.AddPane(MgControlType.CTRL_TYPE_STATUSBAR_SCREEN_LOCATER, 6, 70, false);
            return stausBarCreated;
        }

        /// <summary>
        /// Gets the number of hidden rows from the tableControl
        /// </summary>
        public int GetHiddenRowsCountInTable()
        {
            if (_tableMgControl == null)
                return 0; //We find hidden rows only for table

            return Commands.GetHiddenRowsCountInTable((GuiMgControl)_tableMgControl);

        }

        protected override void UpdateTabbingOrderFromRuntimeDesigner()
        {
            // Each control's ISN and tab-order value are passed as two parallel arrays in the same
            // order, and nothing is sent when no control is included.
            IList<MgControlBase> controls = base.CtrlTab.GetControls(x => base.IncludeControlInTabbingOrder(x, true));
            if (controls.Count > 0)
            {
                List<int> controlsIsn = new List<int>();
                List<int> controlsTabOrder = new List<int>();
                foreach (MgControlBase control in controls)
                {
                    controlsIsn.Add(control.ControlIsn);
                    controlsTabOrder.Add(control.getProp((int)PropInterface.PROP_TYPE_TAB_ORDER).getValueInt());
                }
                var task = base.getTask();
                RTEmanager.CoreExecutor.UpdateTabOrderFromRuntimDesigner(task.ContextID, task.getTaskTag(), controlsIsn.ToArray(), controlsTabOrder.ToArray());
            }
        }
        protected override void UpdateHiddenControlsList()
        {
            List<int> hiddenControlIsns = new List<int>();

            foreach (KeyValuePair<MgControlBase, Dictionary<string, object>> item in this.DesignerInfoDictionary)
            {
                // Any designer entry that has a "Visible" key is reported as hidden, whatever
                // value it holds.
                if (item.Value.ContainsKey("Visible"))
                {
                    int controlIsn = item.Key.ControlIsn;
                    hiddenControlIsns.Add(controlIsn);
                }
            }
            if (hiddenControlIsns.Count > 0)
            {
                var task = base.getTask();
                RTEmanager.CoreExecutor.UpdateHiddenControlsList(task.ContextID, task.getTaskTag(), hiddenControlIsns.ToArray());
            }
        }

        public override void fillData(TaskBase taskRef)
        {
            base.fillData(taskRef);

            // When running in view mode, Magic's C Form initliazer overrides the location, sizes of the designer data.
            // For reverting that override, the studio values has to be used in place of org values of the respective props,
            // These values are saved in the magic C DSP ar setforminfo and used in the studio side form initialzations.
            GetComputedProperty((int)PropInterface.PROP_TYPE_LEFT).SetStudioValueAsOrgValue();
            // These properties take their studio values as original values, so values the designer
            // set are not overwritten when the form initializes.
            GetComputedProperty((int)PropInterface.PROP_TYPE_TOP).SetStudioValueAsOrgValue();
            GetComputedProperty((int)PropInterface.PROP_TYPE_WIDTH).SetStudioValueAsOrgValue();
            GetComputedProperty((int)PropInterface.PROP_TYPE_HEIGHT).SetStudioValueAsOrgValue();
        }


    }
}
