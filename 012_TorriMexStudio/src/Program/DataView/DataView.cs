/*
 * Builds and maintains the data-view lines of a task, turning native DLL records into TaskLine
 * objects and pushing user edits back to the DLL. The DataElementCollection created in the
 * constructor calls createTaskLine for each record. AddDataViewItemToCollection picks the concrete
 * line class from the header flag and operation, and uses LastHeaderTaskLine as shared state so
 * that lines following a begin-link are parented to it. Edits reach DataView_PropertyChanged
 * through each line's PropertyChanged event, then CommitChanges and ChangeItemProperty, which
 * marshal values to the DLL and reload dependent task collections through RefreshData. The
 * line-manipulation checks protect the main-source or DSQL row, link folders and COND/ELSE blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using Properties = TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.DataView
{
	public class DataView : TaskLineMultipleElementManager
	{
		/// <summary>
		/// Records which marker CheckAroundBlock met first while scanning upward: Yes for COND, No
		/// for ELSE. None is 0, so any found marker compares greater than zero.
		/// </summary>
		private enum WithingCondBlock
		{
			None = 0,
			Yes = 1,
			No = 2
		}

		public bool MainSrcIsDSQL { get; set; }
		public bool CollectionInitialized { get; private set; }

		/// <summary>
		/// Display index of the first main-source or DSQL line, or 0 when there is none;
		/// TaskContainerValidModfRange uses it as the parked-row boundary.
		/// </summary>
		public int MainSrcRowIdx 
		{
			get
			{ 
				var mainSrcElement = this.MainSrcTaskLine;
				return mainSrcElement == null ?
					0 :
					this.dataElementCollection.Isn2DisplayIdx(mainSrcElement.Isn);
			}
		}
		
		public override bool IsDirty
		{
			get
			{
				return base.IsDirty;
			}
			// Every dirty change also invalidates the task's variables manager and marks the
			// variables toolbox stale, so views built from this data view are rebuilt.
			set
			{
				base.IsDirty = value;
				this.Task.InvalidateVariablesManager();
				this.Task.VariablesToolboxIsValid = false;
			}
		}

		public TaskLine MainSrcTaskLine
		{
			// Scans in collection order and returns the first main-source or DSQL line; an empty
			// collection, or one without such a line, gives null.
			get
			{
				TaskLine line = null;
				for (int i = 0; i < dataElementCollection.Items.Count; i++)
				{
					line = (TaskLine)(object)dataElementCollection.Items[i];
					if (line.IsMainSource() || line.IsDsql())
					{
						return line;
					}
				}
				return null;
			}
		}

        public int CurrParkedRow { get; set; }
        protected override NavigationHintBase NavigationHint => new NavigateInTabbedPresenterHint(Properties.Resources.DataView_s);

        public DataView(Task task) : base(task, DllObjectType.DataView)
		{
			// The collection must exist before Open, because opening it calls createTaskLine for
			// every native record.
			dataElementCollection = new DataElementCollection(createTaskLine, Log, SetDirty);
			Open();
		}

		public override void InitData()
		{
		    // Cleared before reloading so that lines from a fresh load are not parented to a
		    // begin-link left over from an earlier load.
		    LastHeaderTaskLine = null;
			base.InitData();
			CollectionInitialized = true;
		}

		public override void Open()
		{
			dataElementCollection.Open(Task.Handle, Task.TaskHeader.Isn, DllObjectType.DataView);
		}

		/// <summary>
		/// Factory handed to the collection: it unmarshals one TASK_LINE_INFO, converts its flw,
		/// and passes the pending begin-link's Isn as folder Isn (0 when none); record Type 1 marks
		/// a header row.
		/// </summary>
		private TaskLine createTaskLine(IntPtr marshalledData, Object DataManager)
		{
			var marshaledLine = (TASK_LINE_INFO)Marshal.PtrToStructure(marshalledData, typeof(TASK_LINE_INFO));
			var flw = new Flw(Task);
			flw.ConvertFromDllElement(marshaledLine.flw, null);
			return AddDataViewItemToCollection(flw, LastHeaderTaskLine == null ? 0 : LastHeaderTaskLine.Flw.Isn, marshaledLine.Type == 1);
		}

		private int GetHeaderIsn(Stack<Flw> headerIsns)
		{
			int headerIsn = 0;
			if (headerIsns.Count > 0)
			{
				Flw flw = headerIsns.Peek();
				if (flw.IsOprBeginLink)
				{
					headerIsn = flw.Isn;
				}
			}
			return headerIsn;
		}

		/// <summary>
		/// Header rows become remark headers, begin-links, end-links or data-view sources;
		/// non-header remark and select-field rows become operations parented to the current
		/// begin-link. Any other operation yields null, and no handlers are registered for it.
		/// </summary>
		private TaskLine AddDataViewItemToCollection(Flw flw, int folderIsn, bool isHeader)
		{
			TaskLine taskLine = null;
			if (isHeader)
			{
				if (flw.IsOprRemark)
				{
				    taskLine = new DataViewRemarkHeader(Task, null, flw, folderIsn);
				}
				else if (flw.IsOprBeginLink)
				{
				    taskLine = new DataViewBeginLink(Task, null, flw, folderIsn);
				    // Remembered so that the operations and the end-link that follow are built as
				    // children of this link folder.
				    LastHeaderTaskLine = taskLine;
				}
				else if (flw.IsOprEndLink)
				{
					taskLine = new DataViewEndLink(Task, LastHeaderTaskLine, flw, folderIsn);
				}
				else if (flw.IsOprDataViewSrc)
				{
					// A source type outside DECLARE, MAIN_SOURCE and DSQL leaves taskLine null.
					DataviewSrc dataview = (DataviewSrc)(object)Task.DataviewSrcCollection.ByIsn(flw.ObjectIsn);

					switch (dataview.Type)
					{
						case DataviewType.DECLARE:
							taskLine = new DataViewDeclare(Task, null, flw, folderIsn);
							break;
						case DataviewType.MAIN_SOURCE:
							taskLine = new DataViewMainSource(Task, null, flw, folderIsn);
							break;
						case DataviewType.DSQL:
							taskLine = new DataViewDsql(Task, null, flw, folderIsn);
							break;
					}
				}
				
				// Any header other than a begin-link closes the current folder. The end-link has
				// already been built with its parent before this reset.
				if (!flw.IsOprBeginLink)
				{
				    LastHeaderTaskLine = null;
				}
			}
			else if (flw.IsOprRemark)
			{
				taskLine = new DataViewRemarkOperation(Task, LastHeaderTaskLine, flw, folderIsn);
			}
			else if (flw.IsOprSelectFld)
			{
				taskLine = new DataViewVariableOperation(Task, LastHeaderTaskLine, flw, folderIsn);
			}

			if (taskLine != null)
			{
				// Routes property edits made on the line into ChangeItemProperty.
				taskLine.PropertyChangeDelegate = ChangeTaskItemProperty;
				RegisterLineEventHandlers(taskLine);
			}
			return taskLine;
		}

		private void ChangeTaskItemProperty(object taskLine, string propertyName, object newValue)
		{
			// No old value is available on this path, so null is passed.
			ChangeItemProperty(taskLine as ITableElement, propertyName, newValue, null);
		}

		private void RegisterLineEventHandlers(TaskLine taskLine)
		{
			taskLine.PropertyChanged += DataView_PropertyChanged;
		}

		public override void UnregisterLineEventHandlers(ITableElement taskLine)
		{
			base.UnregisterLineEventHandlers(taskLine);
			taskLine.PropertyChanged -= DataView_PropertyChanged;
		}

		/// <summary>
		/// Marks the view dirty unless the event only reports a referenced property change.
		/// </summary>
		private void DataView_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.ScreenPropertyChanged(sender, e);

			// A renamed variable is written to the DLL at once.
			if (e.PropertyName.Equals("VariableName"))
			{
				CommitChanges(sender);
			}

			var args = e as PropertyValueEventArgs;
			if (args != null)
			{
				switch (args.PropertyName)
				{
					case "OperationLineSelectedValue":
					case "HeaderLineSelectedValue":
					case "DbhSource":
						// Selector and source changes are committed first, then the collection is
						// notified with the new and old values.
						CommitChanges(sender);
						dataElementCollection.OnElementPropertyChanged(args.PropertyName, args.NewValue, args.OldValue);
						break;
					case "RangeMin":
					case "RangeMax":
						// Range edits are committed, pushed through the five-argument overload
						// with false, and the task's range collection is reloaded so it reflects
						// the new bounds.
						CommitChanges(sender);
						ChangeItemProperty((ITableElement)sender, args.PropertyName, args.NewValue, args.OldValue, false);
						this.Task.RangeCollection.InitData();
						break;
				}
			}

			var args2 = e as PropertyValueChangedEventArgs;
			if (args2 != null)
			{
				// Only Model, Attribute and Picture property values are forwarded to the
				// collection.
				switch (args2.NewValue.propType)
				{
					case PropType.Model:
					case PropType.Attribute:
					case PropType.Picture:
						if (args2.PropertyName.Equals("PropertyValue"))
						{
							dataElementCollection.OnElementPropertyChanged(args2.PropertyName, args2.NewValue, args2.OldValue);
						}

						break;
				}
			}

			switch (e.PropertyName)
			{
				// Re-raised on the view so that listeners bound to the view see selector and
				// variable-name changes.
				case "OperationLineSelectedValue":
				case "VariableName":
					OnPropertyChanged(e.PropertyName);
					break;
			}

			if (!(e is ReferencedPropertyChangedEventArgs))
				IsDirty = true;
		}

		/// <summary>
		/// PropertyValue goes straight to the base with true. Every other property is marshalled
		/// here, sent to the DLL, and the item is then reloaded or the collection is invalidated.
		/// </summary>
		internal override ITableElement ChangeItemProperty(ITableElement currentItem, string property, object newValue, object oldValue)
		{
			bool doCommit = true;
			if (property == "PropertyValue")
			{
				return base.ChangeItemProperty(currentItem, property, newValue, oldValue, true);
			}
			Log.DebugFormat("Replace DataView item {0}", ((TaskLine)(object)currentItem).Isn);

			// Captured before the DLL call, because the item is replaced and the position is used
			// afterwards to find its successor.
			var displayIdx = dataElementCollection.DisplayIdxByItem(currentItem);

			IntPtr propertyIsnPtr = IntPtr.Zero;
			switch (property)
			{
				case "DbhKey":
					propertyIsnPtr = MarshalObject.MarshalInt(new ComponentElementReference((ComplexIsn)newValue).DisplayIndex);
					break;
            
				case "OperationLineSelectedValue":
					propertyIsnPtr = MarshalObject.MarshalChar((char)(DataViewOperationType)newValue);
					// Both selector changes are sent as TaskLineType and skip the commit, so only
					// this line is reloaded instead of the whole collection.
					property = "TaskLineType";
					doCommit = false;
					break;

				case "HeaderLineSelectedValue":
					propertyIsnPtr = MarshalObject.MarshalChar((char)(DataViewHeaderType)newValue);
					property = "TaskLineType";
					doCommit = false;
					break;

				case "DbhSource":
					propertyIsnPtr = MarshalObject.MarshalConvertible<COMPLEX_ISN>((ComplexIsn)newValue);
					break;
			}
			
			HandlePropertyChanged(Handle, currentItem, propertyIsnPtr, IntPtr.Zero, property);

            // Frees the marshalled buffer by the renamed property: TaskLineType covers both
            // selector cases.
            switch (property)
			{
				case "DbhKey":
				case "TaskLineType":
					MarshalObject.UnMarshalChar(propertyIsnPtr);
					break;
				case "DbhSource":
					MarshalObject.FreeMarshaledStructure(propertyIsnPtr);
					break;
			}
			// For a TaskLineType change on an operation row, GetRefreshExtraData returns true,
			// which makes RefreshData reload the logic collection as well.
			RefreshData(null, GetRefreshExtraData(currentItem, property, newValue), doCommit);

			if (doCommit)
			{
				dataElementCollection.Invalidate();
			}
			else
			{
				ReloadItem(currentItem);
			}

			// Display indexes are 1-based, so the replacement at display index 3 is read from
			// position 2.
			var thisItem = dataElementCollection[displayIdx - 1];
            if (property.Equals("TaskLineType"))
            {
                OnPropertyChanged("OperationLineSelectedValue");
            }

			Log.DebugFormat("Replaced DataView item with item {0}", ((TaskLine)(object)thisItem).Isn);

			return thisItem;
		}

		
		/// <summary>
		/// Fetches fresh data for the same Isn from the collection and swaps it in place of the
		/// stale item.
		/// </summary>
		private void ReloadItem(ITableElement currentItem)
		{
			ITableElement dataline = (ITableElement)this.dataElementCollection.GetDataLine(currentItem.Isn, null);
			this.dataElementCollection.ReplaceItem(dataline, currentItem, currentItem.Isn);
		}

		internal override Type GetMarshalPropertyType(string property)
		{
			Type marshalType = null;
			switch (property)
			{
				case "PropertyValue":
					marshalType = typeof (Property.Property);
					break;
				case "RangeMin":
				case "RangeMax":
					marshalType = typeof(DataElementReference);
					break;
				default:
					marshalType = base.GetMarshalPropertyType(property);
					break;
			}
			return marshalType;
		}

		/// <summary>
		/// extraData must be a boxed bool, or the cast throws. The task collections are reloaded
		/// first, and LastHeaderTaskLine is reset before lines can be rebuilt. When extraData is
		/// true, the logic collection is reloaded too. Display-form .NET controls are invalidated
		/// on every call.
		/// </summary>
		internal override void RefreshData(object oldITableElement, object extraData, bool raiseRefresh, bool clearProperties = false)
		{
			bool refreshLogicManager = (bool)extraData;

			Task.veeCollection.InitData();
			Task.VirtualDBH.InitData();
			Task.dbtabCollection.InitData();
			Task.DataviewSrcCollection.InitData();
			Task.linkCollection.InitData();
            LastHeaderTaskLine = null;
            Task.TskrDataManager.InitData();

			if (raiseRefresh)
			{
				RefreshDataCollection();
			}

			if (refreshLogicManager)
			{
				Task.Logic.DataElementCollection.InitData();
			}
			Task.DisplayForms.InvalidateDotNetControls();
		}

		/// <summary>
		/// Main-source, DSQL and end-link rows are protected even when the base allows the
		/// deletion.
		/// </summary>
		internal override bool CanDeleteLine(ITableElement currentItem)
		{
			var result = base.CanDeleteLine(currentItem);
			if (result)
			{
				var currentItemLine = currentItem as TaskLine;
				if (currentItemLine.IsMainSource() || currentItemLine.IsDsql() || currentItemLine.Flw.IsOprEndLink)
				{
					result = false;				
				}
			}
			return result;
		}

		/// <summary>
		/// operationArgs must be a boxed bool meaning cut. Deleting a begin-link row also handles
		/// the rows of its folder before the line itself is removed from the DLL.
		/// </summary>
		internal override MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
		{
			var currentLine = (TaskLine)element;
			currentLine.UnregisterEventHandlers();

			int displayIdx = DataElementCollection.DisplayIdxByItem(currentLine);
			bool cutOperation = (bool)operationArgs;
			object refreshExtraData = false;
			bool doDrillDown = false;
			#region Special handling for BeginLink as subform
			if (currentLine.IsRowHeader && currentLine.Flw.IsOprBeginLink)
			{
				doDrillDown = true;
				bool deleteItem = true;
				bool checkForEndLink = true;
				// displayIdx is 1-based, so i starts on the line after the begin-link. On a cut,
				// each following operation is deleted and i is left unchanged, so the next line is
				// expected at the same position. Without a cut, operations are skipped by
				// advancing i. The first header stops the scan and is deleted only if it is an
				// end-link.
				for (int i = displayIdx; i < dataElementCollection.Items.Count && checkForEndLink; )
				{
					deleteItem = true;
					TaskLine curr = (TaskLine)(object)dataElementCollection[i];
					if (curr.IsRowHeader)
					{
						if (!curr.Flw.IsOprEndLink)
						{
							deleteItem = false;
						}
						checkForEndLink = false;
					}
					else if (!cutOperation)
					{
						deleteItem = false;
						i++;
					}
					if (deleteItem)
					{
						base.DeleteLine(curr, cutOperation); // delete in .NET layer
						if (curr is DataViewVariableOperation)
							refreshExtraData = true;
					}
				}
			}
			#endregion
			InvalidateRelatedTaskCollections(element);

			var MESSAGE_CODE = base.DeleteLine(element, cutOperation); // Delete inside the Dll
			
			if (currentLine.Flw.IsOprSelectFld)
			{
				refreshExtraData = true;
			}

			// Collections are refreshed only when the DLL reports success.
			if (MESSAGE_CODE == MESSAGE_CODE.CodeOK) 
				RefreshData(null, refreshExtraData, false);

			if (doDrillDown)
				this.dataElementCollection.RaiseCollectionReset();

			return MESSAGE_CODE;
		}


		public override void CommitChanges(Object currentEdit)
		{
			TaskLine currentEditLine = (TaskLine)currentEdit;
			// The commit changes handling of this instance of TableElementManager
			if (currentEditLine is DataViewHeader && currentEditLine.Flw.IsOprBeginLink)
			{
				((Link)currentEditLine.DataObject).Isn = currentEditLine.Flw.Isn;
				base.UpdateElement(Task.linkCollection.Handle, (Link)currentEditLine.DataObject);
				if (((DataViewBeginLink)currentEditLine).DbTab != null)
				{
					base.UpdateElement(Task.dbtabCollection.Handle, ((DataViewBeginLink)currentEditLine).DbTab);
				}
			}
			// The generic update of the line itself runs for every kind of line.
			base.UpdateElement(Handle, (IDataElement)currentEdit);

			// It's done here because UpdateElement that is generell can't cover these 2 cases
			if (currentEditLine.Flw.IsOprSelectFld)
			{
				// Select-field lines also save their Vee; virtual variables also save the task's
				// virtual DBH element and, when present, their field.
				base.UpdateElement(Task.veeCollection.Handle, (Vee)currentEditLine.DataObject);

				if (currentEditLine.Flw.IsOprSelectFld && ((Vee)currentEditLine.DataObject).IsVirtual)
				{
					var virtualDbh = Task.VirtualDBH;
					base.UpdateElement(Task.VirtualDBH.Handle, Task.VirtualDBH.Element);
					var fld = ((DataViewVariableOperation)currentEditLine).Variable.Fld;
					if (fld != null)
					{
						base.UpdateElement(virtualDbh.FldCollection.Handle, fld);
					}
				}
			}

			if (currentEditLine.DataObject is DataviewSrc)
			{
				DataviewSrc currDataview = ((DataviewSrc)currentEditLine.DataObject);

				// A main source also saves the task's TskrData; declare and main-source headers
				// save their DbTab when one is attached.
				if (currDataview.IsMainSource)
				{
					base.UpdateElement(Task.TskrDataManager.Handle, Task.TskrData);
				}
				
				if (currDataview.IsDeclaration ||
					currDataview.IsMainSource)
				{
					if (((DataViewHeader)currentEditLine).DbTab != null)
					{
						base.UpdateElement(Task.dbtabCollection.Handle, ((DataViewHeader)currentEditLine).DbTab);
					}
				}
			}

			InvalidateRelatedTaskCollections(currentEditLine);

		}

		public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
		{
			return true;
		}

		public override bool SupportMultiSelection()
		{
			return false; // related to Cut & Paste operations 
		}

		internal override bool CanDoLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem)
		{
			if (base.CanDoLineManipulation(lineManipulationType, destinationItem))
			{
				var taskLine = (TaskLine)destinationItem;
				if (taskLine == null) { return false; }

				if (destinationItem == null)
				{
					switch (lineManipulationType)
					{
						case LineManipulationType.PasteAfter:
							if (!taskLine.Task.IsMainProgram)
							{
								return false;
							}
							break;
						case LineManipulationType.Insert:
							if (taskLine != null && !taskLine.Task.IsMainProgram)
							{
								return false;
							}
							if (dataElementCollection.Items.Count >= MAX_FLWS)
							{
								return false;
							}
							break;
						case LineManipulationType.Overwrite:
							return false; // this case canoot happen on an empty overall listing
					}
				}
				else
				{
					// Insert is refused when the collection holds exactly one item, and Overwrite
					// is refused on link, main-source and DSQL rows.
					switch (lineManipulationType)
					{
						case LineManipulationType.Insert:
							if (dataElementCollection.Items.Count == 1) // If this is the first data-line (coming as the second line in the GUI grid) - the only writing to it should be done in "Overwrite" mode (which this in not
							{
								return false;
							}
							break;
						case LineManipulationType.Overwrite:
							if (taskLine != null)
							{
								if (taskLine.IsBeginLink() ||
									taskLine.IsEndLink() ||
									taskLine.IsMainSource() ||
									taskLine.IsDsql())
								{
									return false;
								}
							}
							break;
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Outside the main program, any range starting at display index 1 is rejected before the
		/// base checks run.
		/// </summary>
		internal override ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType, ref ITableElement CurrentItem, ElementReferenceBase from,
																	 ElementReferenceBase to, int totalItemsCount)
		{
			var retVal = new ValidationResult();

			// Since manipulation on DataView line #1 is not allowed, validation is:
			if (!Task.IsMainProgram && from.DisplayIndex == 1)
			{
				var error = new ValidationError(MESSAGE_CODE.CodeLineManipulationIllegalRange);
				retVal.AddError(error);
				return retVal;
			}

			return base.CheckLineManipulationData(lineManipulationType, ref CurrentItem, from, to, totalItemsCount);
			
		}

		protected override void CheckAroundBlock(LineManipulationType lineManipulationType, ITableElement CurrentItem,
															   int fromIndex, int toIndex, ref int targetBlock)
		{
			int currIndex = dataElementCollection.Isn2DisplayIdx(CurrentItem.Isn);
			WithingCondBlock withingCondBlock = WithingCondBlock.None;
			for (int i = currIndex; i > 0; i--)
			{
				switch (((TaskLine)dataElementCollection.Items[i - 1]).Flw.Opr)
				{
					case Opr.COND:
						if (withingCondBlock == WithingCondBlock.None)
						{
							withingCondBlock = WithingCondBlock.Yes;
						}
						break;

					case Opr.ELSE:
						if (withingCondBlock == WithingCondBlock.None)
						{
							withingCondBlock = WithingCondBlock.No;
						}
						break;
				}
				if (withingCondBlock > 0)
				{
					break;
				}
			}

			if (withingCondBlock == WithingCondBlock.Yes)
			{
				targetBlock = 1;
			}
		}

		internal override ValidationResult CheckBlocksOkForOvewrite(ITableElement CurrentItem, int fromIndex, int toIndex)
		{
			var retVal = new ValidationResult();
			var firstTaskLine = (TaskLine)dataElementCollection.Items[fromIndex - 1];

			// Verify that block is not a Link folder! (Begin or End)
			if (firstTaskLine.IsBeginLink() || firstTaskLine.IsEndLink())
			{
				var error = new ValidationError(MESSAGE_CODE.CodeLineManipulationBlockOverwrite);
				retVal.AddError(error);	
			}

			var thisTaskLine = (TaskLine) CurrentItem;
			if (firstTaskLine.IsDeclare() && thisTaskLine.ParentTaskLine != null && thisTaskLine.ParentTaskLine.IsBeginLink())
			{
				var error = new ValidationError(MESSAGE_CODE.CodeLineManipulationDeclareCannotBeNested);
				retVal.AddError(error);	
			}
			return retVal;
		}

		/// <summary>
		/// Walks fromIndex through toIndex, both inclusive. A COND opens a block and sets
		/// sourceBlock to 1, and an ELSE closes it. A second COND, or an ELSE with no open block,
		/// stops the scan with the flag set. So [COND, X, ELSE] passes, while [COND, X] and [X,
		/// ELSE] give a block error.
		/// </summary>
		internal override ValidationResult CheckBlocksOkForRepeatAndMove(ITableElement CurrentItem, int fromIndex, int toIndex, ref int sourceBlock)
		{
			var retVal = new ValidationResult();
			bool breakError = false;
			bool originatesFromCondBlock = false;
			bool isDeclare = false;
			bool isRemarkFolderHeader = false;
			for (int i = fromIndex; i <= toIndex; i++)
			{
				var taskLine = (TaskLine)dataElementCollection.Items[i - 1];
				switch (taskLine.Flw.Opr)
				{
					case Opr.COND:
						if (!originatesFromCondBlock)
						{	
							originatesFromCondBlock = true;
							sourceBlock = 1;	
						}
						else
						{	
							breakError = true;
						}
						break;

					case Opr.ELSE:
						if (originatesFromCondBlock)
						{	
							originatesFromCondBlock = false;
						}
						else
						{	
							breakError = true;
							// Left set on purpose so the check after the loop reports the error.
							originatesFromCondBlock = true; 
						}
						break;

					case Opr.DECLARE:
						if (taskLine.IsDeclare())
						{
							isDeclare = true;
						}

						break;

					case Opr.REMARK:
						if (taskLine.IsRemarkLine && taskLine.IsRowHeader)
						{
							isRemarkFolderHeader = true;
						}
						break;
				}
				if (breakError)
				{
					break;
				}
			}
			if (originatesFromCondBlock)
			{
				var error = new ValidationError(MESSAGE_CODE.CodeLineManipulationBlockError);
				retVal.AddError(error);
				return retVal;
			}

			// A declare or remark folder header may not land on a begin-link or inside one; the
			// declare message takes precedence.
			if (isDeclare || isRemarkFolderHeader)
			{
				var parentNavTaskLine = CurrentItem as TaskLine;
				if (((CurrentItem is DataViewBeginLink) || (parentNavTaskLine.ParentTaskLine is DataViewBeginLink)))
				{					
					var error = new ValidationError(isDeclare ? MESSAGE_CODE.DeclareAndParkedLine_CannotRule1 : MESSAGE_CODE.ParkedLine_CannotRule1);
					retVal.AddError(error);		
				}
			}

			return retVal;
		}

		/// <summary>
		/// The main-source row divides the view. A range that is only that row is illegal; a range
		/// starting on it is shifted one row later. Ranges may not then cross it: with the parked
		/// row at 3, moving 1..2 to 5 gives the move-in error.
		/// </summary>
		internal override ValidationResult TaskContainerValidModfRange(LineManipulationType lineManipulationType, ITableElement CurrentItem, int fromIndex, int toIndex, bool forHeader)
		{
			var retVal = new ValidationResult();
			var firstTaskLine = (TaskLine)dataElementCollection.Items[fromIndex - 1];

			long dstISN = DataElementCollection.Isn2DisplayIdx(CurrentItem.Isn);
		    long parkedInd = Task.DataView.MainSrcRowIdx;
			if (fromIndex == parkedInd && toIndex == parkedInd)
			{
				retVal.AddError(new ValidationError(MESSAGE_CODE.CodeLineManipulationIllegalRange));
			}
			else if (fromIndex == parkedInd)
			{
				fromIndex++;		
			}

			// Move IN
			if (retVal.IsValid && dstISN >= parkedInd && fromIndex < parkedInd)
			{
				retVal.AddError(new ValidationError(MESSAGE_CODE.CodeLineManipulationDataViewIllegalMoveIn));
			}

			// Move OUT
			if (retVal.IsValid && dstISN < parkedInd && fromIndex >= parkedInd)
			{
				retVal.AddError(new ValidationError(MESSAGE_CODE.CodeLineManipulationDataViewIllegalMoveOut));
			}
			return retVal;
		}
		
		/// <summary>
		/// True tells RefreshData to reload the logic collection: for a type change on an operation
		/// row, any variable line, or any line manipulation.
		/// </summary>
		internal override object GetRefreshExtraData(object iTableElement, string propertyName, object newValue)
		{
			if (propertyName == "TaskLineType" && ((TaskLine) iTableElement).IsRowOperation)
			{
				return true; // i.e. need to refresh the variables
			}

			if (iTableElement is DataViewVariableOperation)
			{
				return true; // i.e. need to refresh the variables
			}

			if (propertyName == "LineManipulation")
			{
				return true; // i.e. need to refresh the variables
			}
			return base.GetRefreshExtraData(iTableElement, propertyName, newValue);
		}
		
		/// <summary>
		/// currentItem must be a TaskLineOperation, or the cast throws. For variable lines, every
		/// display form is told to update its data properties from a reference to that variable.
		/// </summary>
		internal override void AfterChangeItemProperty(Object currentItem, string property, object newValue)
		{
			base.AfterChangeItemProperty(currentItem, property, newValue);

			// Since the dataview is the father of variables column, when they change, the father should updated
			var variable = ((TaskLineOperation) currentItem).DataObject as Vee;
            if (variable != null)
            {
                var mgVar = Task.CreateVariableReference(variable.Isn, 0);
                foreach (DisplayForm form in Task.DisplayForms)
                {
                    form.UpdateAsDataProperties(mgVar);
                }
            }
		}
	}
}
