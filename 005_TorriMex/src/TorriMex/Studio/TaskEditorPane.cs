/*
 * Hosts the editor for one program, opened from the task ISN passed in as node info, with a
 * TaskTabbedPresenter as the editor control and a task tree in the package's task tree window.
 * When the program's selection changes, SetCurrentTask clears the tabs and fills them again from
 * the selected task's views. When the visible tab changes, presenter_CurrentChanged passes that
 * tab's designer host to the document outline, the property grid, the variable and model panes and
 * the mobile preview. Menu commands registered in SetupCommands go through QueryCommandStatus and
 * HandleCommand, and unknown IDs fall back to the base pane. A single static HostSurfaceManager is
 * shared by every pane's form designers.
 */
using log4net;

using TorriMex.Common.VisualStudio.Tree;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Designer;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.NodeTypes.Task;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Tree;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.CheckerResults;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;

using IVsWindowFrame = Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
using PropertyGrid = System.Windows.Forms.PropertyGrid;

namespace TorriMex.Studio
{
	/// <summary>
	/// This class implements the WPF version of the Task Editor Pane.
	/// It creates the presenters for the Task and initializes the task tree.
	/// </summary>
	[ComVisible(true),
	ComSourceInterfaces(typeof (IVsTextViewEvents))]
	public class TaskEditorPane : EditorPaneBase, IVsToolboxUser, IProvideActiveData, IVsDocOutlineProvider
	{
		/// <summary>
		/// Root tabbed presenter and the pane's editor control. It is assigned only in
		/// GetEditorControl, and the constructor body reads it, so it must already be set when that
		/// body runs.
		/// </summary>
		public TorriMex.Studio.Program.TaskTabbedPresenter presenter;
		private TaskVisualTreeManager taskVisualTreeManager;
		private List<TorriMex.Studio.Program.TaskView> taskViews;

		/// <summary>
		/// Shared by all instances: the first constructor to run creates it and registers the
		/// global toolbox service on it, and later panes reuse that one instance.
		/// </summary>
		public static HostSurfaceManager hostSurfaceManager;
		protected TorriMex.Studio.Program.Task currentTask;
		private TaskTreeHierarchy hierarchy;
		private TorriMex.Studio.Program.Program program;
		public DocumentOutline documentOutline;
		private static ILog log =
		    LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// Looks up the child presenter whose title is the current task's form title and casts it,
		/// so it needs currentTask to be non-null.
		/// </summary>
		public TorriMex.Studio.Forms.TabbedPresenter FormDesignerPresenter
		{
			get
			{
				return ( TorriMex.Studio.Forms.TabbedPresenter )presenter.GetPresenter( currentTask.FormTitle );
			}
		}

		public TorriMex.Studio.Program.Task CurrentTask => currentTask;

		public TorriMex.Studio.Program.Forms.FormData FormData { get; private set; }
		protected virtual bool ForceVariablePaneRefresh => true;

		/// <summary>
		/// ISN of the program whose tree DisplayTaskTree last built. Starting at -1 makes the first
		/// call build the tree: with ISN 12, -1 != 12 so the tree is built and oldPrg becomes 12,
		/// and a second call with 12 does nothing.
		/// </summary>
		private int oldPrg = -1;

		public TaskEditorPane( Microsoft.VisualStudio.Shell.Package package, string pszMkDocument, string pszPhysicalView,
		    object nodeInfo, TorriMex.Studio.Forms.IUIContext uiContext, GartaniaProjectNode mgxpaProject )
		    : base ( package, pszMkDocument, pszPhysicalView, uiContext, mgxpaProject )
		{
			// nodeInfo must be a TaskHeader; any other type makes this cast throw before anything
			// is loaded.
			int tskIsn = ( ( TaskHeader )nodeInfo ).Isn;
			program = TorriMex.Studio.Program.Program.OpenAndLoadProgram( tskIsn );
			currentTask = program.RootTask;
			// The task tree is built before SetCurrentTask, because the tree's manager and
			// hierarchy take program and presenter, which are both set by this point.
			DisplayTaskTree( tskIsn );
			// Only the first pane ever created enters this block, so the toolbox service is added
			// to the shared manager exactly once.
			if ( hostSurfaceManager == null )
			{
				hostSurfaceManager = new HostSurfaceManager( ( StudioPackageBase )package);
				IToolboxService toolboxManager = ( IToolboxService )Microsoft.VisualStudio.Shell.Package.GetGlobalService( typeof ( IToolboxService ) );
				hostSurfaceManager.AddService( typeof ( IToolboxService ), toolboxManager );
			}
			documentOutline = (( StudioPackageBase )package).DocumentOutline;
			// The outline is package-wide, so each new pane sets its read-only state from its own
			// program. Program_PropertyChanged keeps it current afterwards.
			documentOutline.SetReadOnly( program.IsReadOnly );

			presenter.Program = program;

			// Fills the tabs for the root task. currentTask was already assigned above, so this
			// call repeats that assignment and also builds the presenters and sets the caption.
			SetCurrentTask( currentTask );

			// Queued on the dispatcher at Render priority, so switching to the InitPresenter tab
			// happens after the constructor returns and the tabs exist, not in the middle of
			// construction.
			System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke( ( Action ) ( () =>
				presenter.MoveToPresenter( InitPresenter ) ), System.Windows.Threading.DispatcherPriority.Render );

			RegisterEditorControlEventHandlers( null );
			// Only the root task's Refresh event is hooked here, and it redraws the whole
			// presenter.
			currentTask.Refresh += task_Refresh;

			RefreshAllTasks();
		}

