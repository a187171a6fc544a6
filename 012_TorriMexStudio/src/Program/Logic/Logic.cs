/*
 * Loads, edits and saves a task's logic lines (break headers and the operations under them)
 * through a native data element collection. The constructor hands CreateTaskLine to the collection
 * as its line factory and then opens it, so each marshalled line becomes a header or an operation
 * attached to the last header built. Edits come in through each line's PropertyChanged event and
 * PropertyChangeDelegate; ChangeItemProperty may ask the user and run a header action in the DLL,
 * then RefreshData reloads the dependent task collections. Commits write the line back and, for
 * select-field operations, also the variable and virtual table records. It also checks block
 * structure for line moves and builds new break lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;

using log4net;

using TorriMex.Studio.Bridge;
using TorriMex.Studio.Properties;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;

using com.torrimex.util;

namespace TorriMex.Studio.Program.Logic
{
	public class Logic : TaskLineMultipleElementManager
	{
        /// <summary>
        /// Only Control, Error, Event and Var appear here, so CreateBreak with any other level
        /// throws KeyNotFoundException at the dictionary lookup.
        /// </summary>
        private readonly Dictionary<BrkLevel, LogicHeaderType> levelToHeaderType = new Dictionary<BrkLevel, LogicHeaderType>{ {BrkLevel.Control, LogicHeaderType.Control}, {BrkLevel.Error, LogicHeaderType.Error}, {BrkLevel.Event, LogicHeaderType.Event}, {BrkLevel.Var, LogicHeaderType.Variable} };
		/// <summary>
		/// Becomes true only after the base InitData has finished.
		/// </summary>
		public bool CollectionInitialized { get; private set; }
		public bool MainSrcIsDSQL { get; set; }
		public int MainSrcRowIdx { get; set; }
		public int CurrParkedRow { get; set; }

	    protected override NavigationHintBase NavigationHint { get { return new NavigateInTabbedPresenterHint(Resources.LogicView_s); } }

		public Logic(Task task)
			: base(task, DataElement.DllObjectType.Logic)
		{
			// The collection must exist before Open, because Open builds each line by calling back
			// into CreateTaskLine.
			dataElementCollection = new DataElement.DataElementCollection(CreateTaskLine, Log, SetDirty);
			Open();
		}

		public override void InitData()
		{
			base.InitData();
			CollectionInitialized = true;
		}

		public override void Open()
		{
			dataElementCollection.Open(Task.Handle, Task.TaskHeader.Isn, DataElement.DllObjectType.Logic);
		}

		/// <summary>
		/// Operations are attached to LastHeaderTaskLine, the header most recently built by this
		/// method, so a header has to be loaded before the operations that belong to it.
		/// </summary>
		private TaskItem.TaskLine CreateTaskLine(IntPtr marshalledData, object DataManager)
		{
			var info = (StudioDllWrapper.TASK_LINE_INFO)Marshal.PtrToStructure(marshalledData, typeof(StudioDllWrapper.TASK_LINE_INFO));
			// A Type of 2 marks an operation line; every other value is handled as a header whose
			// kind comes from BreakLevel.
			var isOperation = info.Type == 2;
			Flw flw = null;

			if (isOperation){
				flw = new Flw(Task);
				// The Flw is converted only for operations, so headers built here get no Flw from
				// the marshalled data.
				flw.ConvertFromDllElement(info.flw, null);
			}

			TaskItem.TaskLine taskLine = null;

			if (isOperation)
			{
				taskLine = AddOperation(info.BreakIsn, flw, LastHeaderTaskLine, info.data);
			}
			else{
				taskLine = AddHeader((BrkLevel)info.BreakLevel);
				LastHeaderTaskLine = taskLine;
			}

			taskLine.PropertyChanged += LogicTaskLine_PropertyChanged;

			if (taskLine != null)
			{
				// Routes the line's property edits to ChangeTaskLineProperty;
				// UnregisterLineEventHandlers removes this delegate and the PropertyChanged
				// handler again.
				taskLine.PropertyChangeDelegate = ChangeTaskLineProperty;
			}

			return taskLine;
		}

        private TaskItem.TaskLine AddHeader(BrkLevel brkLevel)
		{
			TaskItem.TaskLine taskLine = null;
			// TaskRecord and TaskRecordExt share one header class, and any level not listed, Event
			// and Error included, produces a LogicEventHeader.
			switch (brkLevel)
			{
				case BrkLevel.Remark:
					taskLine = new LogicRemarkHeader(Task);
					break;
				case BrkLevel.TaskRecord:
				case BrkLevel.TaskRecordExt:
					taskLine = new LogicTaskRecordHeader(Task);
					break;
				case BrkLevel.Group:
					taskLine = new LogicGroupHeader(Task);
					break;
				case BrkLevel.Control:
					taskLine = new LogicControlHeader(Task);
					break;
				case BrkLevel.Function:
					taskLine = new LogicFunctionHeader(Task);
					break;	
				case BrkLevel.Var:
					taskLine = new LogicVariableHeader(Task);
					break;
				default:
					taskLine = new LogicEventHeader(Task);
					break;
			}
			return taskLine;
		}

		public override bool IsDirty
		{
			get { return base.IsDirty; }
			set
			{
				base.IsDirty = value;
				// Runs on every set, false included, so the task's variables manager is
				// invalidated whenever the dirty state is written.
				Task.InvalidateVariablesManager();
			}
		}
		private TaskItem.TaskLine AddOperation(int breakIsn, Flw Flw, TaskItem.TaskLine headerTaskLine, IntPtr data)
		{
			// The factory picks the operation class from the Flw and the owning header; a null
			// result is turned into an ArgumentException that names the task.
			var operation = Operation.LogicTaskOperation.CreateOperation(Task, headerTaskLine, Flw, breakIsn, data);
			if (operation == null)
			{
				throw new ArgumentException(String.Format("OperationTaskLine not supported. RelatedTaskName={0}", headerTaskLine.Task.FullName));
			}
			return operation;
		}

		public override void CommitChanges(object currentEdit)
		{
			var logicItem = (TaskItem.TaskLine)currentEdit;
			// The line is written to the logic collection first, and related task collections are
			// invalidated before any dependent records are written.
			UpdateElement(Handle, (DataElement.IDataElement)currentEdit);
			InvalidateRelatedTaskCollections(logicItem);
			if (logicItem.Flw.IsOprSelectFld)
			{
				// A select-field operation's data object is its variable, so that variable is also
				// written to the task's variable collection.
				UpdateElement(Task.veeCollection.Handle, (Vee)logicItem.DataObject);
				if (logicItem.Flw.IsOprSelectFld &&
					((Vee)logicItem.DataObject).IsVirtual)
				{
					// For a virtual variable the virtual table element is written, and then its
					// field if the variable operation has one.
					var virtualDBH = Task.VirtualDBH;
					UpdateElement(Task.VirtualDBH.Handle, (DataElement.IDataElement)Task.VirtualDBH.Element);
					var fld = ((LogicVariableOperation)logicItem).Variable.Fld;
					if (fld != null)
						UpdateElement(virtualDBH.FldCollection.Handle, fld);
				}
			}
		}

		internal override object GetRefreshExtraData(object element, string propertyName, object newValue)
		{
            // Short-circuit evaluation means newValue is cast to LogicOperationType only when the
            // property is OperationLineSelectedValue. A true result tells RefreshData to reload
            // the variable collection as well.
            if ((propertyName == "OperationLineSelectedValue" && (LogicOperationType)newValue == LogicOperationType.ActionByVariable) ||
							(propertyName == "MgVarVeeName"))
                return true;

            // Any change on a variable operation or a task header also forces the variable reload.
            if (element is LogicVariableOperation || element is LogicTaskHeader)
                return true;

			return base.GetRefreshExtraData(element, propertyName, newValue);
		}
		internal override void RefreshData(object oldITableElement, object extraData, bool raiseRefresh, bool clearProperties = false)
		{
			// extraData is cast to bool directly, so callers must pass the bool produced by
			// GetRefreshExtraData.
			if ((bool)extraData)
				Task.veeCollection.InitData();

			Task.VirtualDBH.InitData();
			Task.brkCollection.InitData();
			Task.dbtabCollection.InitData();
			// Task record data is reloaded only when the changed element was a group header. The
			// logic collection itself is refreshed last, after everything it depends on.
			if (oldITableElement is Header.LogicGroupHeader)
				Task.TskrDataManager.InitData();
			RefreshDataCollection();
		}

		internal override bool CanCreateLine(ITableElement CurrentItem)
		{
			// No new line may be created on a remark header.
			return !(CurrentItem is LogicRemarkHeader);//no remark
		}

		internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
		{
			var taskLine = (TaskItem.TaskLine)element;
			// Handlers are removed before the delete so the line being removed no longer reports
			// property changes to this manager.
			taskLine.UnregisterEventHandlers();
			DataElementCollection.DisplayIdxByItem(taskLine);
			InvalidateRelatedTaskCollections(element);
			var code = base.DeleteLine(element, null);
			// A code of 0 means the delete succeeded. The refresh flag comes from the deleted
			// element, so removing a variable operation or a header also reloads the variable
			// collection.
			if (code == 0){
				RefreshData(null, GetRefreshExtraData(element, null, null), true, false);
			}
			return code;
		}

		public override void UnregisterLineEventHandlers(ITableElement taskLine)
		{
			base.UnregisterLineEventHandlers(taskLine);
			taskLine.PropertyChanged -= LogicTaskLine_PropertyChanged;
			taskLine.PropertyChangeDelegate -= ChangeTaskLineProperty;
		}

		/// <summary>
		/// Updates the dll version of the element that contains the property changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LogicTaskLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Screen handling runs first, and then selected changes are forwarded to the native
			// collection.
			ScreenPropertyChanged(sender, e);
			Log.DebugFormat("Processing change of property {1} on Logic item {0}", sender, e.PropertyName);
			var args = e as PropertyValueEventArgs;

			if (args != null)
			{
				// Only these selection and mode properties are forwarded; other
				// PropertyValueEventArgs changes just mark the manager dirty.
				switch (args.PropertyName)
				{
					case "OperationLineSelectedValue":
					case "BlockMode":
					case "HeaderLineSelectedValue":
					case "HeaderLineSelectedType":
					case "FormOperationType":
					case "CallOperationMode":
					case "VariableType":
						dataElementCollection.OnElementPropertyChanged(args.PropertyName, args.NewValue, args.OldValue);
                        break;
				}
			}

            var args2 = e as PropertyValueChangedEventArgs;
            if (args2 != null)
            {
                // Model, Attribute and Picture property values are forwarded only when the changed
                // property is PropertyValue; all other property types are not forwarded.
                switch (args2.NewValue.propType)
                {
                    case PropType.Model:
                    case PropType.Attribute:
                        if (args2.PropertyName.Equals("PropertyValue"))
                            dataElementCollection.OnElementPropertyChanged(args2.PropertyName, args2.NewValue, args2.OldValue);
                        break;

                    default:
                        if (args2.NewValue.propType == PropType.Picture)
                            if (args2.PropertyName.Equals("PropertyValue"))
                                dataElementCollection.OnElementPropertyChanged(args2.PropertyName, args2.NewValue, args2.OldValue);
                        break;
                }
            }
            // Every change, forwarded or not, sets IsDirty, which also invalidates the variables
            // manager.
            IsDirty = true;
        }

		private void ChangeTaskLineProperty(object taskLine, string propertyName, object newValue)
		{
            // For a variable header, its current referenced key goes along with the change; every
            // other line passes null.
            var resetMgVarKey = (taskLine is LogicVariableHeader) ? ((LogicVariableHeader)taskLine).Break.Reference.ReferencedElementKey : null;
            ChangeItemProperty((DataElement.ITableElement)taskLine, propertyName, newValue, resetMgVarKey);
		}

		internal override Type GetMarshalPropertyType(string property)
		{
			Type type = null;
			// Selection and mode values are marshalled as char, and references and triggers as
			// their own types. An unlisted property yields null.
			switch (property)
			{
                case "BlockMode": type = typeof(char); break;
				case "OperationLineSelectedValue": type = typeof(char); break;
				case "HeaderLineSelectedValue": type = typeof(char); break;
				case "HeaderLineSelectedType": type = typeof(char); break;

				case "FormOperationType": type = typeof(char); break;
				case "CallOperationMode": type = typeof(char); break;

				case "VariableType": type = typeof(char); break;
				case "MgVarVeeName": type = typeof(MgVar); break;
				case "EventReference": type = typeof(TaskElementReference); break;
				case "EventName": type = typeof(TriggerClass); break;
				case "PropertyValue": type = typeof(Property.Property); break;
			}
			return type;
		}

        internal override ITableElement ChangeItemProperty(ITableElement currentItemTableElement, string property, object newValue, object oldValue, bool refreshData)
		{
		    // Only reference changes on variable headers and event references or names on event
		    // headers take this path; everything else goes to the base implementation.
		    if ((property == "MgVarVeeName" && currentItemTableElement is LogicVariableHeader) ||
		        (property == "EventReference" && currentItemTableElement is LogicEventHeader) ||
		        (property == "EventName" && currentItemTableElement is LogicEventHeader))
		    {
		        // The display index is read before the DLL action because that action can add or
		        // remove lines. The line at that position is returned afterwards, and it may be a
		        // new object.
		        var atIdx = dataElementCollection.DisplayIdxByItem(currentItemTableElement);

		        var action = GetLogicHeaderAction((LogicTaskHeader)currentItemTableElement, newValue, oldValue);

		        // If no action applies or the user answers No, nothing is sent to the DLL here and
		        // the property is left unchanged.
		        if (action != LogicHeaderAction.NONE)
		        {
		            var marshalledProperty = IntPtr.Zero;
		            var marshalledKey = IntPtr.Zero;
		            var dataPropertyType = GetMarshalPropertyType(property);
		            // Both MgVar and TaskElementReference values arrive as a ReferencedKey and are
		            // marshalled as TASK_ELEMENT_ID, while a trigger is marshalled as
		            // TRIGGER_CLASS.
		            if (dataPropertyType == typeof(MgVar))
		                marshalledProperty = MarshalObject.MarshalConvertible<StudioDllWrapper.TASK_ELEMENT_ID>((ReferencedKey)newValue);
		            else if (dataPropertyType == typeof(TaskElementReference))
		                marshalledProperty = MarshalObject.MarshalConvertible<StudioDllWrapper.TASK_ELEMENT_ID>((ReferencedKey)newValue);
		            else if (dataPropertyType == typeof(TriggerClass))
		                marshalledProperty = MarshalObject.MarshalConvertible<StudioDllWrapper.TRIGGER_CLASS>((TriggerClass)newValue);

		            var marshalledElement = currentItemTableElement.MarshalData(this);
		            // The property change is applied before the header action runs on the
		            // marshalled element. The marshalled property is freed only after both calls.
		            HandlePropertyChanged(Handle, currentItemTableElement, marshalledProperty, marshalledKey, property);
		            StudioDllWrapper.Instance.PerformLogicHeaderAction(dataElementCollection.Handle, ref marshalledElement, action);
		            MarshalObject.FreeMarshaledStructure(marshalledProperty);
		            if (refreshData)
		            {
		                AfterChangeItemProperty(currentItemTableElement, property, newValue);
		                RefreshData(currentItemTableElement, GetRefreshExtraData(currentItemTableElement, property, newValue), true, false);
		            }
		            Log.DebugFormat("End - item {0} change item property {1} old value {2} with new value {3}", currentItemTableElement.Isn, property, oldValue == null ? null : oldValue.ToString(), newValue == null ? null : newValue.ToString());
		        }
		        // Display indexes are 1-based, so a header at display index 5 is returned as item
		        // 4.
		        return dataElementCollection[atIdx - 1];
		    }

			return base.ChangeItemProperty(currentItemTableElement, property, newValue, oldValue, refreshData);
		}
        internal override void AfterChangeItemProperty(object currentItem, string property, object newValue)
		{
			RefreshProperties();
		}

		private LogicHeaderAction GetLogicHeaderAction(LogicTaskHeader item, object newValue, object oldValue)
		{
			// res starts as No, so any path without a prompt ends in NONE.
			MessageBoxResult res = MessageBoxResult.No;
			LogicHeaderAction logicHeaderAction = LogicHeaderAction.NONE;
            if (item is LogicVariableHeader)
            {
                int oldRefIsn = ((ReferencedKey)oldValue).Isn;
                int newRefIsn = ((ReferencedKey)newValue).Isn;
                // Example where the break already holds parameter operations: an Isn change from 0
                // to 7 asks to Create, 3 to 7 asks to Revert, and 3 to 0 asks to Delete. Without
                // parameter operations, only a non-zero new Isn prompts, for Create. A change from
                // 3 to 0 then returns NONE silently.
                if (oldRefIsn != newRefIsn)
                {
                    if (CheckIfParameterExistInCurrentBrk(item.Break.Isn))
                    {
                        if (oldRefIsn == 0 && ((ReferencedKey)newValue).Isn != 0)
                        {
                            res = MgMessageBox.Show(Resources.ConfirmCreateParameters_s, Resources.Confirmation_s, MessageBoxButton.YesNo, MessageBoxImage.Question);
                            logicHeaderAction = LogicHeaderAction.Create;
                        }
                        else if (oldRefIsn != 0 && newRefIsn != 0)
                        {
                            res = MgMessageBox.Show(Resources.ConfirmReplaceParameters_s, Resources.Confirmation_s, MessageBoxButton.YesNo, MessageBoxImage.Question);
                            logicHeaderAction = LogicHeaderAction.Revert;
                        }
                        else
                        {
                            res = MgMessageBox.Show(Resources.ConfirmRemoveParameters_s, Resources.Confirmation_s, MessageBoxButton.YesNo, MessageBoxImage.Question);
                            logicHeaderAction = LogicHeaderAction.Delete;
                        }
                    }
                    else if (newRefIsn != 0)
                    {
                        res = MgMessageBox.Show(Resources.ConfirmCreateParameters_s, Resources.Confirmation_s, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        logicHeaderAction = LogicHeaderAction.Create;
                    }
                }
            }
			else if (item is LogicEventHeader){

				var event_item = (LogicEventHeader)item;
				var hasEventParams = false;
				// A ByEvent trigger always counts as having parameters. Otherwise the new key must
				// resolve to a user event that has at least one parameter.
				if (event_item.Break.Trigger.TriggerType == TriggerType.ByEvent)
				{
					hasEventParams = true;
				}
				else if (newValue is ReferencedKey)
				{
					var refEvent = Task.CreateEventReference();
					refEvent.ReferencedElementKey = (ReferencedKey)newValue;
					if (refEvent.HasReferencedElement)
						hasEventParams = ((UserEvent)refEvent.ReferencedElement).EventsParametersManager.Items.Count > 0;
				}
				if (hasEventParams)
				{
					res = MgMessageBox.Show(Resources.ConfirmCreateEventParameter_s, Resources.Confirmation_s, MessageBoxButton.YesNo, MessageBoxImage.Question);
					if (res == MessageBoxResult.Yes)
						logicHeaderAction = LogicHeaderAction.CreateEventParameters;
				}
			}
			return res == MessageBoxResult.Yes ? logicHeaderAction : LogicHeaderAction.NONE;
		}

        private bool CheckIfParameterExistInCurrentBrk(int brkIsn)
        {
            // Looks only at lines whose HeaderIsn matches the break, and returns true at the first
            // select-field operation whose variable is a parameter. The && means the variable's
            // flag is read only for select-field lines.
            var items = DataElementCollection.Items.Where(x => x.HeaderIsn == brkIsn);
            foreach (TaskLine item in items)
            {
                var flw = item.Flw;
                var vee = (Vee)Task.veeCollection.ByIsn(flw.ObjectIsn);
                if (flw.IsOprSelectFld && vee.isparameter)
                {
                    return true;
                }
            }
            return false;
        }

		public bool IsVariableOnGroupHeader(MgVar checkVar)
		{
			// Compares the variable with each group header's break reference, using that
			// reference's Equals.
			var groupHeader = DataElementCollection.Items.Where(x => x is LogicGroupHeader).ToArray();
			foreach (LogicGroupHeader logicHeaderTaskLine in groupHeader)
			{
			    if (logicHeaderTaskLine.Break.Reference.Equals(checkVar))
			        return true;
			}

			return false; 
		}

		public void RefreshCallOperations()
		{
			// The Isns are gathered first, so the query is fully enumerated before any line is
			// refreshed.
			var operations = DataElementCollection.Items.Where(x => x is LogicCallOperation);
			ArrayList arraylist = new ArrayList();

            foreach (LogicCallOperation op in operations)
			{
				{
					arraylist.Add(op.Isn);
				}
			}

			foreach (int isn in arraylist)
			{
				dataElementCollection.RefreshDataLineByIsn(isn);
			}

		}

		public override bool IsSelectableItem(object item, string zoomPropertyName, IValidatable container)
		{
			var validationResult = true;
			// For these three zoom properties, the container line's own Filter decides. This
			// requires the container to be a TaskLine.
			if (IsInFilteredPropertiesList(zoomPropertyName))
			{
				validationResult = ((TaskLine)(container as ITableElement)).Filter(item, zoomPropertyName);
			}
			else
			{
				validationResult = base.IsSelectableItem(item, zoomPropertyName, container);
			}
			return validationResult;
		}

        private bool IsInFilteredPropertiesList(string zoomPropertyName)
        {
           return zoomPropertyName == "Trigger.EventReference" ||
                    zoomPropertyName == "ControlName" ||
                    zoomPropertyName == "RaiseEvent.Trigger.EventReference";
 
        }

		internal override bool LineManipulationForHeader(LineManipulationType lineManipulationType, ITableElement CurrentItem, int fromIndex, int toIndex)
		{
			var isForHeader = false;
			// Collection indexes are display indexes minus one. The move counts as a header move
			// only when both the source and the target line are headers.
			var fromITableElement = (TaskLine)DataElementCollection.Items[fromIndex - 1];
			var toITableElement = (TaskLine)DataElementCollection.Items[toIndex - 1];

			if ((fromITableElement is TaskLineHeader) && (toITableElement is TaskLineHeader))
			{
				isForHeader = true;
			}
            return isForHeader;
		}

		protected override ValidationResult ValidateRange(LineManipulationType lineManipulationType, ITableElement CurrentItem, int fromIndex, int toIndex, bool forHeader)
		{
			// Returns a result with no errors, so range validation adds nothing for logic lines.
			ValidationResult result = new ValidationResult();

			return result;
		}

		protected override void CheckAroundBlock(LineManipulationType lineManipulationType, ITableElement CurrentItem, int fromIndex, int toIndex, ref int targetBlock)
		{
			// Walks from the current line up to, but not including, toIndex. Inner and filter
			// BEGIN_BLOCK lines add one, any END_BLOCK subtracts one, and the walk stops as soon
			// as the count is positive.
			var currIndex = dataElementCollection.Isn2DisplayIdx(CurrentItem.Isn);
			TaskLine taskLine = null;
			long blockCounter = 0;
			for (int i = currIndex; i < toIndex; i++)
			{
				taskLine = (TaskLine) dataElementCollection.Items[i - 1];

				var opr = taskLine.Flw.Opr;
				switch (opr)
				{
					case Opr.BEGIN_BLOCK:
						var beginBlock = (LogicBeginBlockOperation) taskLine;
						if (beginBlock.Block.Mode == BlockTypes.INNER_BLOCK || beginBlock.Block.Mode == BlockTypes.FILTER_BLOCK)
						{
							blockCounter++;
						}
						break;
					case Opr.END_BLOCK:
						blockCounter--;
						break;

				}
				if(blockCounter > 0)
				{
					break;
				}				
			}
			// Example: an END_BLOCK makes the count -1, the next inner begin brings it to 0, and
			// the following one makes it 1 and stops the walk, so targetBlock becomes 1. Any other
			// final count leaves targetBlock unchanged.
			if (blockCounter == 1)
			{
				targetBlock = 1;
			}
		}

		internal override ValidationResult CheckBlocksOkForOvewrite(ITableElement CurrentItem, int fromIndex, int toIndex)
		{
			ValidationResult result = new ValidationResult();
			// Overwriting is rejected when the line at fromIndex opens or closes a block.
			var taskLine = (TaskLine) DataElementCollection.Items[fromIndex - 1];
			if ((taskLine.IsBeginBlock || taskLine.IsEndBlock))
			{
				var error = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationBlockOverwrite);
				result.AddError(error);
			}
			return result;
		}

		internal override ValidationResult CheckBlocksOkForRepeatAndMove(ITableElement CurrentItem, int fromIndex, int toIndex, ref int sourceBlock)
		{
			var result = new ValidationResult();
			// sourceBlock is reset to 0 on every call.
			sourceBlock = 0;
			bool found = false;
			long openBlockCounter = 0;
			long closeBlockCounter = 0;
			bool errorOnIndex = false;
			for (int i = fromIndex; i < toIndex; i++)
			{
				var opr = ((TaskLine) DataElementCollection.Items[i - 1]).Flw.Opr;
				switch (opr)
				{
					case Opr.BEGIN_BLOCK:
						break;
					case Opr.END_BLOCK:
						break;
				}
				if (found)
				{
					break;
				}
			}
		    if ((openBlockCounter > 0 || closeBlockCounter > 0) | errorOnIndex)
			{
				var error = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationBlockError);
				result.AddError(error);
			}
			return result;
		}

		/// <summary>
		/// Create a new Break line and inserts it at the end.
		/// </summary>
		/// <param name="brkLevel">type of Break</param>
		/// <param name="brkType">type of source for the Break</param>
		/// <param name="text">description of the Break</param>
		public TaskItem.TaskLine CreateBreak(BrkLevel brkLevel, BrkType brkType, string text, bool isZoom, int formIsn, int controlIsn)
		{
			// ChangeItemProperty can return a different element after its refresh, so the header
			// is reassigned after each change. The header type is set before the source type.
			var taskLineHeader = CreateGroupHeaderLine() as LogicTaskHeader;
            taskLineHeader = ChangeItemProperty(taskLineHeader, "HeaderLineSelectedValue", levelToHeaderType[brkLevel], null, true) as LogicTaskHeader;
            taskLineHeader = ChangeItemProperty(taskLineHeader, "HeaderLineSelectedType", brkType, null, true) as LogicTaskHeader;
			taskLineHeader.Break.Text = text;
			taskLineHeader.Break.Scope = BrkScope.MainTask;

			// The dictionary lookup throws for break levels that are not in levelToHeaderType.
			if (levelToHeaderType[brkLevel] == LogicHeaderType.Event)
			{
				if (brkType == BrkType.User)
				{
                    TriggerClass trigger;
                    // With no form, a new form-level trigger is built, and it carries the zoom
                    // event code when isZoom is set. Otherwise the chosen control's trigger is
                    // cloned, so the header does not share that control's trigger object.
                    if (formIsn == 0)
                    {
                        trigger = new TriggerClass(Task);
                        trigger.TriggerType = TriggerType.ByForm;
                        if (isZoom)
                            trigger.InternalEventCode = Events.Zoom;
                    }
                    else
                    {
                        var form = (FormData)Task.DisplayForms.DataElementCollection.GetObjectByIsn(formIsn);
                        var childControl = (ControlData)form.ControlsDataMEM.GetByIsn(controlIsn);
                        trigger = ((TriggerClass)childControl.PropList.Trigger).Clone();
                    }
                    taskLineHeader.Break.Trigger = trigger;
				}
			}

			// The text, scope and trigger are set in memory only, and reach the DLL through this
			// commit.
			CommitChanges(taskLineHeader);

			return taskLineHeader;
		}

        public TaskItem.TaskLine CreateVariableChangeBreak(ReferencedKey data)
        {
            // Follows the same steps as CreateBreak, using a Variable header whose reference is
            // built from the given key before the commit.
            var taskLineHeader = CreateGroupHeaderLine() as LogicTaskHeader;
            taskLineHeader = ChangeItemProperty(taskLineHeader, "HeaderLineSelectedValue", LogicHeaderType.Variable, null, true) as LogicTaskHeader;
            taskLineHeader.Break.Reference.ReferencedElementKey = Task.CreateVariableReference(data).ReferencedElementKey;
            CommitChanges(taskLineHeader);
            return taskLineHeader;
        }
	}
}
