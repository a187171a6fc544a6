/*
 * Bridges a native studio DLL and a Visual Studio package. The constructor hands the DLL function
 * pointers to this object's callbacks, which the DLL calls to open the form editor and dialogs,
 * invalidate cached data, navigate, run find-and-replace and generate web output. Callbacks move
 * onto the package's studio dispatcher: Invoke when the caller needs the result, BeginInvoke when
 * a modal dialog runs later. Static fields remember the program, subtask and form last opened and
 * decide when data must be resynchronized. A stack of VisualStudioWindowInfo entries records the
 * open window type; open paths push an entry and close paths pop it. Dialog outcomes go back to
 * the DLL as queued actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using ObneLio.HybridStudio.Navigation;
using ObneLio.HybridStudio.IntegrationDialogs;
using TorriMex.Studio;
using TorriMex.Studio.ApplicationProperties;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Helpers;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using EnvDTE;
using EnvDTE80;
using System.IO;
using System.Reflection;
using TorriMex.Common.Forms;
using TorriMex.Common;
using System.Windows.Forms;
using TorriMex.Common.Utils;
using System.Windows.Controls;
using com.torrimex.win32;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.Program.CustomValidators;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using System.Xml.Linq;
using TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication;
using TorriMex.Studio.Program.WebClientGenerator;
using System.Threading.Tasks;
using com.torrimex.util;

namespace ObneLio.HybridStudio.Bridge
{
	// Inside the namespace, so that they win over the namespace ObneLio.HybridStudio.Program.
	using Task = TorriMex.Studio.Program.Task;
	using Program = TorriMex.Studio.Program.Program;

	/// <summary>
	/// Holds the callbacks that the native DLL invokes. Most of the state is static, so it is
	/// shared by every instance and is readable by other code through the public static properties.
	/// </summary>
	public class HybridStudioConnector
	{
		/// <summary>
		/// Cursor position saved by SaveAndMoveCursor before navigation and put back by
		/// RestoreCursor once navigation returns.
		/// </summary>
		public System.Windows.Point SaveCursorPosBeforeOpenVs;
		private static log4net.ILog log =
				log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Keeps the callback delegates reachable while this object lives. The DLL holds only raw
		/// function pointers made from them, and those pointers would dangle if the delegates were
		/// garbage collected.
		/// </summary>
		private Delegate[] delegateArray_PreventGarbageCollation;
		/// <summary>
		/// The window kind recorded on the top entry of the window-info stack. None means no editor
		/// is open, and OpenTaskEditor only proceeds in that state.
		/// </summary>
		public enum WindowOpenType
		{
			None,
			FormEditor,
			ExpressionEditor,
			VariablePickList,
			WebGenerationSettingScreen,
			WebGenerateWebApplicationScreen,
			CustomPropertiesEditor,
			VerifyWebEnvironment,
			WebModuleProperties
		};
		/// <summary>
		/// Hints collected by NavigateTo and BuildFormNavigationHints and turned into a path by
		/// DoExecuteNavigation. They are cleared after navigation, when an editor closes and when a
		/// program's data is cleared.
		/// </summary>
		private System.Collections.Generic.List<TorriMex.Studio.Navigation.NavigationHintBase> LastNavigationHints = new List<TorriMex.Studio.Navigation.NavigationHintBase>();

		/// <summary>
		/// Set once by the HybridStudioIsLoaded callback. It is auto-reset, so each Set releases
		/// exactly one WaitOne caller.
		/// </summary>
		public AutoResetEvent waitForOldStudioToLoad = new AutoResetEvent(false);
		/// <summary>
		/// Lets OpenIntegrationDialogWindow block only until the dispatcher has created the dialog.
		/// ShowDialog itself does not return until the dialog closes.
		/// </summary>
		private AutoResetEvent waitForIntegrationDialogToOpen = new System.Threading.AutoResetEvent(false);

		private HybridStudioPackage Package
		{
			get;
			set;
		}

		/// <summary>
		/// ISN of the program last opened in Visual Studio, or 0 after ClearProgramData. Incoming
		/// ISNs are compared with it to detect a program change, which forces a data sync.
		/// </summary>
		public static int LastProgramIsnInVS { get; set; }

		/// <summary>
		/// Subtask last opened. Together with LastProgramIsnInVS it drives
		/// TaskIntendsToOpenInFormDesigner and IsFormOpened, and decides whether PrepareTaskPath
		/// reuses the saved editor path.
		/// </summary>
		public static int LastSubTaskIsnInVS { get; set; }

		public static bool IsLastFormIsRichClient { get; set; }

		/// <summary>
		/// Task the editor was opened from (currentTaskIsn). It differs from LastSubTaskIsnInVS
		/// when a form is zoomed from a parent task.
		/// </summary>
		public static int ZoomedTaskIsnInVS { get; set; }

		/// <summary>
		/// Starts true in the static constructor. OpenTaskEditor and OpenExpressionEditor recompute
		/// it from the ISN comparisons, and OpenTaskEditor forces it back to true when it finishes.
		/// </summary>
		public static bool TaskChanged { get; set; }

		/// <summary>
		/// True for the whole of OpenTaskEditor. The close callbacks return false while it is set,
		/// so a close cannot interleave with an open.
		/// </summary>
		public static bool FormOpenningInProgress { get; set; }

		/// <summary>
		/// True for the duration of CloseTaskEditor, so a reentrant close returns false instead of
		/// closing twice.
		/// </summary>
		public static bool FormClosingInProgress { get; set; }

		/// <summary>
		/// True while the parameterless ExecuteNavigation waits for the path to finish. Close
		/// callbacks refuse to run during that time.
		/// </summary>
		public static bool NavigationInProgress { get; set; }

		/// <summary>
		/// Set when NavigateTo starts collecting hints and cleared when navigation ends or an
		/// editor opens or closes. NewStudioIsBusy reports it to the DLL.
		/// </summary>
		public static bool NavigationStartTheCreateNavigationPath { get; set; }

		/// <summary>
		/// Form ISN shown in the form designer. ClearProgramData resets it to 0, so the next open
		/// counts as a form change.
		/// </summary>
		public static int InitFormIsnInFormDesigner { get; set; }

		/// <summary>
		/// Class number of the open form. A value greater than 0 selects the IOForms collection and
		/// its title; 0 selects the display forms.
		/// </summary>
		public static ushort FormReportNumber { get; set; }

		public static int FormModelType { get; set; }

		/// <summary>
		/// True only for the duration of the Package.CloseWindow call in ClearProgramData.
		/// </summary>
		public static bool OKToCloseProgramPane { get; set; }

		/// <summary>
		/// Set by the NotifyStudioIsTerminating callback and never reset by this class.
		/// </summary>
		public bool StudioIsTerminating { get; private set; }

		/// <summary>
		/// Task path captured by RestoreTaskPath when a Visual Studio session ends. PrepareTaskPath
		/// restores it when the same program and subtask are reopened, and ClearProgramData clears
		/// it.
		/// </summary>
		public TaskPath LastTaskEditorPanePath { get; set; }

		#region Integration - Studio Dll Calls

		/// <summary>
		/// Registration happens during construction, so the native DLL can reach this object's
		/// callbacks as soon as the constructor has run.
		/// </summary>
		public HybridStudioConnector(HybridStudioPackage package)
		{
			this.Package = package;
			RegisterFormEditorCallbacks();
			log.Debug("HybridStudioConnector start connection");

			StudioIsTerminating = false;
		}

		/// <summary>
		/// Allocates an unmanaged block of delegateCnt pointer-sized slots and writes each
		/// delegate's native function pointer into it in order. For example, three delegates on a
		/// 64-bit process give a 24-byte block with slots at offsets 0, 8 and 16. The caller owns
		/// the block and must release it with Marshal.FreeHGlobal. delegateCnt must not exceed
		/// delegateArray.Length.
		/// </summary>
		public IntPtr DelegatesToIntPtr(int delegateCnt, params Delegate[]
				delegateArray)
		{
			IntPtr pUpdateParamForExpEditor = IntPtr.Zero;
			pUpdateParamForExpEditor = Marshal.AllocHGlobal(delegateCnt *
					Marshal.SizeOf(typeof(
					IntPtr)));
			IntPtr tmpPointer = pUpdateParamForExpEditor;
			for(int i = 0; i < delegateCnt; ++i, tmpPointer +=
					Marshal.SizeOf(typeof(IntPtr)))
				Marshal.WriteIntPtr(tmpPointer, Marshal.
						GetFunctionPointerForDelegate(
						delegateArray[i]));
			return pUpdateParamForExpEditor;
		}

		public void RegisterFormEditorCallbacks()
		{
			// The DLL receives only a count and an array of pointers, so it can tell callbacks
			// apart only by their position. Reordering or removing entries changes which method
			// each slot calls.
			Delegate[] delegateArray = new Delegate[]
					{
						new StudioDllWrapper.CloseStudioCallback(CloseStudio),
						new StudioDllWrapper.CloseConnectionsToStudioCallback(CloseConnectionsToStudio),
						new StudioDllWrapper.OpenProjectCallback(OpenProject),
						new StudioDllWrapper.CloseProjectCallback(CloseProject),
						new StudioDllWrapper.OpenCRFIntegrationPaneCallback(OpenCRFIntegrationPane),
						new StudioDllWrapper.SetExpressionEditorWindowOpenCallback(SetExpressionEditorWindowOpen),
						new StudioDllWrapper.OpenTaskEditorCallback(OpenTaskEditor),
						new StudioDllWrapper.OpenVSPickListDialogCallback(OpenSelectVariableDialog),
						new StudioDllWrapper.CloseTaskEditorCallback(CloseTaskEditor),
						new StudioDllWrapper.CloseExpressionEditorCallback(CloseExpressionEditor),
						new StudioDllWrapper.CloseCustomPropertiesEditorCallback(CloseDialogWindow),
						new StudioDllWrapper.HybridStudioIsLoaded(HybridStudioIsLoaded),
						new StudioDllWrapper.ActivateVSWindow(ActivateVSWindow),
						new StudioDllWrapper.InvalidateTaskCollection(InvalidateTaskCollection),
						new StudioDllWrapper.InvalidateCollection(InvalidateCollection),
						new StudioDllWrapper.InvalidateItem(InvalidateItem),
						new StudioDllWrapper.ClearProgramDataCallback(ClearProgramData),
						new StudioDllWrapper.RefreshTaskNameCallback(RefreshTaskName),
						new StudioDllWrapper.RefreshTaskDataAndPaneCallback(RefreshTaskDataAndPane),
						new StudioDllWrapper.CloseProgramCallback(CloseProgram),
						new StudioDllWrapper.IsModalWindowOpenCallback(IsModalWindowOpen),
						new StudioDllWrapper.NewStudioIsBusyCallback(NewStudioIsBusy),
						new StudioDllWrapper.IsProgramOpenedCallback(IsProgramOpened),
						new StudioDllWrapper.IsFormOpenedCallback(IsFormOpened),
						new StudioDllWrapper.NavigateCallback(NavigateTo),
						new StudioDllWrapper.ExecuteNavigationCallback(ExecuteNavigation),
						new StudioDllWrapper.HandleCrfOperationCallback(HandleCrfOperation),
						new StudioDllWrapper.OpenMessageBoxCallback(OpenMessageBox),
						new StudioDllWrapper.DisplayMessageOnStatusBarCallback(DisplayMessageOnStatusBar),
						new StudioDllWrapper.OpenExpressionEditorCallback(OpenExpressionEditor),
						new StudioDllWrapper.OpenCustomPropertiesEditorCallback(OpenCustomPropertiesEditor),
						new StudioDllWrapper.GenerateWebFormComponentCallback(GenerateWebFormComponent),
						new StudioDllWrapper.OpenWebGenerationSettingsCallback(OpenWebGenerationSettings),
						new StudioDllWrapper.OpenWebModulePropertiesCallback(OpenWebModuleProperties),
						new StudioDllWrapper.GenerateWebApplicationCallback(GenerateWebApplication),
						new StudioDllWrapper.GetDefaultWebThemeCallback(GetDefaultWebTheme),

						new StudioDllWrapper.CloseIntegrationDialogWindowCallback(CloseIntegrationDialogWindow),
						new StudioDllWrapper.OpenIntegrationDialogWindowCallback(OpenIntegrationDialogWindow),
            new StudioDllWrapper.SetCurrentProgramHasBeenModifyCallback(SetCurrentProgramHasBeenModify),
						new StudioDllWrapper.ClearAndRefreshCurrentPropListCallback(clearAndRefreshCurrentPropList),

						new StudioDllWrapper.VerifyWebEnvironmentCallback(VerifyWebEnvironment),
						new StudioDllWrapper.OpenInVisualCodeCallback(OnOpenInVisualCode),

						new StudioDllWrapper.GenerateSmartUXPrerequisites(GenerateSmartUXPrerequisite),
						new StudioDllWrapper.DeleteSmartUXMetadata(DeleteSmartUXMetadata),
						new StudioDllWrapper.GenerateConfigFile(GenerateConfigFile),
						new Action(NotifyStudioIsTerminating)
					};
			// Stored in a field so the delegates outlive this method; the function pointers stay
			// valid only while the delegates are alive.
			this.delegateArray_PreventGarbageCollation = delegateArray;

			IntPtr pDelegates   = DelegatesToIntPtr(delegateArray.Length, delegateArray);

			StudioDllWrapper.Instance.RegisterCallbacks(
					com.torrimex.util.CallbackType.CALLBACK_TYPE_STUDIO,
					delegateArray.Length, pDelegates);
			// Frees the temporary pointer array after registration; the delegates themselves stay
			// referenced through the field.
			Marshal.FreeHGlobal(pDelegates);
		}

		/// <summary>
		/// Removes the studio-type callback registration from the DLL. The delegates remain
		/// referenced until this object is collected.
		/// </summary>
		public void UnRegisterFormEditorCallbacks()
		{
			StudioDllWrapper.Instance.UnRegisterCallbacks(CallbackType.CALLBACK_TYPE_STUDIO);
		}

		private void HybridStudioIsLoaded()
		{
			// Releases the thread waiting for the native studio to load, or the next thread that
			// starts waiting.
			this.waitForOldStudioToLoad.Set();
		}

		private void NotifyStudioIsTerminating()
		{
			StudioIsTerminating = true;
		}

		public Task CurrentTaskBeforeOpenFormDesigner { get; set; }

		/// <summary>
		/// Returns the recorded designer form ISN only for the task last opened in Visual Studio;
		/// any other task gets form 1. For example, with program 5 and subtask 3 recorded, task 5/3
		/// gets InitFormIsnInFormDesigner and task 5/4 gets 1.
		/// </summary>
		public static int InitFormIsnInFormDesignerForTask(TorriMex.Studio.Program.Task task)
		{
			if (TaskIntendsToOpenInFormDesigner(task.TaskId.programIsn, task.TaskId.subtaskIsn))
			{
				return InitFormIsnInFormDesigner;
			}
			return 1;
		}

		public static bool TaskIntendsToOpenInFormDesigner(int programIsn, int subtaskIsn)
		{
			return programIsn == LastProgramIsnInVS && subtaskIsn == LastSubTaskIsnInVS;
		}

		private void PrepareOpenIntegrationPanes()
		{
			// Identifies the CRF integration pane to the DLL by its hash code, then runs
			// ExecuteMagicSizeStatus.
			StudioDllWrapper.Instance.PrepareOpenIntegrationPanes(Package.CRFIntegrationPane.GetHashCode());
			StudioDllWrapper.Instance.ExecuteMagicSizeStatus();
		}

		/// <summary>
		/// Opens the form editor when the DLL asks for it. The method runs on the calling thread,
		/// but its work happens in blocking dispatcher calls. The first call hides the editor pane
		/// when data or form changes. The second syncs data, records the new IDs, saves the DLL
		/// state at the zoom-from task, moves to the owning task and starts navigation. The finally
		/// block waits for navigation before restoring panes. A classNumber of 0 means a display
		/// form; a value above 0 means a report form.
		/// </summary>
		private void OpenTaskEditor(int programIsn, int currentTaskIsn, int taskIsn, int formIsn, ushort classNumber, bool isReadOnly,
				bool isRichClient, bool isMobileDesignMode, bool needToSyncData)
		{
			// Only one Visual Studio window may be open at a time. If the top stack entry shows
			// any window, the request is ignored and nothing is pushed.
			if (CurrentVisualStudioWindowInfo.WindowOpen != WindowOpenType.None)
				return;
			// The new entry's WindowOpen is set to FormEditor below, and CloseTaskEditor pops the
			// entry when the close is not cancelled.
			PushVisualStudioWindowInfo();
			FormOpenningInProgress = true;
			NavigationStartTheCreateNavigationPath = false;
			Program currentPrg = null;
			string ErrorMessage = null;
			log.Debug("OpenTaskEditor");
			// For display forms the form ISNs are compared; for report forms the class numbers are
			// compared. For example, classNumber 0 with formIsn 2 while InitFormIsnInFormDesigner
			// is 1 gives true.
			bool formChange = (classNumber == 0 && (InitFormIsnInFormDesigner != formIsn)) || (classNumber > 0 && (classNumber != FormReportNumber));
			// Display forms compare taskIsn with the last subtask, while report forms compare the
			// zoom-from task instead.
			bool subtaskChange = (classNumber == 0 && LastSubTaskIsnInVS != taskIsn)
					|| (classNumber > 0 && (ZoomedTaskIsnInVS != currentTaskIsn));
			bool programChange = LastProgramIsnInVS != programIsn;
			// The last term is true only for classNumber 0 while FormReportNumber is not 0, that
			// is, when switching from a report form to a display form.
			TaskChanged = programChange || subtaskChange || (classNumber == 0 && (classNumber != FormReportNumber));
			// A new program or subtask always forces a sync, whatever the caller passed.
			if (programChange || subtaskChange)
			{
				needToSyncData = true;
			}
			// Signalled by the final pulse step of the navigation path, or by the catch below if
			// anything throws.
			AutoResetEvent waitForOpenTaskEditorCompletedStep = new AutoResetEvent(false);
			try
			{
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.FormEditor;
				HybridStudioConnector.IsLastFormIsRichClient = isRichClient;
				Package.StudioCurrentDispatcher.Invoke(
						new Action(
								() =>
								{
									// This first dispatcher call runs at Send priority, ahead of
									// other queued work, and before ShowMainWindow.
									if (needToSyncData || formChange)
									{
										Package.GetEditorPane(typeof(EditorPaneBase), out var editorpane);
										if (editorpane != null)
										{
											editorpane.EditorControl.Visibility = Visibility.Hidden;
										}
									}
								}
								),
						DispatcherPriority.Send);
				Package.ShowMainWindow();
				Package.StudioCurrentDispatcher.Invoke(
						new Action(
								() =>
								{
									int formHash = Package.CRFIntegrationPane.GetHashCode();
									PrepareTaskPath(programIsn, taskIsn);
									bool found = false;
									// When found comes back true the sync is skipped for this
									// program, even if a program or subtask change forced it
									// above.
									currentPrg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(programIsn, ref found);
									if (found)
									{
										needToSyncData = false;
									}
									// At this point path points to the zoom-from task
									// (currentTaskIsn). It is used for the sync and for the first
									// move.
									TaskPath path = GetTaskPath(currentTaskIsn, currentPrg);
									SynchronizationDataContext(programIsn, needToSyncData, path);

									// The new identities are recorded before navigation, so later
									// callbacks and the hint builders compare against them.
									LastProgramIsnInVS = programIsn;
									LastSubTaskIsnInVS = taskIsn;
									ZoomedTaskIsnInVS = currentTaskIsn;
									InitFormIsnInFormDesigner = formIsn;
									FormReportNumber = classNumber;
									ProjectManager.Instance.ZoomedFromParentTaskForm = taskIsn != currentTaskIsn;
									ProjectManager.Instance.IsReadOnly = isReadOnly;
									UpdateMobileDesignMode(isMobileDesignMode);
									currentPrg.IsReadOnly = isReadOnly;
									// Whenever a program other than the main program (ISN 1) is
									// opened, the main program is made read-only.
									if (programIsn != 1)
									{
										ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(1).IsReadOnly = true;
									}

									log.Debug("Navigating to subtask on program " + currentPrg);
									// The first move goes to the zoom-from task. Its DLL state is
									// saved by task handle, and DoCloseTaskEditor later drops or
									// restores that state depending on the save answer.
									currentPrg.MoveToTask(path, false);

									this.CurrentTaskBeforeOpenFormDesigner = ProjectManager.Instance.MainComponent.CurrentTask;
									StudioDllWrapper.Instance.StateSave(this.CurrentTaskBeforeOpenFormDesigner.Handle, true);

									// Then moves on to the task that owns the form.
									path = GetTaskPath(taskIsn, currentPrg);
									log.Debug("Navigating to programIsn = " + currentPrg + "   IsnSubTask = " + taskIsn);
									currentPrg.MoveToTask(path, false);

									// Ancestor form lists apply only to display forms. An
									// AncestorFormInformationException is kept and shown after
									// navigation instead of aborting the open.
									if (classNumber == 0)
									{
										try {
											Package.AncestorFormManager.PopulateAncestorFormListAndSetSelection(LastProgramIsnInVS, LastSubTaskIsnInVS, InitFormIsnInFormDesigner);
										} catch (AncestorFormInformationException e) {
											ErrorMessage = e.Message;
										}
									}

									// Builds hints for the program, the subtask and, outside the
									// full task editor, the forms tab, then runs them. The last
									// step of the path signals the wait object.
									BuildFormNavigationHints(programIsn, taskIsn);
									ExecuteNavigation(waitForOpenTaskEditorCompletedStep, DispatcherPriority.Render);
								}),
						DispatcherPriority.Render);
			}
			catch
			{
				waitForOpenTaskEditorCompletedStep.Set();
				throw;
			}
			finally
			{
				// This wait runs in finally so the close-up steps always follow navigation. If the
				// dispatcher action threw, the catch above signals the event so this call returns.
				waitForOpenTaskEditorCompletedStep.WaitOne();

				// Runs on the calling thread, between the end of navigation and the final
				// dispatcher call.
				PrepareOpenIntegrationPanes();

				Package.StudioCurrentDispatcher.Invoke(
						new Action(
							() =>
							{
								if (!String.IsNullOrEmpty(ErrorMessage)) {
									MgMessageBox.Show(ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
								}

								Package.RestoreFloatingWindowsState();
								StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(false);
								Package.MobilePreviewPane.Refresh(false);
								// Clears the dirty flag so the save prompt in CloseTaskEditor,
								// which checks isDirty, reflects only changes made after the
								// editor opened.
								currentPrg.RemoveDirty();
								SyncIntegrationPanesWhileOpenVS();
								PrepareOpenedPane(ProjectManager.Instance.MainComponent.CurrentTask);
							}),
						DispatcherPriority.Render);
				FormOpenningInProgress = false;
				// Forced to true when opening finishes, whatever value was computed at the start.
				TaskChanged = true;
			}
		}

		/// <summary>
		/// Returns false without doing anything while a generation is running. Otherwise it returns
		/// true, because generation errors are reported in a message box rather than through the
		/// result. The native arrays hold formsCount ints each and are copied into managed arrays
		/// before the dispatcher call.
		/// </summary>
		bool GenerateWebFormComponent(int programIsn, int parkedTaskIsn, IntPtr taskIsns, IntPtr formIsns, int formsCount, bool needToSyncData, bool generateControlsAccessorOnly)
		{
			bool success = true;

			if (RunAngularProcess.GenerationInProgress)
			{
				success = false;
			}
			else {
				WebGenerationFormValidation webGenFormValidation = new WebGenerationFormValidation(RunAngularProcess.FormAndModuleGenerationUsingSmartUXOptions.Form);

				RunAngularProcess.Init(webGenFormValidation);

				int[] formIsnsArray = new int[formsCount];
				MarshalObject.IntPtrToArray(formIsns, formIsnsArray);

				int[] taskIsnsArray = new int[formsCount];
				MarshalObject.IntPtrToArray(taskIsns, taskIsnsArray);

				Package.StudioCurrentDispatcher.Invoke(
						new Action(
							() =>
							{
								// Nothing runs if the metadata directory cannot be ensured.
								// Otherwise it is emptied first, so JSON left by an earlier run
								// cannot mix with the new output.
								if (WriteJsonToFile.EnsureDirectoryExists(webGenFormValidation.GetMetaDataDirectory()))
								{
									try
									{
										WriteJsonToFile.EmptyDirectory(webGenFormValidation.GetMetaDataDirectory());

										if (needToSyncData)
										{
											SynchronizationDataContextOfProgram(programIsn, Package);
										}

										// Reuses the saved editor task path when the parked task
										// is the one last opened. RestoreTaskPath in the finally
										// block puts the earlier path back.
										PrepareTaskPath(programIsn, parkedTaskIsn);

										if (RunAngularProcess.ConfirmOutputPathCreation())
										{
											WebGenerationFormValidation prepareJson = new WebGenerationFormValidation(RunAngularProcess.FormAndModuleGenerationUsingSmartUXOptions.Form);
											
											// Only the requested program is generated, limited to
											// the task and form ISNs passed in.
											List<int> listToGenerate = new List<int>() { programIsn };

											ProgramsJsonGenerator programsJsonGenerator = new ProgramsJsonGenerator(listToGenerate, prepareJson);

											if (programsJsonGenerator.Build(taskIsnsArray, formIsnsArray))
											{
												GenerateWebApplicationViewModel generateViewModel = null;

												GenerationData generationData = new GenerationData(programsJsonGenerator.Modules);

												PrepareAngularConfigFile.BuildProcessConfigFile(generateViewModel, generationData, generateControlsAccessorOnly, prepareJson);

												//Create Project folder if not exists
												Tuple<bool, bool, bool> projectData = RunAngularProcess.EnsureProjectExists(prepareJson.GetMetaDataDirectory());

												// Item1 and Item2 of the tuple returned by
												// EnsureProjectExists; Item3 is not read.
												// CompleteGeneration runs only when both are false.
												bool isExisting = projectData.Item1;
												bool isNodeMissing = projectData.Item2;

												RunAngularProcess.RunComponentGenerator();
												RunAngularProcess.WriteGenerationLogFile();

												if (!isExisting && !isNodeMissing)
												{
													RunAngularProcess.CompleteGeneration();
												}


											}
										}

									}
									catch (Exception e)
									{
										MgMessageBox.Show(e.Message, Resources.Errors_s, MessageBoxButton.OK,
												MessageBoxImage.Error, MessageBoxResult.OK);
									}
									finally
									{
										RestoreTaskPath();
										// Cleared in the finally block, even after an exception,
										// so the next request is not refused by the check at the
										// top.
										RunAngularProcess.GenerationInProgress = false;
									}
								}
							}
						), DispatcherPriority.Send);

			} 
			return success;
		}

		/// <summary>
		/// Builds the TaskPath that leads to the task with this ISN inside prg, using the by-ISN
		/// strategy.
		/// </summary>
		TaskPath GetTaskPath(int taskIsn, Program prg)
		{
			CreateTaskPathByIsn taskPathStrategy = new CreateTaskPathByIsn(taskIsn);
			return taskPathStrategy.CreateTaskPath(prg);
		}

		/// <summary>
		/// Saves the current project task path on the top stack entry. When the same program and
		/// subtask are reopened, it also switches to the path left at the last close. It must be
		/// paired with RestoreTaskPath, which reads and clears that backup.
		/// </summary>
		private void PrepareTaskPath(int programIsn, int taskIsn)
		{
			//Backup task path
			CurrentVisualStudioWindowInfo.TaskPathBeforeVSOpened = new TaskPath(ProjectManager.Instance.TaskPath);

			// For example, after closing program 5 at subtask 3, reopening 5/3 brings back
			// LastTaskEditorPanePath, while opening 5/4 keeps the current path.
			if (LastProgramIsnInVS == programIsn && LastSubTaskIsnInVS == taskIsn && LastTaskEditorPanePath != null)
			{
				ProjectManager.Instance.TaskPath = LastTaskEditorPanePath;
			}
		}

		/// <summary>
		/// First remembers where the session ended, for the next PrepareTaskPath, then restores the
		/// path saved before opening. The backup lives on the current stack entry, so the editor
		/// callbacks call this before PopVisualStudioWindowInfo.
		/// </summary>
		private void RestoreTaskPath()
		{
			//Store task path - Form or program when VS exit to give priorty to floating window
			LastTaskEditorPanePath = new TaskPath(ProjectManager.Instance.TaskPath);

			//Restore task path
			if (CurrentVisualStudioWindowInfo.TaskPathBeforeVSOpened != null)
			{
				// The backup is consumed, so a second call leaves the path as it is.
				ProjectManager.Instance.TaskPath = CurrentVisualStudioWindowInfo.TaskPathBeforeVSOpened;
				CurrentVisualStudioWindowInfo.TaskPathBeforeVSOpened = null;
			}
		}

		private void UpdateMobileDesignMode(bool isMobileDesignMode)
		{
			// The menu is rebuilt only when the mode actually flips.
			bool needToChangeMode = ProjectManager.Instance.IsMobileDesignMode != isMobileDesignMode;
			ProjectManager.Instance.IsMobileDesignMode = isMobileDesignMode;
			if (needToChangeMode)
			{
				Package.UpdateMenu();
			}
		}

		/// <summary>
		/// Refreshes the caption of the editor pane for the task's program and reinitializes the
		/// variable toolbox if it is visible. Outside the full task editor it also moves focus to
		/// the form.
		/// </summary>
		private void PrepareOpenedPane(Task task)
		{
			IVsWindowFrame frame;
			HybridTaskEditorPane editorPane = Package.GetEditorPaneBase(new ProgramMatcher(task.TaskId.programIsn).match, out frame) as HybridTaskEditorPane;
			editorPane.RefreshPaneCaption();

			if (Package.VariableToolboxPane.window.Visible)
			{
				Package.VariableToolboxPane.InitVariablesToolboxPane();
			}

			if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				editorPane.SetFocusOnForm();
			}
		}

		/// <summary>
		/// Returns null when a dialog is open or when called from a thread other than the studio
		/// dispatcher; only the same-thread path returns the commit result. From another thread it
		/// posts the commit to the dispatcher and waits on the shared lock object, which
		/// EnsurePropertyGridChangesAreCommited pulses when it is done.
		/// </summary>
		bool? CheckValidation()
		{
			// Check validation 
			bool? result = null;
			if (!MainWindowHelper.IsDialogWindowOpended)
			{
				if (Dispatcher.CurrentDispatcher == Package.StudioCurrentDispatcher)
				{
					result = EnsurePropertyGridChangesAreCommited();
				}
				else
				{
					// The lock is taken before BeginInvoke, so the pulse cannot arrive before
					// Wait. The dispatcher-side commit has to acquire the same lock to pulse, and
					// it can do that only after Monitor.Wait releases it.
					lock (TorriMex.Studio.Property.PropertiesPresenters.UIService.PropertyGridIValidation)
					{
						Package.StudioCurrentDispatcher.BeginInvoke(
								new Action(
										() =>
										{
											EnsurePropertyGridChangesAreCommited();
										}),
								DispatcherPriority.Render);
						Monitor.Wait(TorriMex.Studio.Property.PropertiesPresenters.UIService.PropertyGridIValidation);
					}
				}
			}
			return result;
		}
		#endregion

		#region Integration - Callbacks

		/// <summary>
		/// Closes without forcing a cancel; exitWithCancel is false.
		/// </summary>
		internal bool CloseTaskEditor(bool displayConfirmationBox = false)
		{
			return CloseTaskEditor(displayConfirmationBox, false);
		}

		/// <summary>
		/// Returns true when nothing is open or the editor closed. It returns false when opening or
		/// navigation is in progress, a capture was just released, validation fails, a dialog is
		/// open or the user cancels. With exitWithCancel the answer is forced to No, so changes are
		/// discarded and the saved DLL state is restored.
		/// </summary>
		internal bool CloseTaskEditor(bool displayConfirmationBox, bool exitWithCancel)
		{
			if (CurrentVisualStudioWindowInfo.WindowOpen == WindowOpenType.None)
			{
				return true;
			}
			if (FormClosingInProgress)
			{
				return false;
			}
			bool result = true;
			FormClosingInProgress = true;
			if (!exitWithCancel)
			{
				// When CaptureJustReleased is true, result becomes false, the whole close branch
				// below is skipped and the method returns false.
				result = !CaptureTracker.Instance.CaptureJustReleased; // if capture tracker not just released continue
																	   // otherwize we'll try and close without asking if they what to save
			}
			// While an open or a navigation is running, the closing flag is undone and the close
			// is refused.
			if (FormOpenningInProgress || NavigationInProgress)
			{
				FormClosingInProgress = false;
				return false;
			}
			bool isFormClosed = false;
			log.Debug("CloseTaskEditor");
			if (!MainWindowHelper.IsDialogWindowOpended && result)
			{
				var checkValidationResult = CheckValidation();
				// Only an explicit false from validation stops the close. A null result (dialog
				// open, or called from another thread) lets it continue.
				if (checkValidationResult.HasValue && !checkValidationResult.Value)
				{
					FormClosingInProgress = false;
					return isFormClosed;
				}
				if (!MainWindowHelper.IsDialogWindowOpended)
				{
					// Yes (save) is the default answer, and DoCloseTaskEditor receives it when no
					// confirmation box is requested or the program is clean.
					MessageBoxResult MessageBoxResult = MessageBoxResult.Yes;
					if (exitWithCancel)
					{
						MessageBoxResult = MessageBoxResult.No;
					}
					Package.StudioCurrentDispatcher.Invoke(
						new Action(() =>
						{
							var currentPrg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(LastProgramIsnInVS);
							if (displayConfirmationBox)
							{
								if (currentPrg.isDirty)
								{
									// If user make some changes then ask if they want to save changes
									MessageBoxResult = MgMessageBox.ConfirmationBoxYesNoCancel(Resources.ConfirmSaveChanges_s,
											MessageBoxResult.Yes);
								}
							}

							// On Cancel the editor stays open, and both WindowOpen and the stack
							// entry are kept.
							if (MessageBoxResult != MessageBoxResult.Cancel)
							{
								IVsWindowFrame frame;
								HybridTaskEditorPane editorPane = Package.GetEditorPaneBase(new ProgramMatcher(currentPrg.Isn).match, out frame) as HybridTaskEditorPane;
								if (editorPane != null)
								{
									// If the pending edit cannot be committed, its bindings are
									// cleared so the edit is dropped instead of blocking the
									// close.
									if (!editorPane.presenter.CurrentPresenter.CommitCurrentEdit())
									{
										editorPane.presenter.ClearBindings();
									}
								}

								Package.SaveFloatingWindowsState();

								DoCloseTaskEditor(MessageBoxResult, currentPrg);

								isFormClosed = true;
							}
							if (isFormClosed)
							{
								Package.AncestorFormManager.AncestorFormDisplayer.CleanUp(true);

								CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
								RestoreTaskPath();
							}
						}),
						DispatcherPriority.Render);
					// The steps from here on run on the calling thread, after the dispatcher call
					// has returned.
					if (MessageBoxResult != MessageBoxResult.Cancel)
					{
						Package.HideMainWindow();
						Package.ToolBoxHelper.ResetSelectedModels();
					}
					Package.AncestorFormManager.CurrentSelectedAncestorForm = 0;
					// Forwards any message deferred in MainWindowHelper.HybridSendMessage to the
					// DLL, but only when the editor actually closed. The deferred message is
					// discarded in every case.
					HandelGotoDestinationIfNeeded(MessageBoxResult, isFormClosed);
					if (MessageBoxResult != MessageBoxResult.Cancel)
					{
						if (TorriMex.Studio.Environment.StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
						{
							// In full task editor mode, closing the form also closes the whole
							// program.
							CloseProgram(LastProgramIsnInVS);
						}
						// The entry is popped only when the close was not cancelled, because a
						// cancelled close keeps the entry for the editor that is still open.
						PopVisualStudioWindowInfo();
						NavigationStartTheCreateNavigationPath = false;
					}
					FormClosingInProgress = false;
					return isFormClosed;
				}
			}
			FormClosingInProgress = false;
			return false;
		}

		/// <summary>
		/// Sends the deferred message when the dialog was not cancelled and the window closed, then
		/// clears the message in every case, so it is never sent twice.
		/// </summary>
		private void HandelGotoDestinationIfNeeded(MessageBoxResult messageBoxResult,
				bool isFormClosed)
		{
			if (messageBoxResult != MessageBoxResult.Cancel)
			{
				if (isFormClosed && MainWindowHelper.HybridSendMessage != null)
				{
					StudioDllWrapper.Instance.
							SendMessageToOldStudio(
							MainWindowHelper.HybridSendMessage.Msg,
							MainWindowHelper.HybridSendMessage.wParam,
							MainWindowHelper.HybridSendMessage.lParam);
				}

			}
			MainWindowHelper.HybridSendMessage = null;
		}

		/// <summary>
		/// On Yes, the program is saved if it was dirty (in full task editor mode only), and the
		/// DLL state saved at open is dropped. On No, that state is restored and the program data
		/// is cleared. Cancel never reaches this method. In every case the pre-designer state is
		/// restored, the toolbox selection and filter are cleared, the panes resync and
		/// ACT_USER_ACT_20 is queued.
		/// </summary>
		private void DoCloseTaskEditor(MessageBoxResult MessageBoxResult, Program prg)
		{
			// Captured before RemoveDirty so the save decision still sees the dirty state.
			bool dirtyState = prg.isDirty;
			prg.RemoveDirty();
			if (MessageBoxResult == MessageBoxResult.Yes)
			{
				if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor &&
						dirtyState)
				{
					prg.Save();
				}
				StudioDllWrapper.Instance.StateDrop(CurrentTaskBeforeOpenFormDesigner.Handle);
			}
			else if (MessageBoxResult == MessageBoxResult.No)
			{
				StudioDllWrapper.Instance.StateRestore(CurrentTaskBeforeOpenFormDesigner.Handle);
				ClearProgramData(LastProgramIsnInVS, false);
			}

			StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(true);

			((IToolboxService)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IToolboxService))).SetSelectedToolboxItem(null);

			//remove filter from VariableToolboxPane
			Package.VariableToolboxPane.ClearFilter();

			SyncIntegrationPanesWhileCloseVS();

			StudioDllWrapper.Instance.PutActionToQueue((int)MgAction.ACT_USER_ACT_20, 0);
			LastNavigationHints.Clear();
			ClearControlsSelection(prg.Isn);
		}

		/// <summary>
		/// Marks the integration panes as hosted in Visual Studio in the DLL before syncing the
		/// checker and CRF panes, then refreshes the size status.
		/// </summary>
		private void SyncIntegrationPanesWhileOpenVS()
		{
			StudioDllWrapper.Instance.SetIntegrationPaneOnVSWindow(true);
			Studio.VSIntegration.IntegrationScreens.IntegrationPane.SyncIntegrationPaneWhileOpenVS(Package.CheckerIntegrationPane);
			Studio.VSIntegration.IntegrationScreens.IntegrationPane.SyncIntegrationPaneWhileOpenVS(Package.CRFIntegrationPane);
			StudioDllWrapper.Instance.ExecuteMagicSizeStatus();
		}

		/// <summary>
		/// Mirror image of the open sync: the panes are synced back first, and only then is the DLL
		/// flag cleared.
		/// </summary>
		private void SyncIntegrationPanesWhileCloseVS()
		{
			Studio.VSIntegration.IntegrationScreens.IntegrationPane.SyncIntegrationPanesWhileCloseVS();
			StudioDllWrapper.Instance.SetIntegrationPaneOnVSWindow(false);
			StudioDllWrapper.Instance.ExecuteMagicSizeStatus();
		}

		/// <summary>
		/// Disposes the form designer presenter of the program's editor pane when one exists.
		/// </summary>
		private void DisposeFormDesigner(Program program)
		{
			IVsWindowFrame frame;
			HybridTaskEditorPane editorPane = Package.GetEditorPaneBase(new ProgramMatcher(program.Isn).match, out frame) as HybridTaskEditorPane;
			if (editorPane.FormDesignerPresenter != null)
			{
				editorPane.FormDesignerPresenter.Dispose();
			}
		}

		/// <summary>
		/// Unselects every control in the program's pane and turns the document outline's filter
		/// box back to its watermark. Programs without a pane are skipped.
		/// </summary>
		private void ClearControlsSelection(int progIsn)
		{
			IVsWindowFrame frame;
			HybridTaskEditorPane editorPane = Package.GetEditorPaneBase(new ProgramMatcher(progIsn).match, out frame) as HybridTaskEditorPane;
			if (editorPane != null)
			{
				editorPane.UnSelectAll();
				editorPane.documentOutline.toolStripTextBox.WaterMark = true;
			}
		}

		/// <summary>
		/// Commits pending property-grid edits when a grid item is selected and no dialog is open,
		/// and returns true when nothing needed committing. It pulses the shared lock in every
		/// case, so a thread waiting in CheckValidation wakes even when nothing was committed.
		/// </summary>
		private bool EnsurePropertyGridChangesAreCommited()
		{
			bool isCommited = true;
			TorriMex.Studio.Helpers.PackagePropertyGridHelper propHelper = Package.PropertyGridHelper;
			if (propHelper.PropertyGrid.SelectedGridItem != null && !MainWindowHelper.IsDialogWindowOpended)
			{
				isCommited = TorriMex.Studio.Helpers.PackagePropertyGridHelper.EnsurePendingChangesCommitted(propHelper.PropertyGrid);
			}
			lock (TorriMex.Studio.Property.PropertiesPresenters.UIService.PropertyGridIValidation)
			{
				Monitor.Pulse(TorriMex.Studio.Property.PropertiesPresenters.UIService.PropertyGridIValidation);
			}
			return isCommited;
		}

		/// <summary>
		/// Returns true when the expression editor is not the open window. It returns false while
		/// opening or navigating, or when it cannot act: a message box is open, a capture was just
		/// released, or the dialog count is not exactly one. Otherwise it forces a commit of the
		/// focused edit and cancels the dialog as if Escape were pressed. Invoke blocks until the
		/// Background-priority work has run.
		/// </summary>
		internal bool CloseExpressionEditor()
		{
			if (CurrentVisualStudioWindowInfo.WindowOpen != WindowOpenType.ExpressionEditor)
			{
				return true;
			}
			if (FormOpenningInProgress || NavigationInProgress)
			{
				return false;
			}
			bool isExpressionEditorClosed = false;
			log.Debug("CloseExpressionEditor");
			if (!MainWindowHelper.IsMessageBoxOpended && !CaptureTracker.Instance.CaptureJustReleased && DialogWindow.Count == 1)
			{
				Package.StudioCurrentDispatcher.Invoke(
					new Action(() =>
					{
						// The single open dialog must host an ExpressionEditorPresenter; the casts
						// throw otherwise.
						Studio.VSIntegration.Expressions.ExpressionEditorPresenter expressionEditor =
								(Studio.VSIntegration.Expressions.ExpressionEditorPresenter)((DialogContentProviderWrapper)((FrameworkElement)DialogWindow.Current).DataContext).ContentPresenter;
						expressionEditor.ForceCommitEditAlthoughControlNotInFocus = true;
						CommonCommands.CancelCommand.Execute(CloseDialogType.Escape, expressionEditor);
						isExpressionEditorClosed = true;
						HandelGotoDestinationIfNeeded(MessageBoxResult.OK, true);
					}),
				DispatcherPriority.Background);
			}
			return isExpressionEditorClosed;
		}

		/// <summary>
		/// Same pattern as CloseExpressionEditor, applied to the custom properties and custom
		/// validators dialogs, whose presenter must implement IFindAndReplacePresenter.
		/// </summary>
		internal bool CloseDialogWindow()
		{
			if (!CustomPropertiesListDialog.CustomerPropertiesListDialogOpened
				&& !CustomValidatorsListDialog.CustomValidatorsListDialogOpened
				&& CurrentVisualStudioWindowInfo.WindowOpen != WindowOpenType.CustomPropertiesEditor)
			{
				return true;
			}
			if(FormOpenningInProgress || NavigationInProgress)
			{
				return false;
			}
			bool isDialogClosed = false;
			log.Debug("Close dialog");
			if (!MainWindowHelper.IsMessageBoxOpended && !CaptureTracker.Instance.CaptureJustReleased && DialogWindow.Count == 1)
			{
				Package.StudioCurrentDispatcher.Invoke(
					new Action  (() =>
					{
						IFindAndReplacePresenter replacePresenter = (IFindAndReplacePresenter)((DialogContentProviderWrapper)((FrameworkElement)DialogWindow.Current).DataContext).ContentPresenter;
						replacePresenter.SetForceCommitEditAlthoughControlNotInFocus(true);
						
						CommonCommands.CancelCommand.Execute(CloseDialogType.Escape, replacePresenter as IInputElement);
						isDialogClosed = true;
						HandelGotoDestinationIfNeeded(MessageBoxResult.OK, true);
					}),
				DispatcherPriority.Background);
			}
			return isDialogClosed;
		}

		/// <summary>
		/// Posted with BeginInvoke, so the DLL call returns at once. The modal dialog then runs on
		/// the dispatcher, and its outcome reaches the DLL only through the queued action.
		/// </summary>
		private void OpenWebModuleProperties(int folderIsn)
		{
			Package.StudioCurrentDispatcher.BeginInvoke(new Action(() =>
			{
				PushVisualStudioWindowInfo();
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.WebModuleProperties;
				MgAction action = MgAction.ACT_USER_ACT_20;
				ProjectManager.Instance.IsReadOnly = false;
				var result = WebCommonUtil.OpenWebModuleProperties((IntPtr)ProjectManager.VsMainWindow, folderIsn);
				// A null dialog result (closed without an answer) counts as a cancel and queues
				// ACT_USER_ACT_20; only true queues ACT_USER_ACT_19.
				if (result ?? false)
				{
					action = MgAction.ACT_USER_ACT_19;
				}
				StudioDllWrapper.Instance.FocuseOnOldStudio();
				StudioDllWrapper.Instance.PutActionToQueue((int)action, 0);
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
				PopVisualStudioWindowInfo();
			}));
		}

		/// <summary>
		/// The settings dialog opens only when at least one theme is loaded. With no themes, an
		/// error naming the theme config file is shown and ACT_USER_ACT_20 is queued.
		/// </summary>
		private void OpenWebGenerationSettings()
		{
			Package.StudioCurrentDispatcher.BeginInvoke(new Action(() =>
			{
				PushVisualStudioWindowInfo();
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.WebGenerationSettingScreen;
				MgAction action = MgAction.ACT_USER_ACT_20;
				bool? result = null;
				if (WebGenerationSettingsViewModel.ThemeInfoCollection.Count > 0)
				{
					ProjectManager.Instance.IsReadOnly = false;
					result = WebCommonUtil.OpenWebGenerationSettings((IntPtr)ProjectManager.VsMainWindow);
				}
				else
				{
					MgMessageBox.Show(Resources.ThemeConfigFileLoadFailErrorMsg_s + " " + WebCommonUtil.GetThemeConfigFilePath(),
							Resources.CaptionError_s, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
							System.Windows.MessageBoxResult.OK);
				}
				if (result ?? false)
				{
					action = MgAction.ACT_USER_ACT_19;
				}
				StudioDllWrapper.Instance.FocuseOnOldStudio();
				StudioDllWrapper.Instance.PutActionToQueue((int)action, 0);
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
				PopVisualStudioWindowInfo();
			}));
		}

		/// <summary>
		/// Runs the check on the dispatcher and always queues ACT_USER_ACT_22, with no result to
		/// report.
		/// </summary>
		private void VerifyWebEnvironment()
		{
			Package.StudioCurrentDispatcher.BeginInvoke(new Action(() =>
			{
				PushVisualStudioWindowInfo();
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.VerifyWebEnvironment;
				WebCommonUtil.VerifyWebEnvironment();
				StudioDllWrapper.Instance.FocuseOnOldStudio();
				StudioDllWrapper.Instance.PutActionToQueue((int)MgAction.ACT_USER_ACT_22, 0);
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
				PopVisualStudioWindowInfo();
			}));
		}

		/// <summary>
		/// Runs synchronously on the dispatcher. For programs above 1 it syncs if asked, records
		/// the program and subtask, moves to the task, looks up the display form by ISN and
		/// restores the task path; for program 1, formData stays null. On failure, a NUL-terminated
		/// string in the default encoding is written to output, and at most 2048 bytes are copied.
		/// </summary>
		private bool OnOpenInVisualCode(int programIsn, int taskIsn, int formIsn, bool needToSyncData, IntPtr output)
		{
			bool res = true;
			Package.StudioCurrentDispatcher.Invoke(() =>
			{
				FormData formData = null;
				string textToCopy;
				if (programIsn > 1)
				{
					if (needToSyncData)
					{
						SynchronizationDataContextOfProgram(programIsn, Package);
					}

					// These writes change LastProgramIsnInVS and LastSubTaskIsnInVS, which later
					// callbacks use to detect changes.
					LastProgramIsnInVS = programIsn;
					LastSubTaskIsnInVS = taskIsn;

					PrepareTaskPath(programIsn, taskIsn);

					Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(programIsn);

					TaskPath path = GetTaskPath(taskIsn, prg);

					prg.MoveToTask(path, false);
					formData = (FormData)ProjectManager.Instance.MainComponent.GetTaskIfExists(new TaskId(programIsn, taskIsn, ProjectManager.Instance.MainComponent.ComponentGlobalIsn)).DisplayForms.
							DataElementCollection.ByIsn(formIsn);

					RestoreTaskPath();
				}

				// Open is still called when formData is null, as it is for program 1.
				res = OpenInVisualCode.Open(formData, out textToCopy);

				//====== IMPORTANT: DO NOT MODIFY THIS STRING like this: "NoMainProgFormAsHtml_s"
				if (res && programIsn == 1)
				{
					res = false;
					textToCopy = Resources.NoMainProgFormAsHtml_s;
				}

				if (!res)
				{
					// Copy the string to the unmanaged memory.
					byte[] textToCopyAsBytes = Encoding.Default.GetBytes(textToCopy + '\0');
					Marshal.Copy(textToCopyAsBytes, 0, output,
							Math.Min(textToCopyAsBytes.Length, 2048));
				}
			});
			return res;
		}

		private string GetDefaultWebTheme()
		{
			// The first loaded theme is the default; the method returns null when no themes are
			// loaded.
			if (WebGenerationSettingsViewModel.ThemeInfoCollection.Count <= 0) return null;

			return WebGenerationSettingsViewModel.ThemeInfoCollection[0].Name;
		}

		/// <summary>
		/// Writes the process config file for all programs with an empty module list, using Form
		/// generation options. Nothing happens if the metadata directory cannot be ensured.
		/// </summary>
		private void GenerateConfigFile()
		{
			SmartUXFormValidation smartUXFormValidation = new SmartUXFormValidation(RunAngularProcess.FormAndModuleGenerationUsingSmartUXOptions.Form);

			//Create build.json file if not exists
			if (WriteJsonToFile.EnsureDirectoryExists(smartUXFormValidation.GetMetaDataDirectory()))
			{
				GenerateWebApplicationViewModel generateViewModel = new GenerateWebApplicationViewModel();
				generateViewModel.CreateRouteMap = false;
				generateViewModel.IsCopyImages = true;
				generateViewModel.IsCreateRoutingFromMenu = false;
				generateViewModel.SelectedProgramType = ProgramType.All;

				GenerationData generationData = new GenerationData(new List<PrepareAngularConfigFile.WebModuleItem>());
				PrepareAngularConfigFile.BuildProcessConfigFile(generateViewModel, generationData, false, smartUXFormValidation);
			}
		}

		/// <summary>
		/// Deletes the JSON metadata of a program's forms and prunes folders left empty, then
		/// recurses into each nested task. Entries whose isDuplicate is not null are skipped
		/// together with their whole subtree.
		/// </summary>
		private void DeleteMetadataDir(ProgramInformation prgInformation, int generationOperation)
		{
			SmartUXFormValidation smartUXFormValidation = new SmartUXFormValidation(generationOperation);

			if (prgInformation != null && prgInformation.isDuplicate == null) {
				List<ProgramInformation> taskList = prgInformation.tasks;
				List<FormInformation> formList = prgInformation.forms;

				if (formList != null) {
					for (int i = 0; i < formList.Count; i++) {
						// formId may contain '/' separators, which become folders under the
						// metadata directory. For example, formId a/b/c gives the file a/b/c.json
						// and the segments a, b and c.json.
						string metaDataFile = formList[i].formId + ".json";
						string[] splitJsonPath = metaDataFile.Split('/');
						string path = smartUXFormValidation.GetMetaDataDirectory() + "\\" + metaDataFile;

						if (File.Exists(path)) {
							File.Delete(path);
						}

						string directory = smartUXFormValidation.GetMetaDataDirectory();
						// With more than two segments the walk starts under the first segment and
						// checks each later folder from the top down. For a/b/c.json it deletes
						// a\b if empty, then a if that left it empty. The last segment names the
						// file, so it never matches a folder.
						if (splitJsonPath.Length > 2) {
							directory = directory + "\\" + splitJsonPath[0];
						}
						for (int j = 1; j < splitJsonPath.Length; j++) {
							string iFolderPath = directory + "\\" + splitJsonPath[j];
							// MoveNext returning false means the folder has no files or subfolders
							// at all.
							if (Directory.Exists(iFolderPath) && !Directory.EnumerateFileSystemEntries(iFolderPath).GetEnumerator().MoveNext()) {
								Directory.Delete(iFolderPath);
							}
							if (splitJsonPath.Length > 2 && Directory.Exists(directory) && !Directory.EnumerateFileSystemEntries(directory).GetEnumerator().MoveNext()) {
								Directory.Delete(directory);
							}
							directory = iFolderPath;
						}
					}
				}

				if (taskList != null) {
					for (int i = 0; i < taskList.Count; i++) {
						DeleteMetadataDir(taskList[i], generationOperation);
					}
				}
			}
		}

		/// <summary>
		/// A count of 0 means all web client programs. Each program found in the program-list JSON
		/// has its metadata deleted and, when program-list serialization applies, is removed from
		/// the list. If that removal returns another program, that program's metadata is deleted
		/// and regenerated with Form options. The method always returns true.
		/// </summary>
		private bool DeleteSmartUXMetadata(IntPtr selectedProgramsIsn, int selectedProgramsCount, int generationOperation)
		{
			int[] selectedProgramsIsnArray = null;
			
			if (selectedProgramsCount > 0)
			{
				selectedProgramsIsnArray = new int[selectedProgramsCount];
				MarshalObject.IntPtrToArray(selectedProgramsIsn, selectedProgramsIsnArray);
			}
			else
			{
				List<int> ListOfwebclientprogs= WebCommonUtil.GetAllWebclientProgramsISNs();
				selectedProgramsIsnArray = new int[ListOfwebclientprogs.Count()];
				selectedProgramsIsnArray = ListOfwebclientprogs.ToArray();
			}

			foreach (int selectedProgram in selectedProgramsIsnArray)
			{
				SmartUXFormValidation smartUxValidation = new SmartUXFormValidation(generationOperation);
				ProgramsListJsonGenerator prgListGenerator = new ProgramsListJsonGenerator(smartUxValidation.GetMetaDataDirectory());
				ProgramInformation prgInfo = prgListGenerator.ReadProgramFromProgramListJsonFile(selectedProgram);
				if (prgInfo != null)
				{
					DeleteMetadataDir(prgInfo, generationOperation);

					//=============== Update programList.json
					if (smartUxValidation.SerializeProgramList())
					{
						// The flag is true only when the operation is not RunTime and the entry is
						// not a duplicate.
						ProgramInformation newPrgInfo = prgListGenerator.RemoveProgramFromProgramListJsonFile(prgInfo, (generationOperation != RunAngularProcess.FormAndModuleGenerationUsingSmartUXOptions.RunTime && (prgInfo.isDuplicate == null)));
						if (newPrgInfo != null)
						{
							// A one-element unmanaged array, read back by
							// GenerateSmartUXPrerequisite with a count of 1.
							IntPtr newPrgIsn = MarshalObject.ArrayToIntPtr(new int[] { newPrgInfo.isnPrg });

							DeleteMetadataDir(newPrgInfo, generationOperation);
							GenerateSmartUXPrerequisite(newPrgIsn, 1, RunAngularProcess.FormAndModuleGenerationUsingSmartUXOptions.Form);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs generation synchronously on the dispatcher and returns its success; any exception
		/// becomes false. Execution properties are generated in the DLL only when the validation
		/// says config files apply.
		/// </summary>
		bool GenerateSmartUXPrerequisite(IntPtr selectedProgramsIsn, int selectedProgramsCount, int GenerationOperation)
		{
			bool success = false;

			GenerateWebApplicationViewModel viewModel;
			int[] selectedProgramsIsnArray;
			List<PrepareAngularConfigFile.WebModuleItem> webModuleItems = null;

			viewModel = new GenerateWebApplicationViewModel();
			viewModel.CreateRouteMap = false;
			viewModel.IsCopyImages = true;
			viewModel.IsCreateRoutingFromMenu = false;
			viewModel.SelectedProgramType = ProgramType.Selected;

			selectedProgramsIsnArray = null;
			// A count of zero switches the view model to all web client programs, replacing the
			// Selected type set above.
			if (selectedProgramsCount > 0)
			{
				selectedProgramsIsnArray = new int[selectedProgramsCount];
				MarshalObject.IntPtrToArray(selectedProgramsIsn, selectedProgramsIsnArray);
				viewModel.SelectedProgramsIsnCollection = selectedProgramsIsnArray.ToList();
			}
			else {
				viewModel.SelectedProgramType = ProgramType.All;
			}

			Package.StudioCurrentDispatcher.Invoke(new Action(() => {
				try {
					SmartUXFormValidation smartUXFormValidation = new SmartUXFormValidation(GenerationOperation);
					success = RunAngularProcess.GenerateWebApplication(viewModel, smartUXFormValidation, out webModuleItems);

					if (smartUXFormValidation.GenerateConfigFiles())
					{
						StudioDllWrapper.Instance.GenerateExecutionPropertiesForWebClient(smartUXFormValidation.GetMetaDataDirectory());
					}
				}
				catch (Exception) {
					success = false;
				}
			}), DispatcherPriority.Render);
			return success;
		}

		void GenerateWebApplication(IntPtr selectedProgramsIsn, int selectedProgramsCount)
		{
			// A count of 0 leaves the array null, and the null is passed to the presenter.
			int[] selectedprogramsIsnArray = null;

			if (selectedProgramsCount > 0)
			{
				selectedprogramsIsnArray = new int[selectedProgramsCount];
				MarshalObject.IntPtrToArray(selectedProgramsIsn, selectedprogramsIsnArray);
			}
            // Posted with BeginInvoke. A confirmed dialog queues ACT_USER_ACT_19 and anything else
            // queues ACT_USER_ACT_20. Focus returns to the old studio only on cancel, and only
            // outside the full task editor.
            Package.StudioCurrentDispatcher.BeginInvoke(new Action(() =>
            {
                PushVisualStudioWindowInfo();
                CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.WebGenerateWebApplicationScreen;
                MgAction action = MgAction.ACT_USER_ACT_20;
                ProjectManager.Instance.IsReadOnly = false;

                GenerateWebApplicationPresenter webGenPresenter = new GenerateWebApplicationPresenter (selectedprogramsIsnArray);
                webGenPresenter.Title = Resources.GenerateWebApplication_s;
                webGenPresenter.ContentPresenter = webGenPresenter;
                webGenPresenter.PreferredSize = new System.Windows.Size(395, 355);

                bool? result = new DialogWindow(webGenPresenter, ProjectManager.VsMainWindow, false, WindowStyle.None).ShowDialog();
                if (result ?? false)
                {
                    action = MgAction.ACT_USER_ACT_19;
                }
                if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor && action == MgAction.ACT_USER_ACT_20)
                {
                    StudioDllWrapper.Instance.FocuseOnOldStudio();
                }
                StudioDllWrapper.Instance.PutActionToQueue((int)action, 0);
                CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
                PopVisualStudioWindowInfo();
            }));
        }
        
		/// <summary>
		/// Follows the same outline as OpenExpressionEditor but shows the custom properties
		/// selection dialog, built from the int read at expIdx. On OK it queues ACT_USER_ACT_19,
		/// and when the editor is not read-only it also stores the selected item as the form's
		/// user-expression property.
		/// </summary>
		private void OpenCustomPropertiesEditor(IntPtr expIdx, int programIsn, int taskIsn,int formIsn, bool isReadOnly, bool needToSyncData)
		{
			Program currentPrg = null;
			log.Debug("OpenCustomPropertiesEditor");
			Package.StudioCurrentDispatcher.BeginInvoke(
			new Action(() =>
			{
				NavigationStartTheCreateNavigationPath = false;
				PushVisualStudioWindowInfo();
				PrepareTaskPath(programIsn, taskIsn);
				// Taken after PrepareTaskPath, so it may already be the saved editor path. It is
				// put back after the dialog, before RestoreTaskPath restores the backup made
				// before opening.
				TaskPath previousTaskPath = new TaskPath(ProjectManager.Instance.TaskPath);
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.CustomPropertiesEditor;
				currentPrg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(programIsn);
				StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(false);
				TaskPath path = GetTaskPath(taskIsn, currentPrg);
				// No sync is done here in full task editor mode.
				if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
				{
					SynchronizationDataContext(programIsn, needToSyncData, path);
				}
				StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(false);
				LastProgramIsnInVS = programIsn;
				LastSubTaskIsnInVS = taskIsn;
				ProjectManager.Instance.IsReadOnly = isReadOnly;
				ProjectManager.Instance.IsForExpressionEditorOnly = true;
				log.Debug("Navigating to subtask on program " + currentPrg);
				currentPrg.MoveToTask(path, false);

				Task task = ProjectManager.Instance.MainComponent.CurrentTask;
				int value = Marshal.ReadInt32(expIdx);
				log.Debug("Navigating to user properties editor in " + task);
				MgAction action = MgAction.ACT_USER_ACT_20;
				currentPrg.RemoveDirty();

                ISelectionDialog dialog = new SelectCustomPropertiesDialogBuilder(value, task, formIsn, IntPtr.Zero).Build();

                if (dialog != null)
                {
                    bool? dialogResult = dialog.ShowDialog();
                    if (dialogResult == true)
                    {
                        if (!isReadOnly)
                        {
                            FormData formData = (FormData)task.DisplayForms.DataElementCollection.GetObjectByIsn(formIsn);
                            object selectedItem = dialog.SelectedItem;
                            formData.PropList.SetPropertyValue(TorriMex.Studio.Property.PropType.PROP_TYPE_USER_EXPRESSION, selectedItem);
                        }

                        action = MgAction.ACT_USER_ACT_19;
                    }
                }

                ProjectManager.Instance.IsForExpressionEditorOnly = false;
				ProjectManager.Instance.TaskPath = previousTaskPath;
				StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(true);
				// Focus returns to the old studio only outside the full task editor and while no
				// integration dialog is showing.
				if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor && currentIntegrationDialogWindow == null)
				{
					StudioDllWrapper.Instance.FocuseOnOldStudio();
				}
				StudioDllWrapper.Instance.PutActionToQueue((int)action, 0);
				currentPrg.RemoveDirty();
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
				RestoreTaskPath();
				PopVisualStudioWindowInfo();
				GC.Collect();
				NavigationStartTheCreateNavigationPath = false;
			}), DispatcherPriority.Render);

		}

		/// <summary>
		/// Posted with BeginInvoke, so the DLL call returns before the dialog opens. Any change of
		/// program, subtask or zoom-from task forces a sync. The method moves to the zoom-from
		/// task, then to the owning task, then shows either a selection list or the full editor. OK
		/// queues ACT_USER_ACT_19 and anything else ACT_USER_ACT_20. Afterwards the task path, the
		/// DLL state and the stack entry are restored.
		/// </summary>
		private void OpenExpressionEditor(IntPtr expIdx, int programIsn, int currentTaskIsn, int taskIsn, int brkIsn, bool isReadOnly,
				bool openAsSelectionList, bool needToSyncData, bool forceSaveChanges)
		{
			Program currentPrg = null;
			log.Debug("OpenExpressionEditor");
			Package.StudioCurrentDispatcher.BeginInvoke(
					new Action(
							() =>
							{
								NavigationStartTheCreateNavigationPath = false;
								PushVisualStudioWindowInfo();
								// For example, with subtask 3 recorded, opening subtask 3 from
								// zoom-from task 2 when 3 was recorded as the zoom-from task
								// counts as a change.
								bool subtaskChanged = LastSubTaskIsnInVS != taskIsn
										|| (ZoomedTaskIsnInVS != currentTaskIsn);
								TaskChanged = (LastProgramIsnInVS != programIsn) || subtaskChanged;
								if (TaskChanged)
								{
									// When the last selected sub task is differrent from the current subtask then sync the data of the new subtask
									needToSyncData = true;
								}
								PrepareTaskPath(programIsn, taskIsn);
								TaskPath previousTaskPath = new TaskPath(ProjectManager.Instance.TaskPath);
								CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.ExpressionEditor;
								currentPrg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(programIsn);
								TaskPath path = GetTaskPath(currentTaskIsn, currentPrg);
								if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
								{
									SynchronizationDataContext(programIsn, needToSyncData, path);
								}
								StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(false);
								LastProgramIsnInVS = programIsn;
								LastSubTaskIsnInVS = taskIsn;
								ZoomedTaskIsnInVS = currentTaskIsn;
								ProjectManager.Instance.IsReadOnly = isReadOnly;
								currentPrg.MoveToTask(path, false);
								ProjectManager.Instance.IsForExpressionEditorOnly = true;

								log.Debug("Navigating to subtask on program " + currentPrg);
								path = GetTaskPath(taskIsn, currentPrg);
								currentPrg.MoveToTask(path, false);

								Task task = ProjectManager.Instance.MainComponent.CurrentTask;
								int value = Marshal.ReadInt32(expIdx);
								log.Debug("Navigating to expression editor in " + task);
								MgAction action = MgAction.ACT_USER_ACT_20;
								currentPrg.RemoveDirty();
								if (openAsSelectionList)
								{
									SelectExpressionDialogBuilder factory = new SelectExpressionDialogBuilder(value, task, brkIsn, IntPtr.Zero, forceSaveChanges);
                                    ISelectionDialog expressionSelectionDialog = factory.Build();
                                    if (expressionSelectionDialog != null)
									{
										bool? dialogResult = expressionSelectionDialog.ShowDialog();
										if (dialogResult == true)
										{
											// The chosen index is written back into the caller's
											// buffer after the DLL call has already returned, so
											// expIdx must stay valid until the dialog closes.
											Marshal.WriteInt32(expIdx, (int)expressionSelectionDialog.SelectedItem);
											action = MgAction.ACT_USER_ACT_19;
										}
									}
								}
								else
								{
									ExpressionEditorDialogBuilder factory = new ExpressionEditorDialogBuilder();
									DialogWindow expressionEditorDialog = factory.Build(task, brkIsn, IntPtr.Zero, forceSaveChanges);
									if (expressionEditorDialog != null)
									{
										bool? dialogResult = expressionEditorDialog.ShowDialog();
										if (dialogResult == true)
										{
											action = MgAction.ACT_USER_ACT_19;
										}
									}
								}

								ProjectManager.Instance.IsForExpressionEditorOnly = false;
								ProjectManager.Instance.TaskPath = previousTaskPath;
								StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(true);
								if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor && currentIntegrationDialogWindow == null)
								{
									StudioDllWrapper.Instance.FocuseOnOldStudio();
								}
								StudioDllWrapper.Instance.PutActionToQueue((int)action, 0);
								currentPrg.RemoveDirty();
								CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.None;
								RestoreTaskPath();
								PopVisualStudioWindowInfo();
								GC.Collect();
								NavigationStartTheCreateNavigationPath = false;
							}), DispatcherPriority.Render);

		}

		private void ActivateVSWindow()
		{
			// On the studio dispatcher thread the window is brought forward directly; from any
			// other thread the same check is posted.
			if (Dispatcher.CurrentDispatcher == Package.StudioCurrentDispatcher)
			{
				if (IsAnyWindowOpen)
				{
					MainWindowHelper.BringToForeground();
				}
			}
			else
			{
				Package.StudioCurrentDispatcher.BeginInvoke(new Action(() =>
				{
					log.Debug("BringToForeground FormEditor");
					if (IsAnyWindowOpen)
					{
						MainWindowHelper.BringToForeground();
					}
				}), DispatcherPriority.Render);
			}
		}

		/// <summary>
		/// Program and task-tree invalidations only mark the loaded program's data as stale, on the
		/// calling thread. Every other type invalidates one item in the matching repository on the
		/// dispatcher. Types with no repository are ignored.
		/// </summary>
		private void InvalidateItem(int collectionType, int isn)
		{
			bool dataIsValid = false;
			log.Debug("InvalidateItem");
			if (collectionType == (int)DllObjectType.Program ||
					collectionType == (int)DllObjectType.TaskTree)
			{
				dataIsValid = true;
				Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(isn);
				if (prg != null)
				{
					if (collectionType == (int)DllObjectType.Program)
					{
						prg.IsDataValid = false;
					}
					else
					{
						prg.IsTaskHeadersTreeDataValid = false;
					}
				}
			}

			if (dataIsValid == false)
			{
				Package.StudioCurrentDispatcher.Invoke(new Action(() =>
				{
					RepositoryBase repository = GetRepositoryByDllObjectTypeIfExists((DllObjectType)collectionType);
					if (repository != null)
					{
						repository.DataElementCollection.
								InvalidateItem(isn);
					}
				}), DispatcherPriority.Render);
			}
		}

		/// <summary>
		/// Returns null when the DLL type has no MagicObjects counterpart, or when
		/// GetRepositoryByMagicObject, called with false, returns none.
		/// </summary>
		private RepositoryBase GetRepositoryByDllObjectTypeIfExists(DllObjectType collectionType)
		{
			RepositoryBase repository = null;
			var component = ProjectManager.Instance.MainComponent;
			MagicObjects mo = ProjectManager.DllObjectTypetoMagicObjects(collectionType);
			if (mo != MagicObjects.None)
				repository = component.GetRepositoryByMagicObject(mo, false);
			return repository;
		}

		/// <summary>
		/// Marks one sub-collection of a loaded task as stale, on the calling thread. Tasks that
		/// are not loaded, the OPERATION type and unlisted types are ignored.
		/// </summary>
		private void InvalidateTaskCollection(int subCollectionType, int prgIsn, int tskIsn, int componentGlobalIsn)
		{
			Task task = GetTask(prgIsn, tskIsn, componentGlobalIsn);
			if(task != null)
			{
				switch((DllObjectType)subCollectionType)
				{
					case DllObjectType.IOForm:
						task.IOForms.DataElementCollection.
								Invalidate();
						break;
					case DllObjectType.DisplayForm:
						task.DisplayForms.DataElementCollection.
								Invalidate();
						break;
					case DllObjectType.TSKR:
						task.TskrDataManager.
								Invalidate(false);
						break;
					case DllObjectType.VEE:
						task.veeCollection.
								Invalidate();
						break;
					case DllObjectType.DBTAB:
						task.dbtabCollection.
								Invalidate();
						break;
					case DllObjectType.TaskTree:
						task.Program.IsTaskHeadersTreeDataValid = false;
						break;
					case DllObjectType.Logic:
						task.Logic.
								DataElementCollection.
								Invalidate();
						break;
					case DllObjectType.TaskVirtualDBH:
						task.VirtualDBH.
								Invalidate(false);
						break;
					case DllObjectType.OPERATION:
						break;
					case DllObjectType.Expression:
						task.ExpressionsCollection.
								Invalidate();
						break;
				}
			}
		}

		private Task GetTask(int prgIsn, int tskIsn, int componentGlobalIsn)
		{
			TaskId taskId = new TaskId(prgIsn, tskIsn, componentGlobalIsn);
			return ProjectManager.Instance.GetTaskIfExists(taskId);
		}

		/// <summary>
		/// StudioEnvironment gets the first chance. Only when it returns false are application
		/// properties, the component map, or a repository's table or folder collection invalidated.
		/// When it handled the type and that type is the font table, the font cache is cleared too.
		/// </summary>
		private void InvalidateCollection(int collectionType, int subCollectionType)
		{
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				log.Debug("InvalidateCollection");
				if (StudioEnvironment.InvalidateCollection((DllObjectType)collectionType) == false)
				{
					if (collectionType == (int)DllObjectType.ApplicationProperties)
					{
						ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Invalidate(false);
					}
					else if (collectionType ==
							(int)DllObjectType.ComponentMap)
					{
						ProjectManager.Instance.ComponentMap.
								Invalidate();
					}
					else
					{
						RepositoryBase repository = GetRepositoryByDllObjectTypeIfExists((DllObjectType)collectionType);
						if (repository != null)
						{
							if (subCollectionType ==
									(int)DllObjectType.TABLE)
							{
								repository.DataElementCollection.
										Invalidate();
							}
							else if (subCollectionType ==
									(int)DllObjectType.Folders)
							{
								repository.FolderCollection.
										Invalidate();
							}
						}
					}
				}
				else
				{
					if(collectionType == (int)DllObjectType.ApplicationFontTableObject)
					{
						StudioFontsCache.GetInstance().Clear();
					}
				}
			}), DispatcherPriority.Render);
		}

		/// <summary>
		/// Copies the template .sln and .xpaproj from the studio directory to projectLocation plus
		/// projectName, clears read-only, and replaces the template name inside with projectName.
		/// It then opens the solution, hides floating windows and refocuses the old studio.
		/// projectLocation must end with a separator, since the strings are joined directly. A
		/// failure on either file is shown, logged and rethrown, so the solution is not opened.
		/// </summary>
		private void OpenProject(string projectLocation, string projectName)
		{
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				string tempFilePath = StudioEnvironment.MagicDir + "\\" + "TaskEditor\\MgxpaVisualStudioProject\\" + "MgxpaVisualStudioProject";
				string destFilePath = projectLocation + projectName;
				string[] extension = new string[2] { ".sln", ".xpaproj" };
				for (int i = 0; i < extension.Length; i++)
				{
					string srcFile = tempFilePath + extension[i];
					string destFile = destFilePath + extension[i];
					try
					{
						if (File.Exists(destFile))
						{
							File.Delete(destFile);
						}

						System.IO.File.Copy(srcFile, destFile);
						if (System.IO.File.GetAttributes(destFile).HasFlag(FileAttributes.ReadOnly))
						{
							System.IO.File.SetAttributes(destFile, FileAttributes.Normal);
						}

						string content = System.IO.File.ReadAllText(destFile).Replace("MgxpaVisualStudioProject", projectName);
						System.IO.File.WriteAllText(destFile, content, Encoding.UTF8);
					}
					catch (System.Exception e)
					{
						string error = "Cannot create\\delete file:" + destFile + e.Message;
						MgMessageBox.ErrorBox(error);
						log.Error(error);
						throw e;
					}
				}
				Package.DTE.Solution.Open(destFilePath + ".sln");
				Package.ForEachToolWindow(Package.HideFloatingWindow);
				StudioDllWrapper.Instance.FocuseOnOldStudio();
			}), DispatcherPriority.Render);
		}

		/// <summary>
		/// Removes the main program (ISN 1) from the component, then closes the solution without
		/// saving.
		/// </summary>
		private void CloseProject()
		{
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				ProjectManager.Instance.MainComponent.CheckAndRemoveProgram(1, false, true);
				Package.DTE.Solution.Close(false);
			}), DispatcherPriority.Render);
		}

		private void OpenCRFIntegrationPane()
		{
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				Package.CRFIntegrationPane.AttacheIntegrationPanesToVS();
				Package.CRFIntegrationPane.Show(true);
			}), DispatcherPriority.Render);
		}

		/// <summary>
		/// The DLL calls this with true when its own expression editor opens and with false when it
		/// closes. Each true must be matched by a false to keep the stack balanced.
		/// </summary>
		private void SetExpressionEditorWindowOpen(bool IsExpressionEditorOpen)
		{
			if (IsExpressionEditorOpen)
			{
				PushVisualStudioWindowInfo();
				CurrentVisualStudioWindowInfo.WindowOpen = WindowOpenType.ExpressionEditor;
			}
			else
			{
				PopVisualStudioWindowInfo();
			}
		}

		/// <summary>
		/// True only when the main program is loaded and its data has been marked invalid.
		/// </summary>
		private bool MainProgramNeedToSyncWithOldStudioData()
		{
			bool mainProgramNeedToSync = false;
			Program mainProgram = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(1);
			if (mainProgram != null && (mainProgram.IsDataValid == false))
			{
				mainProgramNeedToSync = true;
			}

			return mainProgramNeedToSync;
		}
		/// <summary>
		/// The main program (ISN 1) is synced when it is the target or is stale. Otherwise, when a
		/// sync is requested, its variables are only initialized, and only if it has tables. The
		/// target program is synced separately on request. If either main-program branch ran, the
		/// target's current task rebuilds its variable manager. EnsureDataIsValid always runs last.
		/// Example: prgIsn 5 with a sync requested and a valid main program initializes the main
		/// variables, syncs 5, then rebuilds 5's manager.
		/// </summary>
		private void SynchronizationDataContext(int prgIsn, bool needToSyncData, TaskPath taskPath)
		{
			bool mainProgramNeedToSync = false;
			if (prgIsn == 1 || MainProgramNeedToSyncWithOldStudioData())
			{
				SynchronizationDataContextOfProgram(1, Package);
				mainProgramNeedToSync = true;
			}
			else if (needToSyncData)
			{
				Program mainProgram = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(1);
				// Added some initializations on main program/task need to make sure it was done at this stage...
				if (mainProgram != null && mainProgram.RootTask.dbtabCollection.Items.Count > 0)
				{
					mainProgram.RootTask.veeCollection.InitData();
				}
				mainProgramNeedToSync = true;
			}

			if (needToSyncData && prgIsn != 1)
			{
				SynchronizationDataContextOfProgram(prgIsn, Package);
			}
			if (mainProgramNeedToSync)
			{
				var prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(prgIsn);

				if (prg != null && prg.CurrentTask != null)
					prg.CurrentTask.CreateVariablesManager();
			}
			ProjectManager.Instance.EnsureDataIsValid(taskPath);
		}

		/// <summary>
		/// Pulls the program and its subtasks from the DLL and refreshes the variable pane when
		/// this is the program open in Visual Studio, then marks both data flags valid. Programs
		/// that are not loaded are skipped.
		/// </summary>
		private static void SynchronizationDataContextOfProgram(int prgIsn, HybridStudioPackage Package)
		{
			Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(prgIsn);
			if (prg != null)
			{
				prg.SyncProgramAndSubTasksDataWithDll(prg.IsMainProgram);
				if (LastProgramIsnInVS == prgIsn)
				{
					Package.RefreshVariablePane(new ProgramMatcher(prgIsn).match);
				}
				prg.IsDataValid = true;
				prg.IsTaskHeadersTreeDataValid = true;
			}
		}

		private void CloseStudio()
		{
			// Quits Visual Studio through DTE on the dispatcher, blocking the DLL's call until the
			// dispatcher has run it.
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				System.Diagnostics.Process currentProc = System.Diagnostics.Process.GetCurrentProcess();
				Package.DTE.Quit();
				log.Debug("Close studio");

			}), DispatcherPriority.Render);
		}

		private void CloseConnectionsToStudio()
		{
			// Closes the environment connections before closing ProjectManager, both on the
			// dispatcher.
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				System.Diagnostics.Process currentProc = System.Diagnostics.Process.GetCurrentProcess();
				StudioEnvironment.EnvironmentCloseConnections();
				ProjectManager.Close();
				log.Debug("CloseConnectionsToStudio");
			}), DispatcherPriority.Render);
		}

		private void ClearAllDataFromMemory()
		{
			ProjectManager.Instance.MainComponent.ClearAllDataFromMemory();
		}

		/// <summary>
		/// Optionally commits pending property edits first; CheckValidation's result is not used.
		/// It reports a modal state when a dialog is open or a capture was just released.
		/// </summary>
		private bool IsModalWindowOpen(bool checkValidation)
		{
			log.Debug("IsModalWindowOpen ? ");
			if (checkValidation)
			{
				CheckValidation();
			}
			return (MainWindowHelper.IsDialogWindowOpended || CaptureTracker.Instance.CaptureJustReleased);
		}

		/// <summary>
		/// The DLL treats the new studio as busy while a dialog is open or a navigation path is
		/// being built.
		/// </summary>
		private bool NewStudioIsBusy()
		{
			log.Debug("NewStudioIsBusy ? ");
			return (MainWindowHelper.IsDialogWindowOpended || NavigationStartTheCreateNavigationPath);
		}

		private bool IsProgramOpened(int programIsn)
		{
			log.Debug("IsProgramOpened ? ");
			return (LastProgramIsnInVS == programIsn);
		}

		private bool IsFormOpened(int programIsn, int taskIsn, int formIsn)
		{
			log.Debug("IsFormOpened ? ");
			// Matches only when program, subtask and designer form all equal the recorded values.
			return LastProgramIsnInVS == programIsn && LastSubTaskIsnInVS == taskIsn && InitFormIsnInFormDesigner == formIsn;
		}

		/// <summary>
		/// Does nothing unless a program has been opened in Visual Studio. Otherwise it moves the
		/// main program off its task, clears programIsn's data, clears all data from memory and
		/// refocuses the old studio.
		/// </summary>
		private void CloseProgram(int programIsn)
		{
			Package.PropertyGridHelper.UserExpandedProperties.Clear();
			if (LastProgramIsnInVS > 0)
			{
				if (ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(1) != null)
				{
					ProjectManager.Instance.MainComponent.MainProgram.MoveToTask(null, false);
				}
				ClearProgramData(programIsn, false);
				ClearAllDataFromMemory();
				StudioDllWrapper.Instance.FocuseOnOldStudio();
			}
		}

		private void RefreshTaskName(Program prg)
		{
			if (prg != null)
			{
				prg.RootTask.ExecuteOnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Uses LastProgramIsnInVS, not the programIsn argument, and acts only in full task editor
		/// mode.
		/// </summary>
		private void RefreshTaskName(int programIsn, int TaskIsn)
		{
			Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(LastProgramIsnInVS);
			if (prg != null && StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				prg.RefreshExistTaskHeaderDataFromDll();
				RefreshTaskName(prg);
			}
		}

		/// <summary>
		/// Acts only in full task editor mode and when the task is loaded, looked up with component
		/// ISN 0. It then resyncs the program open in Visual Studio, reopens the task's pane and
		/// refreshes the root task's name.
		/// </summary>
		private void RefreshTaskDataAndPane(int programIsn, int TaskIsn)
		{
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(LastProgramIsnInVS);
				if (prg != null && StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
				{
					Task task = GetTask(programIsn, TaskIsn, 0);
					if (task != null)
					{
						prg.SyncProgramAndSubTasksDataWithDll(true);
						prg.ReopenAndRefreshTaskPane(task);
						RefreshTaskName(prg);
					}
				}
			}), DispatcherPriority.Render);
		}

		/// <summary>
		/// Does nothing for an ISN of 0 or below. With onlySyncDataInFullTaskEditor in full task
		/// editor mode it only resyncs. Otherwise it removes the program: the pane closes only if
		/// it belongs to the program last opened, the program is removed from the component, and
		/// all the last-opened statics are reset, so the next open counts as a change.
		/// </summary>
		private void ClearProgramData(int programIsn, bool onlySyncDataInFullTaskEditor)
		{
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				if (programIsn > 0)
				{
					Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgramIfExist(LastProgramIsnInVS);
					if (onlySyncDataInFullTaskEditor && prg != null && StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
					{
						prg.SyncProgramAndSubTasksDataWithDll(true);
						RefreshTaskName(prg);
					}
					else
					{
						if (prg != null)
						{
							prg.RemoveDirty();
							// IsClosing stays true while the pane closes and the program is
							// removed, and is cleared at the end.
							prg.IsClosing = true;
						}
						OKToCloseProgramPane = true;
						if (LastProgramIsnInVS == programIsn)
						{
							Package.CloseWindow(new ProgramMatcher(programIsn).match);
						}
						OKToCloseProgramPane = false;
						ProjectManager.Instance.MainComponent.CheckAndRemoveProgram(programIsn, false, false);
						// Resyncs the main program after its removal only when it is still loaded
						// and stale.
						if (programIsn == 1 && MainProgramNeedToSyncWithOldStudioData())
						{
							SynchronizationDataContextOfProgram(1, Package);
						}
						LastProgramIsnInVS = 0;
						InitFormIsnInFormDesigner = 0; // Need to difine when closing the program becuase this
													   // is not canceled by aborting
						FormReportNumber = 0;
						LastTaskEditorPanePath = null; // Clear the navigation task path
						LastNavigationHints.Clear();
						if (programIsn == 1)
						{
							Package.ResetVariableToolboxPaneTask();
						}
						if (prg != null)
						{
							prg.IsClosing = false;
						}
						GC.Collect();
					}
				}

			}),
			DispatcherPriority.Render);
		}

		// Used to skip goto destination
		public bool GoToIsnOnFormEditor
		{
			// True only while the form editor is the open window.
			get
			{
				return CurrentVisualStudioWindowInfo.WindowOpen == WindowOpenType.FormEditor;
			}
		}

		/// <summary>
		/// Adds hints for a window, row and column target to LastNavigationHints. On the first
		/// hint, in full task editor mode or with the form editor open, program, subtask and form
		/// hints are added first. Exceptions while building hints are swallowed. With
		/// executeNavigation the path runs now; otherwise queued Background work is pumped and the
		/// hints wait for a later call.
		/// </summary>
		private void NavigateTo(int windowID, int rowISN, int columnID, int flags, bool executeNavigation)
		{
			try
			{
				NavigationStartTheCreateNavigationPath = true;
				if (LastNavigationHints.Count == 0) // Show the window and prototype style
				{
					if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor || GoToIsnOnFormEditor)
					{
						BuildFormNavigationHints(LastProgramIsnInVS, LastSubTaskIsnInVS);
					}
				}
				NavigationHelper.BuildNavigationHints(LastNavigationHints, windowID, rowISN, columnID, flags);
			}
			catch (Exception)
			{
			}
			if (executeNavigation)
			{
				ExecuteNavigation();
				if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
				{
					// Outside the full task editor, the state from before the designer opened is
					// restored after navigation.
					StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(false);
				}
			}
			else
			{
				Package.ExecuteEventsInQueueOfDispatcher(DispatcherPriority.Background);
			}
		}

		// Invokes new threads in order to destroy the navigation thread and let the forms to be drawn
		// It can happen if the user enter from task A( or its grid etc.) something that cause opening General info 
		// In case the user wanted to edit a property in other task which cause opening the General info from within a 
		// navigation thread a crush occurs
		private void ExecuteNavigation()
		{
			// Runs the collected hints and blocks until the path's final step signals waitObject,
			// pumping Background work first. It then clears the hints and both navigation flags.
			NavigationInProgress = true;
			AutoResetEvent waitObject = new AutoResetEvent(false);
			ExecuteNavigation(waitObject, DispatcherPriority.Background);
			Package.ExecuteEventsInQueueOfDispatcher(DispatcherPriority.Background);
			waitObject.WaitOne();
			LastNavigationHints.Clear();
			NavigationInProgress = false;
			NavigationStartTheCreateNavigationPath = false;
		}

		private void RestoreCursor()
		{
			// Moves the cursor back to the position saved before navigation.
			NativeWindowCommon.SetCursorPos((int)SaveCursorPosBeforeOpenVs.X, (int)SaveCursorPosBeforeOpenVs.Y);
		}

		/// <summary>
		/// Saves the cursor position and parks the cursor 10 pixels inside the top-left corner of
		/// the main window. For a window at (100, 50) the cursor goes to (110, 60).
		/// </summary>
		private void SaveAndMoveCursor()
		{
			SaveCursorPosBeforeOpenVs = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

			NativeWindowCommon.RECT Rect;
			NativeWindowCommon.GetWindowRect(MainWindowHelper.MainWindowHwnd, out Rect);
			NativeWindowCommon.POINT p = default;
			p.x = Rect.left + 10;
			p.y = Rect.top + 10;
			NativeWindowCommon.SetCursorPos(p.x, p.y);
		}

		/// <summary>
		/// On the studio dispatcher thread it pumps events at the given priority before and after
		/// navigation. From any other thread it invokes onto the dispatcher and always pumps at
		/// Render. The cursor is saved and restored around either path.
		/// </summary>
		private void ExecuteNavigation(AutoResetEvent waitObject, DispatcherPriority priority)
		{
			SaveAndMoveCursor();
			if (Dispatcher.CurrentDispatcher == Package.StudioCurrentDispatcher)
			{
				Package.ExecuteEventsInQueueOfDispatcher(priority);
				DoExecuteNavigation(waitObject);
				Package.ExecuteEventsInQueueOfDispatcher(priority);
			}
			else
			{
				Package.StudioCurrentDispatcher.Invoke(
				new Action(
				() =>
				{
					Package.ExecuteEventsInQueueOfDispatcher(DispatcherPriority.Render);
					DoExecuteNavigation(waitObject);
					Package.ExecuteEventsInQueueOfDispatcher(DispatcherPriority.Render);
				}),
				DispatcherPriority.Render);
			}
			RestoreCursor();
		}

		/// <summary>
		/// Turns the hints into a path and appends a final step that signals waitObject, which is
		/// how callers learn that navigation finished.
		/// </summary>
		private void DoExecuteNavigation(AutoResetEvent waitObject)
		{
			TorriMex.Studio.Navigation.NavigationPath navigationPath = NavigationPathFactory.BuildNavigationPathFromNavigationHints(LastNavigationHints);
			TorriMex.Studio.Navigation.NavigateToPulseOnObjectHint pulseHint = new TorriMex.Studio.Navigation.NavigateToPulseOnObjectHint(waitObject);
			navigationPath.Finally(NavigationPathFactory.CreatePulseOnObjectNavigation(pulseHint));
			navigationPath.Execute(Package.StudioCurrentDispatcher);
		}

		/// <summary>
		/// Replaces the hints with the program and the subtask and, outside full task editor mode,
		/// the forms tab whose title GetFormTitle picks.
		/// </summary>
		private void BuildFormNavigationHints(int programIsn, int taskIsn)
		{
			LastNavigationHints.Clear();
			// Prepare the path to the form
			LastNavigationHints.Add(new NavigateToProgramHint(programIsn));
			LastNavigationHints.Add(new NavigateToSubTaskHint(new CreateTaskPathByIsn(taskIsn)));
			if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				LastNavigationHints.Add(new NavigateInTabbedPresenterHint(GetFormTitle()));
			}
		}

		/// <summary>
		/// Report forms (FormReportNumber greater than 0) use the IOForms manager; all others use
		/// DisplayForms.
		/// </summary>
		private static MultipleElementManager GetFormsManager(Task task)
		{
			if (FormReportNumber > 0)
			{
				// Report form
				return task.IOForms;
			}
			return task.DisplayForms;
		}

		/// <summary>
		/// Uses the same FormReportNumber test as GetFormsManager, so the tab title matches the
		/// chosen collection.
		/// </summary>
		internal static string GetFormTitle()
		{
			if (FormReportNumber > 0)
			{
				return Resources.IOForms_s;
			}
			return Resources.DisplayForms_s;
		}
		#endregion

		#region Magic Find&Replace

		/// <summary>
		/// Pumps Background work first, then runs the operation on the studio dispatcher, directly
		/// or through a blocking Invoke, and returns its int result.
		/// </summary>
		private int HandleCrfOperation(int oparation, bool replaceAll, bool replConfirm, bool mvcsCheckOutObj, string searchText, int len, string replaceText)
		{
			Package.ExecuteEventsInQueueOfDispatcher(DispatcherPriority.Background);

			int returnValue = 0;
			if (Dispatcher.CurrentDispatcher == Package.StudioCurrentDispatcher)
			{
				returnValue = DoHandleCrfOperation(oparation, replaceAll, replConfirm, mvcsCheckOutObj,
						searchText, len, replaceText);
			}
			else
			{
				Package.StudioCurrentDispatcher.
						Invoke(
						new Action(() =>
						{
							returnValue = DoHandleCrfOperation(oparation, replaceAll, replConfirm, mvcsCheckOutObj,
									searchText, len, replaceText);
						}));
			}
			return returnValue;
		}

		/// <summary>
		/// Object find-and-replace applies only while the form editor is open; otherwise the result
		/// is 0. Text operations pick a helper by the open dialog: the custom properties or
		/// validators lists, the expression editor, or else the property text helper. Unlisted
		/// operations return 0.
		/// </summary>
		private int DoHandleCrfOperation(int oparation, bool replaceAll, bool replConfirm, bool mvcsCheckOutObj, string searchText, int len, string replaceText)
		{
			var result = 0;

			HybridFindAndReplaceText findAndReplaceObj;

			switch ((HybridFindAndReplaceText.CrfOperation)oparation)
			{
				case HybridFindAndReplaceText.CrfOperation.FindReplaceObj:
					if (CurrentVisualStudioWindowInfo.WindowOpen == WindowOpenType.FormEditor)
					{
						findAndReplaceObj = new HybridFindAndReplacePropertyText(Package);
						// guid starts at 0 and is passed by ref; its returned value is not read.
						int guid = 0;
						result = findAndReplaceObj.FindReplaceObject(ref replaceAll, replConfirm, mvcsCheckOutObj,
								ref guid, searchText, len, replaceText);
					}
					break;

				case HybridFindAndReplaceText.CrfOperation.FindText:
				case HybridFindAndReplaceText.CrfOperation.FindReplaceText:
					if (CustomPropertiesListDialog.CustomerPropertiesListDialogOpened
						|| CurrentVisualStudioWindowInfo.WindowOpen == WindowOpenType.CustomPropertiesEditor
						|| CustomValidatorsListDialog.CustomValidatorsListDialogOpened)
					{
						findAndReplaceObj = new HybridFindAndReplaceDialogTextHelper(Package,
								DialogWindow.Current.ContentProvider.ContentPresenter as IFindAndReplacePresenter);
					}
					else if (CurrentVisualStudioWindowInfo.WindowOpen == WindowOpenType.ExpressionEditor)
					{
						findAndReplaceObj = new HybridFindAndReplaceExpressionText(Package,
								DialogWindow.Current.ContentProvider.ContentPresenter as Studio.VSIntegration.Expressions.ExpressionEditorPresenter);
					}
					else
					{
						findAndReplaceObj = new HybridFindAndReplacePropertyText(Package);
					}
					result = findAndReplaceObj.FindReplaceText(oparation, replaceAll, replConfirm, mvcsCheckOutObj,
							searchText, len, replaceText);
					break;
			}
			return result;
		}
		#endregion

		#region MsgBox

		/// <summary>
		/// Casts the DLL's integer codes straight to the WPF MessageBoxButton, MessageBoxImage and
		/// MessageBoxResult enums. It blocks until the box closes and returns the chosen result as
		/// an int.
		/// </summary>
		private int OpenMessageBox(string title, string message, int messageBoxButton, int messageBoxImage, int defaultButton)
		{
			int result = 0;
			Package.StudioCurrentDispatcher.Invoke(new Action(() =>
			{
				result = (int)MgMessageBox.Show(message, title, (MessageBoxButton)messageBoxButton, (MessageBoxImage)messageBoxImage, (MessageBoxResult)defaultButton);
			}), System.Windows.Threading.DispatcherPriority.SystemIdle); // Should be idle priority in order for all sizes to be changed
			return result;
		}

		#endregion

		#region "StatusBar"

		private void DisplayMessageOnStatusBar(string message)
		{
			// Passes the text straight to the package's status bar helper on the calling thread.
			Package.StatusBarHelper.UpdateStatusBarText(message);
		}

		/// <summary>
		/// Runs a nested message loop: it pushes a frame that lasts until ExitFrame, queued at
		/// Background priority, stops it. Items queued at higher priorities therefore run first.
		/// GetLastFocusedEditor is called before and after.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public void ExecuteEventsInQueueOfDispatcher()
		{
			Package.GetLastFocusedEditor();
			DispatcherFrame frame = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
					(DispatcherOperationCallback)this.ExitFrame, frame);
			Dispatcher.PushFrame(frame);
		}

		public object ExitFrame(object f)
		{
			Package.GetLastFocusedEditor();
			((DispatcherFrame)f).Continue = false;

			return null;
		}

		#endregion

		#region Dialog windows

		/// <summary>
		/// Non-null only while an integration dialog is showing. The editor callbacks check it
		/// before refocusing the old studio.
		/// </summary>
		public IntegrationDialogWindow currentIntegrationDialogWindow { get; set; }

		/// Seems that dialogs in Magic open modal that block the UI
		/// Since Magic can't refernce HybridStuio the Open/CLose of standard dialogs are opened by
		/// Magic are processed by handling the WM_CREATE/WM_DESTORE from the OnWndProc in HybridStudio window handler
		/// Dialogs like Magic messageBox are always open modal but if there is a requirement to open a dialog which Magic opens modeless
		/// an API dling StudioDllWrapper.Instance.ShowDllsWindow should be added
		private int OpenIntegrationDialogWindow(int childWindowHwnd)
		{
			// Posts the dialog to the dispatcher and blocks only until the window object exists,
			// not until it closes. It then returns the handle stored in
			// MainWindowHelper.HWNDIntegrationDialogOpended.
			Package.StudioCurrentDispatcher.BeginInvoke(
						new Action(() =>
						{
							log.Debug(" Open IntegrationDialogWindow ");
							currentIntegrationDialogWindow = new ObneLio.HybridStudio.IntegrationDialogs.IntegrationDialogWindow(this.Package, childWindowHwnd);
							waitForIntegrationDialogToOpen.Set();
							currentIntegrationDialogWindow.ShowDialog();
							// Cleared once ShowDialog returns, that is, when the dialog closes.
							currentIntegrationDialogWindow = null;
						}), DispatcherPriority.Render);
			waitForIntegrationDialogToOpen.WaitOne();
			return MainWindowHelper.HWNDIntegrationDialogOpended.ToInt32();
		}

		private void CloseIntegrationDialogWindow()
		{
			// Does nothing when no integration dialog is showing; otherwise asks the dialog to
			// close, blocking until the dispatcher has done so.
			if (currentIntegrationDialogWindow != null)
			{
				Package.StudioCurrentDispatcher.Invoke(
						new Action(() =>
						{
							currentIntegrationDialogWindow.HybridStudioAskToCloseWindow();
						}), DispatcherPriority.Render);
			}
		}

        private void SetCurrentProgramHasBeenModify(int prgIsn, bool mod)
        {
            Program prg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(prgIsn);
            //Avoid all other implications if mod hasn't changed.
            if (!prg.isDirty.Equals(mod))
                prg.isDirty = mod;
        }

        private void clearAndRefreshCurrentPropList()
        {
            // Clears the current property list and then redraws the grid, in that order, on the
            // dispatcher.
            Package.StudioCurrentDispatcher.Invoke(
                new Action(() =>
                {
                    Package.PropertyGridHelper.ClearCurrentPropList();
                    Package.PropertyGridHelper.RefreshPropertyGrid();
                }), DispatcherPriority.Render);
        }

        /// <summary>
        /// Returns 0 at once, and the dialog runs later on the dispatcher. On OK with a selection,
        /// UpdateValue writes the chosen string through selectedIndex and ACT_USER_ACT_19 is
        /// queued; otherwise ACT_EXIT is queued. Afterwards the DLL's pick-list mode is turned off,
        /// the task path and DLL state are restored and the stack entry is popped. selectedIndex
        /// must stay valid until then.
        /// </summary>
        private int OpenSelectVariableDialog(IntPtr selectedIndex, int programIsn, int subTaskIsn, int mgConstWinId, int mgConstVarId) /* Called while clicking open the variable dialog selection list*/
		{
			log.Debug("OpenVSPickListDialogCallback");

			Package.StudioCurrentDispatcher.BeginInvoke(
					new Action(
							() =>
							{
								TaskPath previousTaskPath = new TaskPath(ProjectManager.Instance.TaskPath);
								PushVisualStudioWindowInfo();
								Program currentPrg = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(programIsn);
								TaskPath path = GetTaskPath(subTaskIsn, currentPrg);
								currentPrg.MoveToTask(path, false);
								Task task = ProjectManager.Instance.MainComponent.CurrentTask;

                IHybridSelectDialog dialog = new HybridSelectVariableDialog(mgConstWinId, mgConstVarId);
                CurrentVisualStudioWindowInfo.WindowOpen = dialog.WindowOpenType;
                ISelectionDialog HybridSelectDialog = dialog.CreateDialog(selectedIndex, task);

                MgAction action = MgAction.ACT_EXIT;
                if (HybridSelectDialog != null)
                {
                    bool? dialogResult = HybridSelectDialog.ShowDialog();
                    if (dialogResult == true)
                    {
                        if (HybridSelectDialog.SelectedItem != null)
                        {
                            dialog.UpdateValue(selectedIndex, task, (string)HybridSelectDialog.SelectedItem);
                            action = MgAction.ACT_USER_ACT_19;
                        }
                    }
                }

                StudioDllWrapper.Instance.SetOnVisualStudioPickListDialog(false);

                ProjectManager.Instance.TaskPath = previousTaskPath;
                StudioDllWrapper.Instance.RestoreStateBeforeOpenFormDesigner(true);
                StudioDllWrapper.Instance.PutActionToQueue((int)action, 0);

                PopVisualStudioWindowInfo();
                GC.Collect();
            }
					), System.Windows.Threading.DispatcherPriority.Render);
			return 0;
		}

		#endregion

		#region ProjectOpenedInCurrentStudio tracking

		/// <summary>
		/// Top of the window-info stack. It never empties because the static constructor pushes a
		/// base entry, as long as pops match pushes.
		/// </summary>
		public static VisualStudioWindowInfo CurrentVisualStudioWindowInfo
		{
			get { return VisualStudioWindowInfoStack.Peek(); }
		}
		private bool IsAnyWindowOpen
		{
			get
			{
				return CurrentVisualStudioWindowInfo.WindowOpen != WindowOpenType.None;
			}
		}

		/// <summary>
		/// Static, so the window-open state is shared across instances.
		/// </summary>
		static Stack<VisualStudioWindowInfo> VisualStudioWindowInfoStack { get; set; } = new Stack<VisualStudioWindowInfo>();

		private void PushVisualStudioWindowInfo()
		{
			// Each new entry starts empty; callers set WindowOpen on it right after pushing.
			VisualStudioWindowInfoStack.Push(new VisualStudioWindowInfo());
		}

		private void PopVisualStudioWindowInfo()
		{
			// Popping the base entry would make every later CurrentVisualStudioWindowInfo read
			// throw, since Stack.Peek fails on an empty stack.
			VisualStudioWindowInfoStack.Pop();
		}

		/// <summary>
		/// Seeds the stack with a base entry whose WindowOpen is None, and starts TaskChanged as
		/// true so the first open counts as a change.
		/// </summary>
		static HybridStudioConnector()
		{
			HybridStudioConnector.TaskChanged = true;
			VisualStudioWindowInfo visualStudioWindowInfo = new VisualStudioWindowInfo();
			VisualStudioWindowInfoStack.Push(visualStudioWindowInfo);
	}
		#endregion
	}
}