		protected virtual void RefreshAllTasks()
		{
			// Passes true to the program's sync of itself and its subtasks with the DLL data.
			// Subclasses may override this to change or skip the sync.
			program.SyncProgramAndSubTasksDataWithDll( true );
		}

		/// <summary>
		/// Title of the tab shown after opening. It defaults to the data view, and subclasses can
		/// pick another tab.
		/// </summary>
		public virtual string InitPresenter
		{
			get
			{
				return Program.Task.DATAVIEW_TITLE;
			}
		}

	  	void PropertyGrid_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
		{
			// Only an edit to the "Items List" property asks the outline to rebuild its tree and
			// toolbar. Every other property change still refreshes it, but with false.
			bool updateTreeAndToolbar = false;
			if( e.ChangedItem != null && string.Equals( e.ChangedItem.Label, "Items List" ) )
			{
				updateTreeAndToolbar = true;
			}
			documentOutline.RefreshTreeAndToolbar( updateTreeAndToolbar );
		}

		protected override void SetupCommands()
		{
			base.SetupCommands();
			// If the service is missing or is not an OleMenuCommandService, no commands are
			// registered and the pane has no menu handling of its own.
			var mcs = GetService( typeof ( IMenuCommandService ) ) as OleMenuCommandService;
			if ( mcs != null )
			{
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDPROPERTIESWINDOW ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDRECORDEDIT ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDFINDTASK ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDFIND ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDREPLACE ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDREFERENCEWINDOW ) );
                addCommand(mcs, new CommandType(StudioCommand.VsCmdIDFILTEREDREFERENCEWINDOW));
                addCommand( mcs, new CommandType( StudioCommand.VsCmdIDCASERECORDEDIT ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDCASERECORDEDITNOWIZARD ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDCHOSETASK ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDDATAVIEWPICKER ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDIODEVICES ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDOTHERWINDOW ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDTASKEDITORTREEWINDOW ) );
				//Cancel sends ALT+F4 and WPF doesn;t like it
				AddVSCommand( mcs, VSConstants.VSStd2K, ( uint )VSConstants.VSStd2KCmdID.CANCEL, onCancel, onQueryCancel );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDGOTOUSETRIGGERS ) );
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDGOTOUSEIOS ) );
                addCommand(mcs, new CommandType(StudioCommand.VsCmdIDFIND_AND_REPLACE));
				addCommand( mcs, new CommandType( StudioCommand.VsCmdIDEXPREDIT ) );
				// The form designer's context menus (FormDesignerScreen.HandleCommand)
				foreach ( var designerCommand in new[] { StudioCommand.ShowZOrder, StudioCommand.FitControlSize, StudioCommand.MoveForward,
					StudioCommand.MoveBackward, StudioCommand.LinkParent, StudioCommand.UnlinkParent, StudioCommand.IndicateParent,
					StudioCommand.GotoObject, StudioCommand.ReturnFromObject, StudioCommand.FitToForm,
					StudioCommand.GenerateFormComponent, StudioCommand.GenerateControlsAccessor,
					StudioCommand.GenerateHTMLAll, StudioCommand.GenerateHTMLMetaData } )
				{
					addCommand( mcs, new CommandType( designerCommand ) );
				}
            }
        }

		void onQueryCancel( object sender, EventArgs e )
		{
			var item = ( OleMenuCommand )sender;
			// Cancel is enabled only while the visible tab is a forms presenter, so Escape
			// elsewhere keeps its normal meaning.
			item.Enabled = ( ( TorriMex.Studio.Program.TaskTabbedPresenter )EditorControl ).CurrentPresenter is TorriMex.Studio.Forms.IFormsTabbedPresenter;
		}

		/// <summary>
		/// In the normal editor, Escape first leaves a blocking designer behavior, then drops a
		/// picked toolbox item, and only when neither applies calls CheckAndClose. In the full task
		/// editor it just moves a forms tab back to its list.
		/// </summary>
		void onCancel( object sender, EventArgs e )
		{
			var designer = ( ( TorriMex.Studio.Program.TaskTabbedPresenter )EditorControl ).CurrentPresenter as IDesignerPresenter;
			if( designer != null && designer.DesignerHost != null )
			{
				if( !StudioEnvironment.EnvironmentItem.IsFullTaskEditor )
				{
					if( ! ExitBehavior( designer.DesignerHost ) )
					{
						// if a toolbox item is selected, discard it, otherwise close the the presenter
						if( ! UnselectToolboxItem( designer.DesignerHost ) )
						{
							CheckAndClose();
						}
					}
				}
				else
				{
					// in case front e presenter (the edit) has a focus and not the designer
					if( presenter.CurrentPresenter is TorriMex.Studio.Forms.IFormsTabbedPresenter )
					{
						( ( TorriMex.Studio.Forms.IFormsTabbedPresenter )presenter.CurrentPresenter ).MoveToList();
					}
				}
			}
		}

		/// <summary>
		/// Returns true when a toolbox item was picked for this designer host and has now been
		/// released with the cursor reset. Returns false when there is no toolbox service or no
		/// item picked, which lets onCancel go on to its next step.
		/// </summary>
		private bool UnselectToolboxItem( IDesignerHost designerHost )
		{
			IToolboxService toolboxService = ( IToolboxService )GetService( typeof ( IToolboxService ) );
			if( toolboxService != null )
			{
				ToolboxItem activeItem = toolboxService.GetSelectedToolboxItem( designerHost );
				if( activeItem != null )
				{
					//Releases the selected ToolboxItem in the ToolBox to the caller.
					toolboxService.SelectedToolboxItemUsed();
					//reset the cursor to default
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true only when the designer's current behavior is a DefaultBlockingBehavior,
		/// which is then exited. Any other behavior is left unchanged and the method returns false.
		/// </summary>
		private bool ExitBehavior( IDesignerHost designerHost )
		{
			var behaviourService = designerHost.GetService( typeof ( BehaviorService ) ) as BehaviorService;
			if ( behaviourService.CurrentBehavior is DefaultBlockingBehavior )
			{
				DefaultBlockingBehavior behaviour = ( DefaultBlockingBehavior )behaviourService.CurrentBehavior;
				behaviour.Exit();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called by onCancel as its last step. It does nothing here, and subclasses decide whether
		/// the pane closes.
		/// </summary>
		public virtual void CheckAndClose()
		{
		}

		void addCommand( IMenuCommandService mcs, CommandType command )
		{
			// Each command ID is placed in the studio command set GUID, and the same HandleCommand
			// and QueryCommandStatus pair serves every command registered here.
			var menuCommandID = new CommandID( Guids.guidMagicStudioCmdSet, ( int )command.ID );
			var menuCommand = new OleMenuCommand( HandleCommand, menuCommandID );
			menuCommand.BeforeQueryStatus += QueryCommandStatus;
			mcs.AddCommand( menuCommand );
		}

		protected override void QueryCommandStatus( object sender, EventArgs e )
		{
			var menuCmd = ( OleMenuCommand )sender;
			StudioCommand command = ( StudioCommand )menuCmd.CommandID.ID;
			switch( command )
			{
			// These commands are always shown and enabled while this pane is active.
			case StudioCommand.VsCmdIDPROPERTIESWINDOW:
			case StudioCommand.VsCmdIDRECORDEDIT:
			case StudioCommand.VsCmdIDFIND:
			case StudioCommand.VsCmdIDFINDTASK:
			case StudioCommand.VsCmdIDREPLACE:
			case StudioCommand.VsCmdIDREFERENCEWINDOW:
            case StudioCommand.VsCmdIDFILTEREDREFERENCEWINDOW:
            case StudioCommand.VsCmdIDOTHERWINDOW:
            case StudioCommand.VsCmdIDTASKEDITORTREEWINDOW:
            case StudioCommand.VsCmdIDCASERECORDEDIT:
			case StudioCommand.VsCmdIDCHOSETASK:
			case StudioCommand.VsCmdIDDATAVIEWPICKER:
			case StudioCommand.VsCmdIDEXPREDIT:
			{
				menuCmd.Visible = menuCmd.Enabled = true;
				break;
			}
			// I/O Devices is always shown but enabled only when the current task has an I/O
			// devices view.
			case StudioCommand.VsCmdIDIODEVICES:
			{
				menuCmd.Visible = true;
				menuCmd.Enabled = currentTask.HasIoDevicesView;
				break;
			}
			// IDs not listed above, such as the designer context commands, get their state from
			// the base pane.
			default:
			{
				base.QueryCommandStatus( sender, e );
				break;
			}
			}
		}

		protected override void OnQueryVSCommand( object sender, EventArgs e )
		{
			var menuCommand = ( OleMenuCommand )sender;
			// When no tab is current, neither branch runs and the command keeps whatever state it
			// had.
			if( presenter.CurrentPresenter != null )
			{
				// When the real presenter is a form designer, the designer decides the command's
				// visibility and check mark. The command is enabled only if it is visible and the
				// command handler can also run it as an external command wrapping this ID.
				IFormDesigner formDesigner = presenter.CurrentPresenter.RealPresenter as IFormDesigner;
				if( formDesigner != null )
				{
					bool visible = formDesigner.IsExternalCommandVisible( menuCommand.CommandID );
					menuCommand.Enabled = visible && commandHandler.CanExec( new CommandType( StudioCommand.CMD_IDEXTERNALCOMMAND, menuCommand.CommandID ), uiContext );
					menuCommand.Checked = ( bool )formDesigner.GetExternalCommandStatus( menuCommand.CommandID );
				}
				else
				{
					base.OnQueryVSCommand( sender, e );
				}
			}
		}

		void task_Refresh()
		{
			presenter.Refresh();
		}

		protected void RegisterEditorControlEventHandlers( UIElement element )
		{
			// Pairs with UnregisterEditorControlEventHandlers: each of these four subscriptions is
			// removed there.
			program.SelectionChanged += program_SelectionChanged;
			presenter.CurrentPresenterChanged += presenter_CurrentChanged;
			program.PropertyChanged += Program_PropertyChanged;
			package.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
		}

		protected override void UnregisterEditorControlEventHandlers( UIElement element )
		{
			base.UnregisterEditorControlEventHandlers( element );
			program.SelectionChanged -= program_SelectionChanged;
			presenter.CurrentPresenterChanged -= presenter_CurrentChanged;
			program.PropertyChanged -= Program_PropertyChanged;
			package.PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
		}

		void Program_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
			// A rename updates both the task tree window caption and this editor's caption.
			case "Name":
				//set task tree pane caption
				RefreshTaskTreePaneCaption();
				//set editor caption
				RefreshPaneCaption();
				break;
			case "IsReadOnly":
				documentOutline.SetReadOnly( program.IsReadOnly );
				break;
			}
		}

		/// <summary>
		/// Builds a designer for one form on the shared surface manager and wraps it in a screen.
		/// The pane's window frame is then added to the design surface's services so designer code
		/// can reach it. GetTaskViews passes this method to the task as a factory.
		/// </summary>
		protected TorriMex.Studio.Program.Forms.FormDesignerScreen CreateFormDesignerPresenter( TorriMex.Studio.Program.Forms.FormData formData )
		{
			var designer = new TorriMex.Studio.Designer.FormDesigner( hostSurfaceManager, new List<IDesignerComponentData>() { formData }, ( IMenuCommandService )GetService( typeof ( IMenuCommandService ) ) );
			var screen = new TorriMex.Studio.Program.Forms.FormDesignerScreen( designer );
			screen.SetChildControl( designer.HostControl );
			var windowFrame = GetService( typeof ( SVsWindowFrame ) ) as IVsWindowFrame;
			designer.HostControl.HostSurface.AddService( typeof ( IVsWindowFrame ), windowFrame );

			return screen;
		}

		/// <summary>
		/// Same steps as CreateFormDesignerPresenter, but for a list of I/O forms and with the I/O
		/// designer and screen types.
		/// </summary>
		protected TorriMex.Studio.Program.Forms.FormDesignerScreen CreateIOFormDesignerPresenter( List<TorriMex.Studio.Program.IOForms.IOForm> forms )
		{
			var designer = new TorriMex.Studio.Designer.IOFormDesigner( hostSurfaceManager, forms, ( IMenuCommandService )GetService( typeof ( IMenuCommandService ) ) );
			var screen = new TorriMex.Studio.Program.Forms.IOFormDesignerScreen( designer );
			screen.SetChildControl( designer.HostControl );
			var windowFrame = GetService( typeof ( SVsWindowFrame ) ) as IVsWindowFrame;
			designer.HostControl.HostSurface.AddService( typeof ( IVsWindowFrame ), windowFrame );

			return screen;
		}

		protected virtual void program_SelectionChanged( IList newSelection, bool forceRefresh )
		{
			// Only the first selected item counts, and an empty selection becomes null. For
			// example, selecting tasks A and B makes A current.
			var selectedTask = newSelection.Count > 0 ? ( TorriMex.Studio.Program.Task )newSelection[ 0 ] : null;
			// Presenters are rebuilt only when the task really changes, unless the caller forces
			// it.
			if( forceRefresh || currentTask != selectedTask )
			{
				SetCurrentTask( selectedTask );
			}
		}

		public IVsWindowFrame EditorFrame
		{
			get
			{
				return GetService( typeof ( SVsWindowFrame ) ) as IVsWindowFrame;
			}
		}

		/// <summary>
		/// Subclasses can return false to keep the existing tabs. The current tab is still
		/// activated in that case.
		/// </summary>
		protected virtual bool ShouldCreatePresenter( TorriMex.Studio.Program.TaskTabbedPresenter presenter )
		{
			return true;
		}

		void SetCurrentTask( TorriMex.Studio.Program.Task task )
		{
			currentTask = task;
			RefreshPaneCaption();
			if ( ShouldCreatePresenter( presenter ) )
			{
				if ( presenter != null )
				{
					// Sets the run target to the newly selected task. This happens only when tabs
					// already exist and the selection is not null.
					if ( task != null )
						ProjectManager.Instance.ExecutionManager.ProgramToRun = task.Isn;
					presenter.ClearPresenters();
				}
				if ( task != null )
				{
					taskViews = GetTaskViews( task );
				}
				else
				{
					// With no task, the tab list is empty, so the cleared presenter is left with
					// no tabs.
					taskViews = new List<TorriMex.Studio.Program.TaskView>();
				}

				// Adds one tab per view, keyed by its title. The view's factory creates the tab's
				// content.
				taskViews.ForEach( ( TorriMex.Studio.Program.TaskView view ) => presenter.SetPresenter( view.Title, view.CompositePresenterFactory ) );
			}
			if ( presenter.CurrentPresenter != null )
			{
				presenter.CurrentPresenter.Activate();
			}
		}

		/// <summary>
		/// Hands the task both designer factories, so form and I/O form views get screens built by
		/// this pane.
		/// </summary>
		protected virtual List<TorriMex.Studio.Program.TaskView> GetTaskViews( TorriMex.Studio.Program.Task task )
		{
			return task.GetViews( CreateFormDesignerPresenter, CreateIOFormDesignerPresenter );
		}

		/// <summary>
		/// Runs whenever the visible tab changes. It first clears toolbox model selections and
		/// sends the new designer host, or null, to the outline and the property grid.
		/// </summary>
		protected virtual void presenter_CurrentChanged( object sender, EventArgs e )
		{
			package.ToolBoxHelper.ResetSelectedModels();

			IDesignerHost host = null;
			IDesignerPresenter designerPresenter = presenter.CurrentPresenter as IDesignerPresenter;
			if( designerPresenter != null )
			{
				host = designerPresenter.DesignerHost;
			}
			documentOutline.SetDesignerHost( host );
			package.PropertyGridHelper.DesignerHost = host;

			//set documentOutLine and visibility of variable pane
			if( sender is TorriMex.Studio.Program.TaskTabbedPresenter && ( (TorriMex.Studio.Program.TaskTabbedPresenter )sender ).CurrentPresenter is TorriMex.Studio.Forms.IFormsTabbedPresenter )
			{
				var currentPresenter = ( (TorriMex.Studio.Forms.IFormsTabbedPresenter )( (TorriMex.Studio.Program.TaskTabbedPresenter )sender ).CurrentPresenter ).CurrentPresenter;

				if( currentPresenter is TorriMex.Studio.Program.Forms.FormDesignerScreen )
				{
					var formsDesignerScreen = ( TorriMex.Studio.Program.Forms.FormDesignerScreen )currentPresenter;
					// Makes this screen's surface the active one on the shared manager, so the
					// outline follows the form on screen.
					hostSurfaceManager.ActiveDesignSurface = (System.ComponentModel.Design.DesignSurface)((FormDesigner)formsDesignerScreen.FormDesigner).HostControl.HostSurface;
					documentOutline.SetSurface( hostSurfaceManager.ActiveDesignSurface as HostSurface );

					//maintain formdata in current task
					if( FormData != null )
					{
						FormData.RefreshFormDesigner -= FormData_RefreshFormDesigner;
					}

					// The form is taken from the first entry of the screen's forms list.
					FormData = formsDesignerScreen.FormsList[ 0 ].DesignerComponentPeer.ParentForm;
					FormData.RefreshFormDesigner += FormData_RefreshFormDesigner;

					// ForceVariablePaneRefresh is true here, but subclasses can skip forcing the
					// variable pane reload on every tab switch.
					RefreshVariablePane( ForceVariablePaneRefresh );
					RefreshModelPane();

					SetVariablesPaneListBoxVisibility( true );
					SetModelPaneListBoxVisibility( true );

					// Drag and Drop + Mobile Preview
					package.MobilePreviewPane.FormData = FormData;
					package.MobilePreviewPane.Refresh( true );
					return;
				}
			}

			// Hide the variables and models toolbox panes
			SetVariablesPaneListBoxVisibility( false );
			SetModelPaneListBoxVisibility( false );

			// Drag and Drop + Mobile Preview
			package.MobilePreviewPane.ShowContent( false );
		}

		private void FormData_RefreshFormDesigner( object sender, System.EventArgs e )
		{
			// Only value-change arguments are handled. Their new value is cast to a window type
			// and used to redraw the ancestor form designer and its selection. Any other arguments
			// are ignored.
			var args = e as ValueChangedEventArgs;
			if ( args != null )
			{
				package.AncestorFormManager.AncestorFormDisplayer.RefreshFormDesigner( null, (com.torrimex.util.WindowType)args.NewValue );
				package.AncestorFormManager.AncestorFormDisplayer.UpdateSelection();
			}
		}

		protected override UIElement GetEditorControl( string pszMkDocument )
		{
			// This is the only place presenter is assigned, and the same instance is returned as
			// the pane's editor control.
			presenter = new TaskTabbedPresenter();
			return presenter;
		}

		protected override void OnClose()
		{
			base.OnClose();

			// Clears the ancestor form display without the option the false flag turns off, and
			// only when a displayer exists.
			if( package.AncestorFormManager.AncestorFormDisplayer != null )
			{
				package.AncestorFormManager.AncestorFormDisplayer.CleanUp( false );
			}

			currentTask.Refresh -= task_Refresh;

			// hierarchy is null only if DisplayTaskTree never built it.
			if(hierarchy != null)
			{
				hierarchy.Dispose();
			}

			SetVariablesPaneListBoxVisibility( false );
			SetModelPaneListBoxVisibility( false );
		}

		/// <summary>
		/// Order matters: the form designer tab is disposed and the presenter's handlers are
		/// removed before tasks are unloaded and the program is taken out of the main component.
		/// The data-changed notice goes out only for a main program whose data is no longer valid.
		/// </summary>
		public void ClearTaskData()
		{
			if ( FormDesignerPresenter != null )
			{
				FormDesignerPresenter.Dispose();
			}

			presenter.UnregisterEventHandlers();

			Program.Task.UnloadAll();

			ProjectManager.Instance.MainComponent.CheckAndRemoveProgram( program.RootTask.TaskId.programIsn, program.IsDataValid, false );

			if ( program.IsMainProgram && !program.IsDataValid )
			{
				presenter.OnPresenterDataChanged( program.RootTask.GetDataChangeEventArgs() );
			}

			CleanUpTaskTreeAndPath( true );
		}

		/// <summary>
		/// Rebuilds the tree only when the program differs from the last one built. The pane takes
		/// ownership of the shared task tree window, its new hierarchy is swapped in, and the frame
		/// is shown. Failing to show throws through ErrorHandler.
		/// </summary>
		protected virtual void DisplayTaskTree( int prg )
		{
			int newProgram = prg;
			if ( oldPrg != newProgram )
			{
				var taskTreeWindow = package.TaskTreePane;
				taskTreeWindow.OwningPane = this;
				RefreshTaskTreePaneCaption();
				var taskTreeWindowFrame = taskTreeWindow.Frame as IVsWindowFrame;
				// The window's frame must be a window frame before any hierarchy is attached;
				// otherwise a COMException stops construction.
				if ( taskTreeWindowFrame == null )
						throw new COMException( "Can not create TaskTreeWindowPane" );

				taskVisualTreeManager = new TaskVisualTreeManager( program, this );
				taskVisualTreeManager.PresenterSelectionChanged += taskVisualTreeManager_PresenterDataChanged;
				taskVisualTreeManager.TaskPresenter = presenter;
				hierarchy = new TaskTreeHierarchy( taskTreeWindow.HierarchyWindow, program, taskVisualTreeManager );
				// Lets the tree commit pending edits: CommitChanges returns the result of
				// deactivating the presenter.
				hierarchy.CommitChangesDelegate = CommitChanges;
				taskTreeWindow.ReplaceHierarchy( hierarchy );
				// Recorded before Show so that a failing Show does not cause the tree to be
				// rebuilt for the same program on a later call.
				oldPrg = newProgram;
				ErrorHandler.ThrowOnFailure( taskTreeWindowFrame.Show() );
			}
		}

		/// <summary>
		/// Turns the tree manager's selection event into a one-item selection of the sender's task
		/// header. A sender that is not a TaskHeader is added as null.
		/// </summary>
		void taskVisualTreeManager_PresenterDataChanged( object sender, SelectionChangeEventArgs e )
		{
			var list = new List<TaskHeader>();
			list.Add( e.sender as TaskHeader );
			UpdateSelection( list );
		}

		/// <summary>
		/// The task tree window and panes are shared across editors, so each time this pane is
		/// activated it takes them back and reloads its current task.
		/// </summary>
		public override void OnActivate()
		{
			RefreshTaskTreePaneCaption();
			RefreshPaneCaption();
			currentTask.Reload();
			HandleTaskTreePaneInfo();
			if ( EditorControl != null )
				( ( TorriMex.Studio.Forms.PresenterBase )EditorControl ).Activate();
			ResetCutItem();
			// The variable and model lists stay visible only when the active forms tab is showing
			// a form designer screen, which matches presenter_CurrentChanged.
			if ( presenter.CurrentPresenter is IFormsTabbedPresenter &&
			     ( ( IFormsTabbedPresenter )( presenter.CurrentPresenter ) ).CurrentPresenter is TorriMex.Studio.Program.Forms.FormDesignerScreen )
			{
				SetVariablesPaneListBoxVisibility( true );
				SetModelPaneListBoxVisibility( true );
			}
			else
			{
				SetVariablesPaneListBoxVisibility( false );
				SetModelPaneListBoxVisibility( false );
			}
		}

		/// <summary>
		/// Points the shared task tree window back at this pane's hierarchy and marks this pane as
		/// its owner.
		/// </summary>
		protected virtual void HandleTaskTreePaneInfo()
		{
			package.TaskTreePane.ReplaceHierarchy( hierarchy );
			package.TaskTreePane.OwningPane = this;
		}

		protected virtual void ResetCutItem()
		{
			// Clears any cut state left in this pane's tree.
			hierarchy.ResetIsInCutState();
		}

		/// <summary>
		/// Copies the task tree window's own caption to its frame's owner caption.
		/// </summary>
		protected virtual void RefreshTaskTreePaneCaption()
		{
			var taskTreeWindow = package.TaskTreePane;
			(taskTreeWindow.Frame as IVsWindowFrame).SetProperty((int)__VSFPROPID.VSFPROPID_OwnerCaption,taskTreeWindow.Caption);
		}

		/// <summary>
		/// Shows the current task's display name as the editor frame's owner caption, or an empty
		/// caption when there is no current task.
		/// </summary>
		public void RefreshPaneCaption()
		{
			if ( EditorFrame != null )
			{
				EditorFrame.SetProperty( ( int )__VSFPROPID.VSFPROPID_OwnerCaption, currentTask == null ? "" : currentTask.DisplayName );
			}
		}

		internal int GetProgramIsn()
		{
			return program.Isn;
		}

		#region IVsToolboxUser Members
		/// <summary>
		/// A toolbox item is accepted only when the visible tab's real presenter is a form designer
		/// that supports the data object. Otherwise S_FALSE is returned.
		/// </summary>
		public int IsSupported( Microsoft.VisualStudio.OLE.Interop.IDataObject pDO )
		{
			if ( presenter.CurrentPresenter != null )
			{
				var formDesigner = presenter.CurrentPresenter.RealPresenter as IFormDesigner;
				if ( formDesigner != null && formDesigner.IsToolboxItemSupported( pDO ) )
				{
					return VSConstants.S_OK;
				}
			}
			return VSConstants.S_FALSE;
		}

		/// <summary>
		/// IVsToolboxUser.ItemPicked OLE interface implementation.
		/// </summary>
		public int ItemPicked( Microsoft.VisualStudio.OLE.Interop.IDataObject pDO )
		{
			return VSConstants.S_OK;
		}
		#endregion
		#region IStudioWindowFrame Members

		/// <summary>
		/// A change to document properties also refreshes the caption. Every change, that one
		/// included, is then passed to the base bindings.
		/// </summary>
		public override void RefreshWindowBindings( DataChangeEventArgs e )
		{
			CollectionDataChangeEventArgs args = e as CollectionDataChangeEventArgs;
			if ( args != null && args.CollectionIdentifier == DllObjectType.DocProperties )
			{
				RefreshPaneCaption();
			}
			base.RefreshWindowBindings( e );
		}
		#endregion  //IStudioWindowFrame Members
		#region IProvideActiveData Members

		/// <summary>
		/// The current task, not the whole program, is the pane's active data.
		/// </summary>
		public object GetActiveData()
		{
			return currentTask;
		}
		#endregion


		public void OpenExpressionEditor()
		{
			// Opens the expression editor modally for the current task, owned by the main VS
			// window. After it closes, bindings are refreshed with the task's data change
			// arguments.
			var exprEditor = new TorriMex.Studio.Program.Expressions.ExpressionEditorDialogBuilder().Build( currentTask, 0, ( IntPtr )ProjectManager.VsMainWindow, false );
			exprEditor.ShowDialog();
			RefreshWindowBindings( currentTask.GetDataChangeEventArgs() );
		}

		protected override void HandleCommand( object sender, EventArgs e )
		{
			var menuItem = ( MenuCommand )sender;
			StudioCommand command = ( StudioCommand )menuItem.CommandID.ID;
			switch( command )
			{
			case StudioCommand.VsCmdIDEXPREDIT:
			{
				OpenExpressionEditor();
				break;
			}
			case StudioCommand.VsCmdIDPROPERTIESWINDOW:
			{
				// Puts the current task's details in the selection so the properties window shows
				// them, then brings that window forward.
				List<object> selection = new List<object>();
				selection.Add( currentTask.TaskDetails );
				UpdateSelection( selection );
				ActivatePropertiesWindow();
				break;
			}
			case StudioCommand.VsCmdIDTASKEDITORTREEWINDOW:
			{
				IVsWindowFrame frame = package.TaskTreePane.Frame as IVsWindowFrame;
				frame.Show();
				break;
			}
			// The package's program context (HybridStudioPackage) reaches the pane of its program:
			// that editor is shown.
			case StudioCommand.ProgramContext:
			{
				// Reached when a ProgramContext command arrives for this pane's program. It brings
				// this editor to the front.
				ActivatePane();
				break;
			}
			default:
			{
				base.HandleCommand( sender, e );
				break;
			}
			}
		}

		/// <summary>
		/// Public entry point for another window to query this pane's command state through the
		/// same switch.
		/// </summary>
		public void QueryTaskCommandStatus( object sender, EventArgs e )
		{
			QueryCommandStatus( sender, e );
		}

		/// <summary>
		/// HandleCommand runs first. For the commands listed below, this pane is then activated, so
		/// the results show in this editor. For example, Find is handled by the base pane and then
		/// the editor gets focus.
		/// </summary>
		public void HandleTaskCommand( object sender, EventArgs e )
		{
			HandleCommand( sender, e );

			switch((StudioCommand)((MenuCommand)sender).CommandID.ID)
			{
				case StudioCommand.VsCmdIDRECORDEDIT:
				case StudioCommand.VsCmdIDFINDTASK:
				case StudioCommand.VsCmdIDFIND:
				case StudioCommand.VsCmdIDREPLACE:
                case StudioCommand.VsCmdIDDATAVIEWPICKER:
				case StudioCommand.VsCmdIDIODEVICES:
				case StudioCommand.VsCmdIDOTHERWINDOW:
					{
						ActivatePane();
					}
					break;
				default:
					break;
			}
		}


		#region Commands

		/// <summary>
		/// Returns whether the presenter could be deactivated; this is how the task tree commits
		/// pending edits.
		/// </summary>
		private bool CommitChanges()
		{
			return presenter.Deactivate();
		}

		protected virtual bool CommitCurrentEdit()
		{
			return presenter.CommitCurrentEdit();
		}

		protected virtual bool BeginEditOnCurrentEdit()
		{
			return presenter.BeginEditOnCurrentEdit();
		}

		#endregion

		#region Document Outline
		/// <summary>
		/// The document outline window is shared from the package. Its handle and command target
		/// are returned for every call.
		/// </summary>
		public int GetOutline( out IntPtr phwnd, out IOleCommandTarget ppCmdTarget )
		{
			phwnd = documentOutline.Handle;
			ppCmdTarget = documentOutline;
			return VSConstants.S_OK;
		}

		public int GetOutlineCaption( VSOUTLINECAPTION nCaptionType, out string pbstrCaption )
		{
			pbstrCaption = TorriMex.Studio.Properties.Resources.DocumentOutline_s;
			return VSConstants.S_OK;
		}

		public int OnOutlineStateChange( uint dwMask, uint dwState )
		{
			return VSConstants.S_OK;
		}

		public int ReleaseOutline( IntPtr hwnd, IOleCommandTarget pCmdTarget )
		{
			return VSConstants.S_OK;
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Navigation always points to the root task of the program, whatever task is current.
		/// </summary>
		protected override NavigationHintBase CreatePaneNavigation()
		{
			return new NavigateToProgramHint( program.RootTask.TaskHeader.Isn );
		}

		protected override void ExecuteChecker( ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints, bool checkToEnd )
		{
			// Checks only the current task through the presenter. checkToEnd is not passed on.
			presenter.ExecuteChecker( currentTask, currentResultsNode, navigationHints );
		}

		/// <summary>
		/// Checks the task with the given id, which may belong to another program. The lookup uses
		/// the main component, the hints start with this pane's program, and the results are
		/// collected under a new "root" node and then displayed.
		/// </summary>
		internal void ExecuteChecker( TaskId taskId )
		{
			var task2Check = ProjectManager.Instance.MainComponent.GetTaskIfExists( taskId );

			var navigationHints = new List<NavigationHintBase>();
			navigationHints.Add( CreatePaneNavigation() );

			ICheckerResultNode rootNode = new CheckerTreeNode( "root" );

			task2Check.Program.ExecuteChecker( task2Check, rootNode, navigationHints );

			DisplayCheckerTree( rootNode );
		}

		/// <summary>
		/// Reloads the shared variable toolbox for the current task. forceRefresh is passed through
		/// unchanged.
		/// </summary>
		public void RefreshVariablePane( bool forceRefresh )
		{
			package.VariableToolboxPane.RefreshPane( currentTask, forceRefresh );
		}

		private void SetVariablesPaneListBoxVisibility( bool visible )
		{
			package.VariableToolboxPane.SetListboxVisibility( visible );
		}

		/// <summary>
		/// Fills the model toolbox from the last form chosen in presenter_CurrentChanged, which is
		/// null until a form designer tab has been shown.
		/// </summary>
		public void RefreshModelPane()
		{
			package.ModelToolboxPane.RefreshPane( FormData );
		}

		private void SetModelPaneListBoxVisibility( bool visible )
		{
			package.ModelToolboxPane.SetListboxVisibility( visible );
		}

		/// <summary>
		/// Does nothing here; subclasses can add work to run when navigation targets this pane.
		/// </summary>
		public virtual void OnNavigatingToPane()
		{
		}

		#region FormDesignerDataTransfer

		/// <summary>
		/// Returns null when there is no form designer tab for the current task's form title.
		/// </summary>
		public IDesignerHost GetFormDesignerHost()
		{
			IDesignerHost host = null;
			if ( FormDesignerPresenter != null )
			{
				host = ( ( IDesignerPresenter )FormDesignerPresenter ).DesignerHost;
			}
			return host;
		}

		/// <summary>
		/// Returns the first component the designer's selection service lists, or null when nothing
		/// is selected. For example, with three controls selected, only the first one enumerated is
		/// returned.
		/// </summary>
		public object GetSelectedItemOnFormDesignerHost()
		{
			var designerSelectionService = ( ISelectionService )GetFormDesignerHost().GetService( typeof ( ISelectionService ) );
			if ( designerSelectionService.SelectionCount > 0 )
			{
				var designerSelectionEnumerator = designerSelectionService.GetSelectedComponents().GetEnumerator();
				designerSelectionEnumerator.MoveNext();
				return designerSelectionEnumerator.Current;
			}
			return null;
		}
		#endregion
	}

}
