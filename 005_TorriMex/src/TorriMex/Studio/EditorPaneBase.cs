using log4net;

using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Tree;
using TorriMex.Studio.Tree.Checker;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.CheckerResults;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace TorriMex.Studio
{
	/// <summary>
	/// Base of the Studio's document panes (task editor, repositories). The pane is its own
	/// document data: the editor factory hands the same object out as view and data. Its WPF
	/// content is the presenter that GetEditorControl builds; commands, selection, saving and the
	/// checker are routed between Visual Studio and that presenter.
	/// </summary>
	public abstract class EditorPaneBase : WindowPane, IVsPersistDocData
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Studio commands that stand for a Visual Studio standard command of the same meaning.
		/// </summary>
		public static readonly Dictionary<StudioCommand, VSConstants.VSStd97CmdID> StudioCommandToVSConstant =
			new Dictionary<StudioCommand, VSConstants.VSStd97CmdID>
			{
				{ StudioCommand.Cut, VSConstants.VSStd97CmdID.Cut },
				{ StudioCommand.Copy, VSConstants.VSStd97CmdID.Copy },
				{ StudioCommand.Paste, VSConstants.VSStd97CmdID.Paste },
				{ StudioCommand.Undo, VSConstants.VSStd97CmdID.Undo },
				{ StudioCommand.Redo, VSConstants.VSStd97CmdID.Redo },
			};

		/// <summary>
		/// The standard commands the form designer carries out (FormDesigner.ExecuteExternalCommand).
		/// </summary>
		private static readonly VSConstants.VSStd97CmdID[] designerCommands =
		{
			VSConstants.VSStd97CmdID.AlignBottom, VSConstants.VSStd97CmdID.AlignHorizontalCenters,
			VSConstants.VSStd97CmdID.AlignLeft, VSConstants.VSStd97CmdID.AlignRight,
			VSConstants.VSStd97CmdID.AlignTop, VSConstants.VSStd97CmdID.AlignVerticalCenters,
			VSConstants.VSStd97CmdID.BringToFront, VSConstants.VSStd97CmdID.SendToBack,
			VSConstants.VSStd97CmdID.CenterHorizontally, VSConstants.VSStd97CmdID.CenterVertically,
			VSConstants.VSStd97CmdID.HorizSpaceMakeEqual, VSConstants.VSStd97CmdID.VertSpaceMakeEqual,
			VSConstants.VSStd97CmdID.SelectAll, VSConstants.VSStd97CmdID.TabOrder,
		};

		/// <summary>
		/// The line tools the items presenters carry out (ItemsPresenter.HandleCommand).
		/// </summary>
		private static readonly StudioCommand[] lineCommands =
		{
			StudioCommand.CreateLine, StudioCommand.DeleteLine, StudioCommand.CreateLineBefore,
			StudioCommand.CreateHeaderLine, StudioCommand.CreateHeaderLineBefore, StudioCommand.DeleteLineRange,
			StudioCommand.RepeatEntries, StudioCommand.MoveEntries, StudioCommand.OverwriteEntry, StudioCommand.JumpToRow,
		};

		protected StudioPackageBase package;
		protected IUIContext uiContext;
		protected ICommandHandler commandHandler;
		protected IPresenter iPresenter;
		protected GartaniaProjectNode projectNode;
		protected string mkDocument;
		protected string physicalView;
		private SelectionContainer selectionContainer;

		protected EditorPaneBase(Package package, string pszMkDocument, string pszPhysicalView, IUIContext uiContext, GartaniaProjectNode projectNode)
			: base(package)
		{
			this.package = (StudioPackageBase)package;
			this.uiContext = uiContext;
			this.projectNode = projectNode;
			mkDocument = pszMkDocument;
			physicalView = pszPhysicalView;

			EditorControl = GetEditorControl(pszMkDocument);
			commandHandler = EditorControl as ICommandHandler;
			iPresenter = EditorControl as IPresenter;
			Content = EditorControl;
			if (EditorControl != null)
			{
				EditorControl.PreviewKeyDown += PreviewKeyDown;
				if (EditorControl is INotifyNewSelection)
					((INotifyNewSelection)EditorControl).NewSelection += EditorControl_NewSelection;
			}
		}

		/// <summary>
		/// The WPF content of the pane, built once by GetEditorControl.
		/// </summary>
		public UIElement EditorControl { get; private set; }

		protected abstract UIElement GetEditorControl(string pszMkDocument);

		#region Commands

		protected override void Initialize()
		{
			base.Initialize();
			SetupCommands();
		}

		/// <summary>
		/// Registers the standard commands the presenters carry out: the ones a Studio command stands
		/// for and the form designer's layout commands; then the line tools.
		/// </summary>
		protected virtual void SetupCommands()
		{
			var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
			if (mcs == null)
				return;
			foreach (var vsCommand in StudioCommandToVSConstant.Values.Concat(designerCommands))
			{
				AddVSCommand(mcs, VSConstants.GUID_VSStandardCommandSet97, (uint)vsCommand, OnVSCommand, OnQueryVSCommand);
			}
			foreach (var lineCommand in lineCommands)
			{
				AddMagicCommand(mcs, new CommandType(lineCommand));
			}
		}

		protected void AddVSCommand(IMenuCommandService mcs, Guid commandGroup, uint commandId, EventHandler invokeHandler, EventHandler queryStatusHandler)
		{
			var menuCommand = new OleMenuCommand(invokeHandler, new CommandID(commandGroup, (int)commandId));
			menuCommand.BeforeQueryStatus += queryStatusHandler;
			mcs.AddCommand(menuCommand);
		}

		/// <summary>
		/// Registers a Studio command of the Studio command set on this pane.
		/// </summary>
		protected void AddMagicCommand(IMenuCommandService mcs, CommandType command)
		{
			AddVSCommand(mcs, Guids.guidMagicStudioCmdSet, (uint)command.ID, HandleCommand, QueryCommandStatus);
		}

		/// <summary>
		/// A standard command goes to the presenter as the Studio command it stands for, else as an
		/// external command carrying its CommandID.
		/// </summary>
		private CommandType ToStudioCommand(CommandID commandID)
		{
			if (commandID.Guid == VSConstants.GUID_VSStandardCommandSet97)
			{
				foreach (var pair in StudioCommandToVSConstant)
				{
					if ((int)pair.Value == commandID.ID)
						return new CommandType(pair.Key);
				}
			}
			return new CommandType(StudioCommand.CMD_IDEXTERNALCOMMAND, commandID);
		}

		protected virtual void OnVSCommand(object sender, EventArgs e)
		{
			if (commandHandler != null)
				commandHandler.HandleCommand(ToStudioCommand(((MenuCommand)sender).CommandID));
		}

		protected virtual void OnQueryVSCommand(object sender, EventArgs e)
		{
			var menuCommand = (OleMenuCommand)sender;
			var command = ToStudioCommand(menuCommand.CommandID);
			menuCommand.Enabled = commandHandler != null && commandHandler.CanExec(command, uiContext);
		}

		protected virtual void HandleCommand(object sender, EventArgs e)
		{
			if (commandHandler != null)
				commandHandler.HandleCommand(new CommandType((StudioCommand)((MenuCommand)sender).CommandID.ID));
		}

		protected virtual void QueryCommandStatus(object sender, EventArgs e)
		{
			var menuCommand = (OleMenuCommand)sender;
			var command = new CommandType((StudioCommand)menuCommand.CommandID.ID);
			menuCommand.Visible = commandHandler != null && commandHandler.IsCommandVisible(command);
			menuCommand.Enabled = menuCommand.Visible && commandHandler.CanExec(command, uiContext);
		}

		/// <summary>
		/// Status of a package command (such as the checker) that the active pane decides.
		/// </summary>
		public void HandleCommandStatus(object sender, EventArgs e)
		{
			QueryCommandStatus(sender, e);
		}

		/// <summary>
		/// The package's Help (F1) on this pane (StudioPackageBase.OnHelp): the presenter's help.
		/// </summary>
		public void OnHelp()
		{
			var help = new CommandType(StudioCommand.Help);
			if (commandHandler != null && commandHandler.CanExec(help, uiContext))
				commandHandler.HandleCommand(help);
		}

		/// <summary>
		/// The package's Zoom stays disabled here, so its keys reach the pane: a key the shell binds
		/// to Zoom (CommandShortcutHelper) zooms the focused field, as the dialogs' mapping of Zoom
		/// does.
		/// </summary>
		protected virtual void PreviewKeyDown(object sender, KeyEventArgs e)
		{
			var zoomShortcuts = package.commandShortcutHelper.ZoomCommandShortcuts;
			if (zoomShortcuts != null && zoomShortcuts.Contains((System.Windows.Forms.Keys)KeyInterop.VirtualKeyFromKey(e.Key) | System.Windows.Forms.Control.ModifierKeys)
				&& CommonCommands.ZoomCommand.CanExecute(null, null))
			{
				CommonCommands.ZoomCommand.Execute(null, null);
				e.Handled = true;
			}
		}

		#endregion

		#region Activation and selection

		public virtual void OnActivate()
		{
			ResetProgramToRun();
			if (EditorControl is PresenterBase)
				((PresenterBase)EditorControl).Activate();
		}

		/// <summary>
		/// Outside a task editor, Run starts the main program.
		/// </summary>
		public virtual void ResetProgramToRun()
		{
			ProjectManager.Instance.ExecutionManager.ProgramToRun = 0;
		}

		public void ActivatePane()
		{
			var frame = GetService(typeof(SVsWindowFrame)) as IVsWindowFrame;
			if (frame != null)
				ErrorHandler.ThrowOnFailure(frame.Show());
		}

		public void ActivatePropertiesWindow()
		{
			var uiShell = GetService(typeof(SVsUIShell)) as IVsUIShell;
			if (uiShell == null)
				return;
			IVsWindowFrame frame;
			Guid propertiesWindow = VSConstants.StandardToolWindows.Properties;
			if (ErrorHandler.Succeeded(uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fForceCreate, ref propertiesWindow, out frame)) && frame != null)
				frame.Show();
		}

		/// <summary>
		/// Hands the objects to the Properties window through the shell's selection tracking.
		/// </summary>
		public void UpdateSelection(ICollection selection)
		{
			selectionContainer = new SelectionContainer();
			selectionContainer.SelectableObjects = selection;
			selectionContainer.SelectedObjects = selection;
			var trackSelection = GetService(typeof(STrackSelection)) as ITrackSelection;
			if (trackSelection != null)
				trackSelection.OnSelectChange(selectionContainer);
		}

		/// <summary>
		/// The first object last handed to the Properties window, or null.
		/// </summary>
		public object GetPrimarySelection()
		{
			if (selectionContainer == null || selectionContainer.SelectedObjects == null)
				return null;
			foreach (var selected in selectionContainer.SelectedObjects)
				return selected;
			return null;
		}

		private void EditorControl_NewSelection(object sender, NewSelectionEventArgs eventArgs)
		{
			UpdateSelection(eventArgs.NewSelection ?? new ArrayList());
		}

		public virtual void RefreshWindowBindings(DataChangeEventArgs e)
		{
			if (EditorControl is PresenterBase)
				((PresenterBase)EditorControl).RefreshDisplayBindings(e);
		}

		/// <summary>
		/// Takes this pane's hierarchy out of the shared task tree pane when the pane owns it.
		/// </summary>
		protected void CleanUpTaskTreeAndPath(bool hideTree)
		{
			var taskTreePane = package.TaskTreePane;
			if (taskTreePane == null || taskTreePane.OwningPane != this)
				return;
			taskTreePane.RemoveHierarchy();
			taskTreePane.OwningPane = null;
			taskTreePane.Caption = taskTreePane.DefaultCaption;
			if (hideTree && taskTreePane.Frame is IVsWindowFrame)
				((IVsWindowFrame)taskTreePane.Frame).Hide();
		}

		#endregion

		#region Checker

		protected virtual NavigationHintBase CreatePaneNavigation()
		{
			return null;
		}

		protected virtual void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints, bool checkToEnd)
		{
			if (EditorControl is ICheckerExecutor)
				((ICheckerExecutor)EditorControl).ExecuteChecker(currentResultsNode, navigationHints, checkToEnd);
		}

		/// <summary>
		/// Runs a checker command of the package (StudioPackageBase.HandleCommand) on this pane: a
		/// fresh root node, the pane's navigation hint, and the results shown in the checker pane.
		/// ExecuteCheckerToEnd checks from the current item onward.
		/// </summary>
		public void ExecuteChecker(StudioCommand command)
		{
			var navigationHints = new List<NavigationHintBase>();
			var paneNavigation = CreatePaneNavigation();
			if (paneNavigation != null)
				navigationHints.Add(paneNavigation);
			ICheckerResultNode rootNode = new CheckerTreeNode("root");
			ExecuteChecker(rootNode, navigationHints, command == StudioCommand.ExecuteCheckerToEnd);
			DisplayCheckerTree(rootNode);
		}

		protected void DisplayCheckerTree(ICheckerResultNode rootNode)
		{
			var resultPane = (CheckerResultPane)package.FindToolWindow(typeof(CheckerResultPane), 0, true);
			resultPane.SetValidationResult(rootNode);
			ErrorHandler.ThrowOnFailure(((IVsWindowFrame)resultPane.Frame).Show());
		}

		#endregion

		#region Closing

		protected virtual void StopEdit(UIElement element)
		{
		}

		protected virtual void UnregisterEditorControlEventHandlers(UIElement element)
		{
			if (element == null)
				return;
			element.PreviewKeyDown -= PreviewKeyDown;
			if (element is INotifyNewSelection)
				((INotifyNewSelection)element).NewSelection -= EditorControl_NewSelection;
		}

		protected override void OnClose()
		{
			if (EditorControl != null)
			{
				StopEdit(EditorControl);
				UnregisterEditorControlEventHandlers(EditorControl);
			}
			base.OnClose();
		}

		#endregion

		#region IVsPersistDocData Members

		private IPersistDocData PersistDocData
		{
			get { return EditorControl as IPersistDocData; }
		}

		public int GetGuidEditorType(out Guid pClassID)
		{
			pClassID = Guids.guidRepositoryEditorFactory;
			return VSConstants.S_OK;
		}

		public int IsDocDataDirty(out int pfDirty)
		{
			pfDirty = PersistDocData != null && PersistDocData.IsDocDataDirty() ? 1 : 0;
			return VSConstants.S_OK;
		}

		public int SetUntitledDocPath(string pszDocDataPath)
		{
			return VSConstants.S_OK;
		}

		public int LoadDocData(string pszMkDocument)
		{
			return VSConstants.S_OK;
		}

		public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			pbstrMkDocumentNew = mkDocument;
			pfSaveCanceled = 0;
			if (PersistDocData != null)
				PersistDocData.SaveDocData(out pfSaveCanceled);
			return VSConstants.S_OK;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			return VSConstants.S_OK;
		}

		public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			mkDocument = pszMkDocumentNew;
			return VSConstants.S_OK;
		}

		public int IsDocDataReloadable(out int pfReloadable)
		{
			pfReloadable = 0;
			return VSConstants.S_OK;
		}

		public int ReloadDocData(uint grfFlags)
		{
			if (PersistDocData != null)
				PersistDocData.ReloadDocData(false);
			return VSConstants.S_OK;
		}

		#endregion
	}
}
