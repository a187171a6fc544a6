/*
 * Presents a task's logic lines in an editable single-column grid and chooses each row's template
 * through LogicCellElementProvider. The view model wraps task.Logic with a hierarchy builder and
 * treats TaskLineHeader items as group rows; Refresh replaces it with a new view model set up the
 * same way. Zoom requests get their extra data from the current table element, and an invoke line
 * is committed before a web-service zoom. Saving commits pending edits and clears the dirty flag,
 * while IsDocDataDirty always reports false and ReloadDocData does nothing.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System;
using System.Windows;

namespace TorriMex.Studio.Program.Logic
{
	/// <summary>
	/// Interaction logic for LogicScreen.xaml
	/// </summary>
	public partial class LogicScreen : VaryingItemsPresenter
	{
		private Task task;

		#region Constructors

		public LogicScreen(Task task) : base(new SingleColumnBuilder(new LogicCellElementProvider()), true)
		{
			InitializeComponent();

			this.task = task;
			// LogicBaseDataGrid is created by InitializeComponent, so this assignment and
			// InitDataGrid must come after it.
			BaseDataGrid = LogicBaseDataGrid;
			InitDataGrid();
			TaskLineEditorHierarchyBuilder taskLineHierarchyBuilder = new TaskLineEditorHierarchyBuilder(task.Logic);
            // The statement that follows marks TaskLineHeader rows as groups in this new view
            // model.
            this.DataContext = new MultipleElementManagerViewModel(task.Logic, taskLineHierarchyBuilder);

			((MultipleElementManagerViewModel)this.DataContext).IsGroupPredicate = x => x is TaskLineHeader;
		}

		#endregion

		#region Support methods

		protected override object GetZoomExtraData(ZoomType zoomType)
		{
			switch (zoomType)
			{
				case ZoomType.SelectControls:
				case ZoomType.DotNetEventName:
				case ZoomType.OpenDotNetSnippet:
				case ZoomType.WebSArguments:
				case ZoomType.InvokeWebService:
				case ZoomType.InvokeCom:
					// These zoom types receive the current line itself.
					return (TaskLine)MultipleElementManagerViewModel.CurrentTableElement;

				case ZoomType.Arguments:
					// The value stays null when the current element is neither a call operation
					// nor a raise-event operation.
					ArgumentsDialogData argumentsDialogData = null;
					if (MultipleElementManagerViewModel.CurrentTableElement is LogicCallOperation)
					{
						argumentsDialogData = ((LogicCallOperation)MultipleElementManagerViewModel.CurrentTableElement).CallModeObject.GetArgumentsDialogData();
						// Both branches link the dialog data back to the line being edited.
						argumentsDialogData.CurrentTaskLine = (TaskLine)MultipleElementManagerViewModel.CurrentTableElement;
					}
					else if (MultipleElementManagerViewModel.CurrentTableElement is LogicRaiseEventOperation)
					{
						argumentsDialogData = ((LogicRaiseEventOperation)MultipleElementManagerViewModel.CurrentTableElement).GetArgumentsDialogData();
						argumentsDialogData.CurrentTaskLine = (TaskLine)MultipleElementManagerViewModel.CurrentTableElement;
					}
					return argumentsDialogData;
				case ZoomType.ModifyPicture:
					// This case requires the current element to be a LogicVariableOperation; any
					// other type makes the cast throw.
					return ((LogicVariableOperation)MultipleElementManagerViewModel.CurrentTableElement).Variable.AttributeSelectedValue;
				default:
					// Every other zoom type gets the task that owns the current line.
					return ((TaskLine)MultipleElementManagerViewModel.CurrentTableElement).Task;
			}
		}

		private bool NeedToExecuteCommitChangesBeforeZoom(TaskLine taskLine, ZoomType zoomType)
		{
			bool retValue = false;
			// Only an invoke line opening the web-service zoom needs its pending changes committed
			// first.
			if (taskLine is LogicInvokeOperation && zoomType == ZoomType.InvokeWebService)
			{
				retValue = true;
			}
			return retValue;
		}

		protected override void Zoom(FrameworkElement zoomedControl, ZoomType zoomType, Predicate<object> filter, object param)
		{
			// *** hack (a bad one) ***
			TaskLine taskLine = MultipleElementManagerViewModel.CurrentTableElement as TaskLine;
			// When the current element is not a TaskLine, the commit is skipped and the base zoom
			// runs directly.
			if (taskLine != null && NeedToExecuteCommitChangesBeforeZoom(taskLine, zoomType))
			{
				MultipleElementManager.CommitChanges(taskLine);
			}
			
			base.Zoom(zoomedControl, zoomType, filter, param);
		}

		#endregion

		protected override bool NotifyOtherPresenters
		{
			get
			{
				return true;
			}
		}

		public override bool IsDocDataDirty()
		{
			return false;
		}

		public override void ReloadDocData(bool isClosing)
		{
		}

		public override void SaveDocData(out int saveCanceled)
		{
			// Pending grid edits are committed within the pause scope before the manager is marked
			// clean. saveCanceled is always 0.
			using (BaseDataGrid.PauseEditing(DataGridEditAction.Commit))
			{
				saveCanceled = 0;
				MultipleElementManager.IsDirty = false;
			}
		}

		public override void Refresh()
        {
            // The group predicate has to be set again because a new view model replaces the old
            // one; its Refresh runs only after that.
            DataContext = new MultipleElementManagerViewModel(task.Logic, new TaskLineEditorHierarchyBuilder(task.Logic));
			((MultipleElementManagerViewModel)this.DataContext).IsGroupPredicate = x => x is TaskLineHeader;
			((MultipleElementManagerViewModel)this.DataContext).Refresh();
		}

		public override void RefreshDisplayBindings(DataChangeEventArgs e)
		{
			PropertyDataChangeEventArgs eventArgs = e as PropertyDataChangeEventArgs;
			if (eventArgs != null)
			{
				switch(eventArgs.propertyName)
				{
					// Changes to these properties rebuild all bindings. Any other property, or an
					// event that is not a property change, goes to the base handling.
					case "VariableName"://FieldName: Calc var / Group var variable
					case "OperationLineSelectedValue":
					case "FldName":
					case "Attribute":
					case "Picture":
					case "Model":
						RefreshBindings();
						break;
					default:
						base.RefreshDisplayBindings(e);
						break;
				}
			}
			else
			{
				base.RefreshDisplayBindings(e);
			}
		}

        public override void UnregisterEventHandlers()
        {
            ((MultipleElementManagerViewModel)this.DataContext).UnregisterEventHandlers();
            // The view model's handlers are released before the base presenter's.
            base.UnregisterEventHandlers();
        }
	}
}
