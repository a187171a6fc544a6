namespace com.torrimex.rte.gui 
{
using System;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using com.torrimex.unipaas;
using com.torrimex.unipaas.management.data;
using com.torrimex.rte.tasks;

	/// <summary> MgControl is an implementation of the GuiMgControlBase interface for the RTE, it represents the link
	/// between a Gui control and its logical (visual) information and data control.
	/// </summary>
	internal class MgControl : MgControlBase
	{
        /// <summary> field id of the field connected to the control, ""(empty string) if there is not one</summary>
        internal string FieldStrID { get; set; }
        /// <summary> the form of the subform shown in this control </summary>
        internal MgForm SubformForm { get; set; }
        internal bool IsSuspended { get; set; }

        public override void setField(string fieldStrID)
        {
            FieldStrID = fieldStrID;
            base.setField(fieldStrID);
        }

        /// <summary> a variable that represent whether the subform is visible </summary>
        private bool _isSubformVisible = true;

        #region Constructors

        /// <summary> default constructor  </summary>
        internal MgControl()
		{
		}

		/// <summary> constructor, creates a specific type of MgControl and sets its properties by setting the corresponding task object </summary>
		internal MgControl(MgControlType type, TaskBase task, int parentControl):
			base(type, task.getForm(), parentControl)
		{
		}
        /// <summary>
        /// Constructors without TaskBase 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="parentMgForm"></param>
        /// <param name="parentControlIdx"></param>
        internal MgControl(MgControlType type, MgFormBase parentMgForm, int parentControlIdx)
            : base(type, parentMgForm, parentControlIdx)
        {
        }

        #endregion




        public override int GetVarIndex()
		{
			return veeIndx;
		}

		protected override TableBehaviour GetTableBehaviour()
		{
			return TableBehaviour.READ_ONLY_DB;
		}

		/// <summary> Remove from all the arrays the element/index corresponding to index given </summary>
		internal void  RemoveIndexAt(int idx)
		{
            // Every per-row array must lose the same index so that they stay aligned by row;
            // removing from only some of them would shift later rows out of step.
            _prevValues.RemoveAt(idx);
            _prevIsNulls.RemoveAt(idx);
            _currReadOnly.RemoveAt(idx);
            _choiceDisps.RemoveAt(idx);
            _orgChoiceDisps.RemoveAt(idx);
            _choiceLinks.RemoveAt(idx);
            _choiceLayerList.RemoveAt(idx);
            _choiceNums.RemoveAt(idx);

            // The data-source table references exist only for controls that support a data source,
            // so they are touched only then, matching InsertAt.
            if (SupportsDataSource())
            {
                _dcTableRefs.RemoveAt(idx);
            }
			
			// The property table keeps its own per-row values and is shifted last, after the
			// control's arrays.
			_propTab.RemoveAt(idx);
		}

		/// <summary> Deleted the inx-th element of the prevValues array
		/// </summary>
		/// <param name="idx">the element to remove
		/// </param>
		internal void RemovePrevValIndexAt(int idx)
		{
            // Only property 698 holds a per-row previous-value array that needs shifting; when the
            // control lacks it, nothing happens.
            Property propExpQueryValue1 = _propTab.getPropById(698);
            if (propExpQueryValue1 != null)
            {
                propExpQueryValue1.RemovePrevValIndexAt(idx);
            }
		}

		/// <summary> Inserts a null or default at the index given
		/// </summary>
		/// <param name="idx">index where to insert
		/// </param>
		internal void InsertAt(int idx)
		{
            //set null is written instead of default so that during ReEvaluating on row scroll, prevValue will be
            //null thus we will be triggered the procedure that evaluate the value according to the row position.
            _prevValues.Insert(idx, null);
            // The other per-row arrays also get a null slot at the same index, so all arrays keep
            // the same length and row order as after RemoveIndexAt.
            _prevIsNulls.Insert(idx, null);
            _currReadOnly.Insert(idx, null);
            _choiceDisps.Insert(idx, null);
            _orgChoiceDisps.Insert(idx, null);
            _choiceLinks.Insert(idx, null);
            _choiceLayerList.Insert(idx, null);
            _choiceNums.Insert(idx, null);

            if (SupportsDataSource())
            {
                _dcTableRefs.Insert(idx, null);
            }
			
			// Mirrors the order in RemoveIndexAt: the control's arrays first, then the property
			// table.
			_propTab.InsertAt(idx);
		}


		/// <summary> Inserts a null or default at the index given
		/// </summary>
		/// <param name="idx">index where to insert
		/// </param>
		internal void InsertPrevValAt(int idx)
		{
            // Same property as in RemovePrevValIndexAt; the insert and the removal must act on the
            // same array to keep the rows aligned.
            Property propExpQueryValue1 = _propTab.getPropById(698);
            if (propExpQueryValue1 != null)
            {
                propExpQueryValue1.InsertPrevValAt(idx);
            }
		}

		/// <summary> recreate arrays and try to set the best matching value by setting the prevValue
		/// </summary>
		internal void ResetArrays()
		{
      		// Arrays are rebuilt first; the repeatable and table-control resizes below work on
      		// these fresh arrays.
      		createArrays(true);
			_propTab.clearLabelPrevValueArray();
			if (IsRepeatable)
			{
				// A repeatable control holds one entry per visible row, so the arrays are sized to
				// the page's row count.
				updateArrays(getForm().getRowsInPage());
			}
			
			if (isTableControl())
			{
				updatePrevValArraysForRepeatableProperties(getForm().getRowsInPage());
			}
		}
		
		/// <summary> Sets the control to its default value and updates the corresponding
		///  field with this default InSetToDefaultValue .
		/// </summary>
		internal void SetToDefaultValue()
		{
			// Raised around the refresh so that code reacting to the value change can tell a
			// default reset from a user edit.
			InSetToDefaultValue = true;
			bool isNull = false;
			// Without a bound field the default comes from the data type alone.
			String defaultVal = _field != null?_field.getDefaultValue():FieldDef.getMagicDefaultValue(DataType);
			
			if (isTabControl())
			{
				int lineNo = getDisplayLine(true);
				// A tab control whose default matches no layer falls back to the link value of
				// choice "0" on the current display line.
				if (getLayerFromLinkIdx(getIndexOfChoice(defaultVal, lineNo, isNull))[0] < 0)
				{
					defaultVal = getLinkValue("0", lineNo);
				}
			}

			// A blob vector field always displays as null, whatever the default string is.
			if (_field != null && _field.getType() == StorageAttribute.BLOB_VECTOR)
			{
				isNull = true;
			}
			

			SetAndRefreshDisplayValue(defaultVal, isNull, false);

			InSetToDefaultValue = false;
		}

		
		/// <summary> Determines whether the value of control has been changed by the user or by a program.
		/// </summary>
		internal bool WasModifiedByUser()
		{
			// Once the flag is set it is returned without asking the GUI again; only while it is
			// false is the displayed value read and compared.
			if (! ModifiedByUser)
			{
			  System.String dspVal = Manager.GetCtrlVal(this);
			  UpdateModifiedByUser(dspVal);
			}
			return ModifiedByUser;
		}
        
		/// <summary> Sets the previous value
		/// </summary>
		public void  SetPrevValue()
		{
			int lineNo = getDisplayLine(true);
			String newStrValue = getPrevValueInArray(lineNo);
			bool isNull = getPrevIsNull(); //prevValIsNull

			// The previous value and null flag are read before resetPrevVal clears them.
			resetPrevVal();

			SetAndRefreshDisplayValue(newStrValue, isNull, false);
		}

		/// <summary> updates the property value of the control and of its children </summary>
		public override void  updatePropertyLogicNesting(int propId, CommandType commandType, bool val, bool updateThis)
		{
			// a utility function to visibility and enable properties:
			// we expect to have two properties like property id and property id - nesting.
			// we raise val only if both properties are TRUE
            // BZ# 101029 , Only for PROP_TYPE_VISIBLE and PROP_TYPE_ENABLE we check whether the parent value propagation is required

            if (val && haveToCheckParentValue()) 
                val = isParentPropValue(propId);
                
			//Remove val in subform control only if the guiMgForm is the Current subform 
			if (!val && IsSubformCurrent())
            {
				// Inside the current subform, a false value only forces a computed false property
				// back to "1" and sends no GUI command; children are not updated on this path.
				Boolean prop_val = GetComputedBooleanProperty(propId, true);
                if (!prop_val)
                {
                    Property prop = GetComputedProperty(propId);
                    if (prop != null)
                    {
                        prop.setValue("1");
                    }
                }
            }
			else
			{

                //we need to do this for updating the subform verticle scroll.
                if (val && isSubform() && commandType == CommandType.PROP_SET_VISIBLE)
                {
                    // A subform with property 156 equal to 4 and no loaded form stays hidden.
                    // Otherwise the subform control itself is only sent the command when its form
                    // exists.
                    if (getProp(156).getValueInt()
                        == 4 && SubformForm == null)
                        val = false;
                    else
                        updateThis = SubformForm != null;
                }

                //we don't need to send for the subform but we do need to go over the children.
                if (updateThis)
                {
                    // Only the visibility command carries the extra flag, which is true on every
                    // refresh except the first.
                    if (commandType == CommandType.PROP_SET_VISIBLE)
                        Commands.addAsync(commandType, this, getDisplayLine(false), val, !IsFirstRefreshOfProps());
                    else
                        Commands.addAsync(commandType, this, getDisplayLine(false), val);
                }

				//Child may be a subform -> when subform updated the children how will update?
				updateChildrenPropValue(propId, commandType, val);
			}
		}

        /// <summary>
        /// determine if the subform is the current subform
        /// </summary>
        /// <returns>true if the subform's task is the last focused task or one of its parents, otherwise false</returns>
        private bool IsSubformCurrent()
        {
            var bIsSubformCurrent = false;

            // A last-focused task with no form counts as no current task.
            TaskBase currentTask = RTEmanager.TasksManager.LastFocusedTask == null ? null : RTEmanager.TasksManager.LastFocusedTask;
            if(RTEmanager.TasksManager.LastFocusedTask != null && RTEmanager.TasksManager.LastFocusedTask.getForm() == null)
                currentTask = null;
            TaskBase subformForm = SubformForm == null ? null : SubformForm.getTask();
            MgControlBase ctrl = this;

            //go over  all the father form and check if at least of of them in current
            if (currentTask != null && subformForm != null)
            {
                // Walks from the focused task up through the subform controls that host it. The
                // loop ends on a match, or when a task's form has no hosting subform control.
                while (!bIsSubformCurrent && ctrl != null)
                {
                    if (currentTask == subformForm)
                        bIsSubformCurrent = true;
                    else
                    {
                        // When no hosting control is found, ctrl becomes null and the loop stops
                        // with false.
                        ctrl = currentTask.getForm().getSubFormCtrl();
                        if (ctrl != null)
                            currentTask = ctrl.getForm().getTask();
                    }
                }
            }

            return bIsSubformCurrent;
        }

        public override void RefreshSubform()
        {
            RTEmanager.CoreExecutor.SubformRefresh(getForm().getTask().ContextID, getForm().getTask().getTaskTag(), getDitIdx(), false);
        }

        /// <summary> Set the control and all the form children's control visibility property </summary>
        protected override void updateSubformChildrenPropValue(int propId, CommandType commandType, bool val)
        {
            //bugID LWI0125948 : Handle ForceRefreshSubformAfterVisible property to support cases separately
            if (commandType == CommandType.PROP_SET_VISIBLE)
            {
                // We perform a subformRefresh on a visibility property change only if we didn't 
                // set the force flag to true. Note that if we don't perform a regular (subformRefresh) 
                // refresh, control may become enabled (e.g. RB with new control's value), but the new 
                // control may not be attached to dn_key so no data or not latest data will come.

                if ((val || Manager.Environment.GetSpecialMainDisplayReevaluateOnVisibilityChange())
                    && _isSubformVisible != val &&
                    !GetComputedBooleanProperty(472, false))
                {
                    // The refresh runs when the visibility really changes and property 472 is
                    // false. A change to visible always qualifies; a change to hidden qualifies
                    // only when the environment asks for reevaluation on visibility change. The
                    // last argument is true when hiding.
                    RTEmanager.CoreExecutor.SubformRefresh(getForm().getTask().ContextID, getForm().getTask().getTaskTag(), getDitIdx(), !val);
                }

                // Recorded for every visibility command, including those that caused no refresh,
                // so the next change is compared against the latest state.
                _isSubformVisible = val;
            }

            if (SubformForm != null)
            {

                //distribute propagation of value to all children
                for (Int32 i = 0; i < SubformForm.getCtrlCount(); i++)
                {
                    MgControlBase guiMgControl = SubformForm.getCtrl(i);

                    // column controls of the subform are skipped
                    if (((GuiMgControl)guiMgControl).isColumnControl())
                    {
                        // Column controls are skipped, so neither they nor their children receive
                        // the propagated value.
                        continue;
                    }

                    bool computedVal = guiMgControl.GetComputedBooleanProperty(propId, true);

                    // A child can be shown or enabled only if both its own property and the
                    // parent's value allow it.
                    computedVal = computedVal & val;

                    if (computedVal)
                    {
                        // Even when both are true, the child's own parent chain can still veto the
                        // value.
                        computedVal = guiMgControl.isParentPropValue(propId);
                    }

                    Commands.addAsync(commandType, guiMgControl, guiMgControl.getDisplayLine(false), computedVal);
                    guiMgControl.updateChildrenPropValue(propId, commandType, computedVal);

                }
            }
            
        }

        protected override Boolean ShouldDifferentiateControlHitOnTree()
        {
            return isTreeControl();
        }

        protected override Boolean RaiseControlHitOnTree(bool leftClickWasPressed)
        {
            bool raiseControlHit = false;

            // A left click on the tree control that is already parked raises no control hit; any
            // other click, or a missing focused task, raises one.
            if (!leftClickWasPressed ||
                RTEmanager.TasksManager.LastFocusedTask == null ||
                RTEmanager.TasksManager.LastFocusedTask.getLastParkedCtrl() != this)
            {
                raiseControlHit = true;
            }
            return raiseControlHit;
        }

        protected override Boolean RaiseControlHitOnLeftClickOfMouseDown()
        {
            bool raiseControlHit = false;

            // Hypertext buttons, radio buttons, tab controls and combo boxes raise no control hit
            // on a left mouse-down.
            if (!IsHyperTextButton() && !isRadio() && !isTabControl() && !isComboBox())
            {
                raiseControlHit = true;
            }
            return raiseControlHit;
        }

        /// <summary>
        /// On subform click
        /// </summary>
		public override void OnSubformClick()
		{
			// Without a loaded subform form, the click raises no event.
			if (SubformForm != null)
				Manager.EventsManager.addGuiTriggeredEvent(SubformForm.getTask(), 245);
		}

		/// <summary> returns the MgForm of the subform (internal or external).
		/// </summary>
		public override MgFormBase GetSubformMgForm()
		{
			return SubformForm;
		}
		
        /// <summary> Checks whether the control and all the subform controls containing it are parkable
        /// </summary>
		internal bool IsSubformParkable()
		{
			bool isParkable = GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true);
			MgControlBase subformControl = getForm().getSubFormCtrl();
			// Stops at the first enclosing subform control whose property 315 is false; the
			// control counts as parkable only if it and every enclosing subform control allow it.
			while (isParkable && subformControl != null)
			{
				isParkable = subformControl.GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true);
				subformControl = subformControl.getForm().getSubFormCtrl();
			}
			return isParkable;
		}
		

		/// <summary> A true in order to perform compute and refreshDisplayValue when the form is not yet opened. </summary>
		public override bool ShouldComputeAndRefreshOnClosedForm()
		{
			// Returns false while the form is not open, despite the summary.
			return getForm().Opened;
		}
		
        /// <summary> This function is should refresh only control's properties which are effected 
        ///           on expression updates of variables
        /// </summary>
		internal void  refreshControlPropsOnExpression()
		{
            // The command that is in execution now wants to know the real
            // property without taking into account the possible compute flag.
            
            bool flagMarked = false;
            Property prop_comput = getProp(315);
            // The compute flag is set only when it was not already set, and cleared below only in
            // that case, so an outer caller's flag survives.
            if (prop_comput != null && !prop_comput.AlreadyInCompute)
            {
                flagMarked = true;
                prop_comput.AlreadyInCompute = true;
            }

            refreshProperties(false); // no sense to run updateProperties since we do not update table attributes
            Property queryExpressionProp = GetComputedProperty(82);
            // The value is recomputed only when the data is an expression or property 82 is an
            // expression; otherwise only the properties are refreshed.
            if (expressionSetAsData() ||
                (queryExpressionProp != null && queryExpressionProp.isExpression()))
            { // assuming this is a data control and attached to expression - refresh value too
                ComputeAndRefreshDisplayValue(true);
            }

            if (flagMarked)
            {
                prop_comput.AlreadyInCompute = false;
            }

        }

        /// <summary> Attaches the key of the control to the control and sets the dn_field_null variable to false.
        /// </summary>
        internal void ReattachDNKeyToControl()
        {
            long contextId = getForm().getTask().ContextID;

            int dnControlKey = RTEmanager.CoreExecutor.GetDNControlKey(contextId, _ditIdx);
            // Zero or negative keys mean no key is available, and then the field's null value is
            // left unchanged.
            if (dnControlKey > 0)
            {
                Commands.AttachDnKeyToObject(this, dnControlKey);
                
                // attach dn_field and its treat flag back to the control.
                RTEmanager.CoreExecutor.ResetDNFieldNullVal(contextId, _ditIdx);
            }
        }
    }
}
