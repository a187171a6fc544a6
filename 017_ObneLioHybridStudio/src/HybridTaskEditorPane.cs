/*
 * A task editor pane that runs in one of two modes, chosen by
 * StudioEnvironment.EnvironmentItem.IsFullTaskEditor: the full task editor or a form-only view. In
 * form-only mode the task tree is never drawn, the pane opens on the task's form title, and each
 * visit to the pane resets the form designer. Some commands are queued to HybridStudioPackage
 * through PutActionToQueue. In full mode, the dialog commands open integration dialog windows, and
 * the remaining commands go to the base pane. The static HybridStudioConnector carries state
 * between calls. program_SelectionChanged records the last program and subtask isn, and
 * GetEditorControl reads them back. presenter_CurrentChanged records the form isn and report
 * number, which the ancestor form manager then reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Studio;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using ObneLio.HybridStudio.Bridge;
using ObneLio.HybridStudio.IntegrationDialogs;

namespace ObneLio.HybridStudio
{
	class HybridTaskEditorPane : TaskEditorPane, IVsWindowFrameNotify2
	{
		protected override bool ForceVariablePaneRefresh
		{
			get
			{
				return false;
			}
		}

		public HybridTaskEditorPane(Microsoft.VisualStudio.Shell.Package package, string pszMkDocument, string pszPhysicalView, object nodeInfo, IUIContext uiContext, GartaniaProjectNode mgxpaProject)
			: base(package, pszMkDocument, pszPhysicalView, nodeInfo, uiContext, mgxpaProject)
		{ }

		/// <summary>
		/// Returns true, so a new presenter is built, when the connector reports a task change or
		/// when the existing presenter has no children; otherwise the current one is kept.
		/// </summary>
		protected override bool ShouldCreatePresenter(TaskTabbedPresenter presenter)
		{
			return HybridStudioConnector.TaskChanged || !presenter.HasChildren();
		}

		protected override void RefreshAllTasks() { }

		/// <summary>
		/// Rather than closing anything, this only hides the main window.
		/// </summary>
		public override void CheckAndClose()
		{
			MainWindowHelper.HideMainWindow();
		}

		/// <summary>
		/// DisplayTaskTree, RefreshTaskTreePaneCaption and HandleTaskTreePaneInfo each defer to the
		/// base only in full mode; in form-only mode all three do nothing.
		/// </summary>
		protected override void DisplayTaskTree(int prg)
		{
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				base.DisplayTaskTree(prg);
			}
		}

		protected override void RefreshTaskTreePaneCaption()
		{
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				base.RefreshTaskTreePaneCaption();
			}
		}

		protected override void HandleTaskTreePaneInfo()
		{
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				base.HandleTaskTreePaneInfo();
			}
		}

		protected override void ResetCutItem() { }

		/// <summary>
		/// Passes this pane's two factory methods so the task builds its views with the form
		/// designer and IO form designer presenters.
		/// </summary>
		protected override List<TaskView> GetTaskViews(Task task)
		{
			return task.GetViews(CreateFormDesignerPresenter, CreateIOFormDesignerPresenter);
		}

		/// <summary>
		/// In form-only mode the pane opens on the presenter named by the task's form title.
		/// OnNavigatingToPane moves the presenter to this value.
		/// </summary>
		public override string InitPresenter
		{
			get
			{
				return StudioEnvironment.EnvironmentItem.IsFullTaskEditor
					? base.InitPresenter
					: currentTask.FormTitle;
			}
		}

		/// <summary>
		/// Gives S_OK only when the connector allows the program pane to close. Otherwise it
		/// returns -1, which as an HRESULT is negative and so a failure code.
		/// </summary>
		public int OnClose(ref uint pgrfSaveOptions)
		{
			if(HybridStudioConnector.OKToCloseProgramPane)
			{
				return VSConstants.S_OK;
			}
			return -1;
		}
		/// <summary>
		/// Only in form-only mode, each arrival at the pane does four things in order. It
		/// recomputes the task's initial form isn, then moves the presenter to the form title. It
		/// then hands the task to the form designer's MoveToDesignerInit, and finally clears
		/// undo/redo counters and selection. The isn is stored on the task before the task is
		/// passed on.
		/// </summary>
		public override void OnNavigatingToPane()
		{
			if(!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				currentTask.InitFormIsnInFormDesigner = HybridStudioConnector.InitFormIsnInFormDesignerForTask(currentTask);
				presenter.MoveToPresenter(InitPresenter);
				((IFormsTabbedPresenter)FormDesignerPresenter).MoveToDesignerInit(currentTask);
				ResetUndoRedoCounters();
				UnSelectAll();
			}
		}

		/// <summary>
		/// Disposes any earlier presenter before replacing it. The new presenter opens on the
		/// program and subtask isn that program_SelectionChanged last stored in the connector.
		/// </summary>
		protected override UIElement GetEditorControl(string pszMkDocument)
		{
			if (presenter != null)
			{
				presenter.Dispose();
			}
			presenter = new HybridTaskTabbedPresenter(HybridStudioConnector.LastProgramIsnInVS, HybridStudioConnector.LastSubTaskIsnInVS);
			return presenter;
		}

		/// <summary>
		/// Acts only when the current presenter's RealPresenter is an IFormDesigner; any other
		/// presenter is left as it is. ResetUndoRedoCounters below follows the same rule.
		/// </summary>
		internal void UnSelectAll()
		{
			IFormDesigner formDesigner = presenter.CurrentPresenter.RealPresenter as IFormDesigner;

			if (formDesigner != null)
			{
				formDesigner.UnSelectAll();
			}
		}

		private void ResetUndoRedoCounters()
		{
			IFormDesigner formDesigner = presenter.CurrentPresenter.RealPresenter as IFormDesigner;
			if (formDesigner != null)
			{
				formDesigner.ResetUndoRedoCounters();
			}
		}

		/// <summary>
		/// Adds eleven commands on top of the base set. If the menu command service is not an
		/// OleMenuCommandService, none of them is added.
		/// </summary>
		protected override void SetupCommands()
		{
			base.SetupCommands();
			OleMenuCommandService mcs = GetService(typeof (IMenuCommandService)) as OleMenuCommandService;
			if (mcs != null)
			{
				AddMagicCommand(mcs, new CommandType(StudioCommand.Zoom, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.Sort, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.Reindex, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.DataSource, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.RangeLocate, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.TaskProperties, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.Contracts, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.ZoomInMenu, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.DataReload, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.GenerateAPGOnTask, null));
				AddMagicCommand(mcs, new CommandType(StudioCommand.ShowExpressionEvaluator, null));
			}
		}

		/// <summary>
		/// The commands queued to the package are always enabled, and so are those whose dialog this
		/// pane opens in its mode; DataReload and APG follow the current task's own checks;
		/// everything else falls to the base.
		/// </summary>
		protected override void QueryCommandStatus(object sender, EventArgs e)
		{
			OleMenuCommand command = sender as OleMenuCommand;
			// The menu command's numeric ID is cast to StudioCommand and wrapped in a CommandType,
			// and the switch tests that object's ID.
			StudioCommand studioCommand = new CommandType((StudioCommand)command.CommandID.ID).ID;

			switch (studioCommand)
			{
				case StudioCommand.Zoom:
				case StudioCommand.Reindex:
				case StudioCommand.ZoomInMenu:
				case StudioCommand.ShowExpressionEvaluator:
					command.Enabled = true;
					command.Visible = true;
					break;
				// Enabled where HandleCommand serves them itself: the dialogs in the full editor,
				// Contracts queued in form-only mode; the base decides the rest.
				case StudioCommand.DataSource:
				case StudioCommand.RangeLocate:
				case StudioCommand.TaskProperties:
				case StudioCommand.Sort:
					if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
						command.Visible = command.Enabled = true;
					else
						base.QueryCommandStatus(sender, e);
					break;
				case StudioCommand.Contracts:
					if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
						command.Visible = command.Enabled = true;
					else
						base.QueryCommandStatus(sender, e);
					break;
				case StudioCommand.DataReload:
					// Both flags take the task's own answer, so the command is hidden, not just
					// greyed out, when the check fails.
					command.Visible = command.Enabled = currentTask.CanExecuteSqlCommand(currentTask, presenter);
					break;
				case StudioCommand.GenerateAPGOnTask:
					bool apgAllowed = currentTask.CanExecuteAPG(presenter);
					command.Visible = command.Enabled = apgAllowed;
					break;
				default:
					base.QueryCommandStatus(sender, e);
					break;
			}
		}

		/// <summary>
		/// Maps the six commands that have integration dialogs to their window ids; any other
		/// command gives IntegrationDialogWindowId.None.
		/// </summary>
		private IntegrationDialogWindowId GetIntegrationDialogWindowIdByCommand(StudioCommand studioCommand)
		{
			IntegrationDialogWindowId integrationDialogWindowId = IntegrationDialogWindowId.None;
			switch (studioCommand)
			{
				case StudioCommand.DataReload:
					integrationDialogWindowId = IntegrationDialogWindowId.SqlCommand;
					break;
				case StudioCommand.GenerateAPGOnTask:
					integrationDialogWindowId = IntegrationDialogWindowId.APGOnTask;
					break;
				case StudioCommand.DataSource:
					integrationDialogWindowId = IntegrationDialogWindowId.DataSource;
					break;
				case StudioCommand.RangeLocate:
					integrationDialogWindowId = IntegrationDialogWindowId.RangeLocate;
					break;
				case StudioCommand.TaskProperties: 
						integrationDialogWindowId = IntegrationDialogWindowId.TaskProperties;
					break;
				case StudioCommand.Sort:
					integrationDialogWindowId = IntegrationDialogWindowId.Sort;
					break;
			}

			return integrationDialogWindowId;
		}

		/// <summary>
		/// Both edit helpers delegate to the presenter. HandleCommand calls CommitCurrentEdit and
		/// then BeginEditOnCurrentEdit before opening a dialog, so the pending edit is committed
		/// and editing starts again first.
		/// </summary>
		protected override bool CommitCurrentEdit()
		{
			return presenter.CommitCurrentEdit();
		}

		protected override bool BeginEditOnCurrentEdit()
		{
			return presenter.BeginEditOnCurrentEdit();
		}

		/// <summary>
		/// Zoom, ZoomInMenu, Reindex and ShowExpressionEvaluator are always queued to the package,
		/// and Contracts is queued in form-only mode. In full mode, DataSource, RangeLocate,
		/// DataReload, TaskProperties and Sort open an integration dialog on the current
		/// dispatcher; for example, Sort opens the Sort window. In form-only mode those five fall
		/// to the base handler.
		/// </summary>
		protected override void HandleCommand(object sender, EventArgs e)
		{
			CommandType cmd = new CommandType((StudioCommand)((MenuCommand)sender).CommandID.ID);
			switch (cmd.ID)
			{
				case StudioCommand.ShowExpressionEvaluator:
					
					((HybridStudioPackage)package).PutActionToQueue(cmd.ID);
					break;
				case StudioCommand.DataSource:
				case StudioCommand.RangeLocate:
					if(StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
					{
						CommitCurrentEdit();
						BeginEditOnCurrentEdit();
						IntegrationDialogWindow.OpenIntegrationDialogWindow(Dispatcher.CurrentDispatcher, currentTask, GetIntegrationDialogWindowIdByCommand(cmd.ID));
					}
					else
					{
						base.HandleCommand(sender, e);
					}
					break;
				case StudioCommand.Contracts:
					if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
					{
						((HybridStudioPackage)package).PutActionToQueue(cmd.ID);
					}
					else
					{
						base.HandleCommand(sender, e);
					}
					break;
				case StudioCommand.Zoom:
				case StudioCommand.ZoomInMenu:
				case StudioCommand.Reindex:
					((HybridStudioPackage) package).PutActionToQueue(cmd.ID);
					break;
				case StudioCommand.DataReload:
					if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
					{
						CommitCurrentEdit();
						BeginEditOnCurrentEdit();
						IntegrationDialogWindow.OpenIntegrationDialogWindow(Dispatcher.CurrentDispatcher, currentTask, GetIntegrationDialogWindowIdByCommand(cmd.ID));
					}
					else
					{
						base.HandleCommand(sender, e);
					}
					break;
				case StudioCommand.GenerateAPGOnTask:
					// APG runs in both modes. Invoke at Send priority on the calling thread's own
					// dispatcher runs the delegate at once, before HandleCommand returns.
					Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
					{ 
						currentTask.ExecuteApg(currentTask, presenter);
					}), DispatcherPriority.Send); 
					break;
				case StudioCommand.TaskProperties:
				case StudioCommand.Sort:
					if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
					{
						CommitCurrentEdit();
						BeginEditOnCurrentEdit();
						IntegrationDialogWindow.OpenIntegrationDialogWindow(Dispatcher.CurrentDispatcher, currentTask, GetIntegrationDialogWindowIdByCommand(cmd.ID));
					}
					else
					{
						base.HandleCommand(sender, e);
					}
					break;
				default:
					base.HandleCommand(sender, e);
					break;
			}
		}

		/// <summary>
		/// Gives focus to the form being edited in the designer host. For an IODesignerForm it also
		/// scrolls the container back to the origin and scrolls the form into view. It then calls
		/// SyncSelection on the site's BehaviorService, when one exists, so selection marks follow
		/// the new scroll position.
		/// </summary>
		public void SetFocusOnForm()
		{
			IDesignerHost designerHost = GetFormDesignerHost();
			System.Windows.Forms.Control ctrl = ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm;
			if (ctrl != null)
			{
				ctrl.Focus();
			}
			if (ctrl is IODesignerForm)
			{
				System.Windows.Forms.ScrollableControl designerContainer = ((IDesignerContainer)designerHost.RootComponent) as System.Windows.Forms.ScrollableControl;
				designerContainer.AutoScrollPosition = new System.Drawing.Point(0, 0);
				designerContainer.ScrollControlIntoView(ctrl);
				if (ctrl.Site != null)
				{
					System.Windows.Forms.Design.Behavior.BehaviorService bs = ctrl.Site.GetService(typeof(System.Windows.Forms.Design.Behavior.BehaviorService)) as System.Windows.Forms.Design.Behavior.BehaviorService;
					if (bs != null)
						bs.SyncSelection();
				}
			}
		}

		protected override void PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// In full mode Escape hides the main window through the package and is marked handled.
			// Escape that comes from a ComboBoxItem, and any key in form-only mode, goes to the
			// base.
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor && e.Key == Key.Escape && !(e.OriginalSource is ComboBoxItem))
			{
				((HybridStudioPackage)package).HideMainWindowDelegate();
				e.Handled = true;
			}
			else
			{
				base.PreviewKeyDown(sender, e);
			}
		}

		/// <summary>
		/// The base handles the selection first. Then, in full mode, the selected task's program
		/// and subtask isn are stored in the connector for GetEditorControl to use, and the studio
		/// DLL is told which task handle is active.
		/// </summary>
		protected override void program_SelectionChanged(System.Collections.IList newSelection, bool forceRefresh)
		{
			base.program_SelectionChanged(newSelection, forceRefresh);
			
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				HybridStudioConnector.LastProgramIsnInVS = CurrentTask.TaskId.programIsn;
				HybridStudioConnector.LastSubTaskIsnInVS = CurrentTask.TaskId.subtaskIsn;
				StudioDllWrapper.Instance.SetCurrentTaskAsActive(currentTask.Handle);
			}
		}

		/// <summary>
		/// The connector's form data is refreshed before the base handles the change. The ancestor
		/// form list is rebuilt after it from those connector values, so the list matches the form
		/// just recorded.
		/// </summary>
		protected override void presenter_CurrentChanged(object sender, EventArgs e)
		{
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				UpdateHybridStudioConnnectorInfo();
			}
			base.presenter_CurrentChanged(sender, e);
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				AncestorFormManager afm = ((HybridStudioPackage)package).AncestorFormManager;
				afm.PopulateAncestorFormListAndSetSelection(HybridStudioConnector.LastProgramIsnInVS, HybridStudioConnector.LastSubTaskIsnInVS, HybridStudioConnector.InitFormIsnInFormDesigner);
				afm.HandleAncestorForm(null);
			}
		}

		/// <summary>
		/// Starts from -1 for the form isn and 0 for the report number, and keeps those when the
		/// current presenter is not an IDesignerPresenter or has no designer host. For example,
		/// switching to a non-designer tab sets InitFormIsnInFormDesigner to -1. Otherwise both
		/// values come from the parent FormData of the editable form, whose properties parent
		/// handle and isn also go to the studio DLL. Focus moves to the form only when a host was
		/// found.
		/// </summary>
		void UpdateHybridStudioConnnectorInfo()
		{
			IDesignerHost designerHost = null;
			int formIsn = -1;
			ushort formReportNumber = 0;
			IDesignerPresenter designerPresenter = presenter.CurrentPresenter as IDesignerPresenter;
			if (designerPresenter != null)
			{
				designerHost = designerPresenter.DesignerHost;
			}
			if (designerHost != null)
			{
				FormData formData = ((IDesignerContainer)designerHost.RootComponent).CurrentEditableForm.DesignerComponentPeer.ParentForm;
				formIsn = formData.Isn;
				formReportNumber = (ushort)formData.ReportNumber;
				StudioDllWrapper.Instance.UpdateHybridStudioDummyWindow(formData.PropertiesParentHandle.Value, formData.Isn);
			}
			HybridStudioConnector.InitFormIsnInFormDesigner = formIsn;
			HybridStudioConnector.FormReportNumber = formReportNumber;
			if (designerHost != null)
			{
				SetFocusOnForm();
			}
		}
	}
}
