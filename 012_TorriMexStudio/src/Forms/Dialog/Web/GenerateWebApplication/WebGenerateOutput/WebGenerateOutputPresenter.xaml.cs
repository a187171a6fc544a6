/*
 * Shows the progress window for web application generation: five phases, each with a status icon,
 * its own log and a view-log button, plus a combined log panel. The constructor fills the view
 * model, marks which phases will run from the caller's options, and subscribes SetOutput to
 * RunAngularProcess.ShowOutput. As a result, generator output lands in both the phase log and the
 * combined log. The generator then drives the window through StatusUpdate, HandleException,
 * OnProcessComplete and OnSuccessfulGeneration. Closing is blocked by a window hook and a grayed
 * system-menu Close item until OnProcessComplete sets canCloseWindow.
 */
#region Using Directives

using System;
using System.CodeDom;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Web.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using TorriMex.Studio.Project;
using TorriMex.Common.Utils;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
#endregion
using System.Windows.Threading;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput
{
	public partial class WebGenerateOutputPresenter : Window, IWebGenerationStatusScreen
	{
		/// <summary>
		/// Used with the phase as its command parameter; CommandExecute casts e.Parameter to
		/// GenerationPhase.
		/// </summary>
		public static readonly RoutedCommand WebGenerationPhaseViewLogCommand = new RoutedCommand("WebGenerationPhaseViewLog", typeof(WebGenerateOutputPresenter));
		
		#region Win32 API Constants for sub-classing and for preventing window closing from X button
			private const uint MF_BYCOMMAND = 0x00000000;
			private const uint MF_GRAYED = 0x00000001;
			private const uint MF_ENABLED = 0x00000000;
			/// <summary>
			/// SC_CLOSE identifies the system menu's Close item; WM_SHOWWINDOW and WM_CLOSE are the
			/// window message ids checked in hwndSourceHook.
			/// </summary>
			private const uint SC_CLOSE = 0xF060;
			private const int WM_SHOWWINDOW = 24;
			private const int WM_CLOSE = 16;
		#endregion
		
		#region Win32 API Functions
			[DllImport("user32.dll")]
			private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
			[DllImport("user32.dll")]
			private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
		#endregion

		#region Fields
		private HwndSource hwndSource;
		/// <summary>
		/// System menu handle captured when the window is shown; it is used to gray the Close item
		/// and later to enable it again.
		/// </summary>
		private IntPtr hMenu;
		/// <summary>
		/// False until OnProcessComplete. While false, WM_CLOSE is swallowed and CloseCommand
		/// cannot execute.
		/// </summary>
		private bool canCloseWindow;
		/// <summary>
		/// Phase whose log is currently shown; its button drops back to Enable when another phase's
		/// log is chosen.
		/// </summary>
		private WebGenerationPhaseInfo currentPhase;
		/// <summary>
		/// Every output line in arrival order; shown in the log panel and written to the log file
		/// on success.
		/// </summary>
		private StringBuilder webGenerationCompleteLogs = new StringBuilder();
		#endregion

		#region Constructor
		public WebGenerateOutputPresenter(WebGenerateOutputPresenterData data)
		{
			// The view model is created first because SetGenerationPhasesLabelEnability and
			// SetInitialIconStatus read its phase list.
			DataContext = new WebGenerateOutputViewModel();
			InitializeComponent();
			CommandBindings.Add(new CommandBinding(WebGenerationPhaseViewLogCommand, CommandExecute, CommandCanExecute));
			CommandBindings.Add(new CommandBinding(CommonCommands.CloseCommand, CommandExecute, CommandCanExecute));
			// This subscription is removed in OnSuccessfulGeneration.
			RunAngularProcess.ShowOutput += SetOutput;
			SetGenerationPhasesLabelEnability(data);
			SetInitialIconStatus(data);
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Get the waitingPictureBox associated with the given generationPhase
		/// </summary>
		/// <param name="generationPhase"></param>
		/// <param name="isLastPictureBox"> true if the passed picture box is the last one</param>
		/// <returns></returns>
		private System.Windows.Forms.PictureBox GetGenerationPhasePictureBox(WebCommonUtil.GenerationPhase? generationPhase, out bool isLastPictureBox)
		{
			System.Windows.Forms.PictureBox waitingPictureBox = null;
			// A null or unlisted phase yields null, with isLastPictureBox left false.
			isLastPictureBox = false;
			if (generationPhase != null)
			{
				switch (generationPhase)
				{
					case WebCommonUtil.GenerationPhase.GenerateProject:
						waitingPictureBox = PictureBoxGenerateNewProject;
						break;
					case WebCommonUtil.GenerationPhase.GenerateRouteMap:
						waitingPictureBox = PictureBoxGenerateRoutesMap;
						break;
					case WebCommonUtil.GenerationPhase.GenerateModule:
						waitingPictureBox = PictureBoxGeneratingModule;
						break;
					case WebCommonUtil.GenerationPhase.GenerateComponent:
						waitingPictureBox = PictureBoxGeneratingComponent;
						// GenerateComponent is the last entry, so its state icons use the
						// last_child variants.
						isLastPictureBox = true;
						break;
					case WebCommonUtil.GenerationPhase.CopyingImages:
						waitingPictureBox = PictureBoxCopyingImages;
						break;
					default:
						waitingPictureBox = null;
						break;
				}
			}
			return waitingPictureBox;
		}

		/// <summary>
		/// Get the appropriate icon bitmap for the given gneration phase state
		/// </summary>
		/// <param name="generationPhaseState"></param>
		/// <param name="isLastPictureBox"></param>
		/// <returns></returns>
		private Bitmap GetStatusIcon(WebCommonUtil.GenerationPhaseState generationPhaseState, bool isLastPictureBox)
		{
			Bitmap bitmap = null;
			// Executing uses one icon for every position; the other states pick a last_child
			// variant for the last box. An unlisted state returns null.
			switch (generationPhaseState)
			{
				case WebCommonUtil.GenerationPhaseState.Success:
					bitmap = isLastPictureBox ? Properties.Resources.last_child_completed : Properties.Resources.Success;
					break;
				case WebCommonUtil.GenerationPhaseState.Executing:
					bitmap = Properties.Resources.Executing;
					break;
				case WebCommonUtil.GenerationPhaseState.Pending:
					bitmap = isLastPictureBox ? Properties.Resources.last_child_pending : Properties.Resources.Pending;
					break;
				case WebCommonUtil.GenerationPhaseState.Warning:
					bitmap = isLastPictureBox ? Properties.Resources.last_child_warning : Properties.Resources.Warning;
					break;
				case WebCommonUtil.GenerationPhaseState.Error:
					bitmap = isLastPictureBox ? Properties.Resources.last_child_error : Properties.Resources.Error;
					break;
				case WebCommonUtil.GenerationPhaseState.Disable:
					bitmap = isLastPictureBox ? Properties.Resources.last_child_disabled_inactive : Properties.Resources.Disable;
					break;
				default:
					break;
			}
			return bitmap;
		}

		private void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (e.Command == WebGenerationPhaseViewLogCommand)
			{
				e.CanExecute = true;
			}
			else if (e.Command == CommonCommands.CloseCommand)
			{
				// CanExecute stays at its default until canCloseWindow turns true; the same check
				// enables the system menu Close item again.
				if (canCloseWindow)
				{
					e.CanExecute = true;
					EnableMenuItem(hMenu, SC_CLOSE, MF_ENABLED);
				}
			}
		}

		private void CommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Command == WebGenerationPhaseViewLogCommand)
			{
				// Scrolls to the top so the newly chosen log is read from its start.
				ScrollViewerLogDisplay.ScrollToHome();
				// currentPhase is null until a log has been viewed for the first time.
				if (currentPhase != null)
				{
					currentPhase.ViewLogButtonState = WebCommonUtil.ViewLogButtonState.Enable;
				}
				WebGenerationPhaseInfo phaseInfo = ((WebGenerateOutputViewModel) DataContext)
					.ListWebGenerationPhase
					.Find(i => i.GenerationPhase == (WebCommonUtil.GenerationPhase) e.Parameter);
				phaseInfo.ViewLogButtonState = WebCommonUtil.ViewLogButtonState.Active;
				((WebGenerateOutputViewModel) DataContext).ViewDetailLog = phaseInfo.Log;
				currentPhase = phaseInfo;
			}
			else if (e.Command == CommonCommands.CloseCommand)
			{
				this.Close();
			}
		}
		
		private IntPtr hwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// When the window is shown, the Close item of the system menu is grayed, which also
			// disables the title bar close button.
			if (msg == WM_SHOWWINDOW)
			{
				hMenu = GetSystemMenu(hwnd, false);
				if (hMenu != IntPtr.Zero)
				{
					EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);
				}
			}
			else if (msg == WM_CLOSE)
			{
				// Setting handled keeps WM_CLOSE from reaching WPF, so the window stays open. Once
				// closing is allowed, the hook removes itself and lets the close proceed.
				if (canCloseWindow == false)
				{
					handled = true;
				}
				else
				{
					hwndSource.RemoveHook(hwndSourceHook);
				}
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Enables/disables the generation phases depending on the options selected for generation.
		/// </summary>
		/// <param name="webGenerateOutputPresenterData"></param>
		private void SetGenerationPhasesLabelEnability(WebGenerateOutputPresenterData webGenerateOutputPresenterData)
		{
			((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase
				.Find(i => i.GenerationPhase == WebCommonUtil.GenerationPhase.GenerateProject).CanExecute =
				!System.IO.Directory.Exists(RunAngularProcess.GetOutputProjectDir);

			((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase
				.Find(i => i.GenerationPhase == WebCommonUtil.GenerationPhase.GenerateComponent).CanExecute =
				webGenerateOutputPresenterData.IsGenerateComponent;

			((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase
				.Find(i => i.GenerationPhase == WebCommonUtil.GenerationPhase.GenerateModule).CanExecute =
				webGenerateOutputPresenterData.IsGenerateModule;

			((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase
				.Find(i => i.GenerationPhase == WebCommonUtil.GenerationPhase.GenerateRouteMap).CanExecute =
				webGenerateOutputPresenterData.IsCreateRouteMap;

			((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase
				.Find(i => i.GenerationPhase == WebCommonUtil.GenerationPhase.CopyingImages).CanExecute =
				webGenerateOutputPresenterData.IsCopyImages;
		}

		/// <summary>
		/// Sets the initial image according to the files being generated for pictures on the left panel
		/// </summary>
		private void SetInitialIconStatus(WebGenerateOutputPresenterData webGenerateOutputPresenterData)
		{
			// The project phase is shown as disabled when the output project directory already
			// exists, which matches its CanExecute from the same check. The component box uses the
			// last_child icons.
			PictureBoxGenerateNewProject.Image = System.IO.Directory.Exists(RunAngularProcess.GetOutputProjectDir) ?
				Properties.Resources.Disable : Properties.Resources.Pending;
			PictureBoxGeneratingComponent.Image = webGenerateOutputPresenterData.IsGenerateComponent ?
				Properties.Resources.last_child_pending : Properties.Resources.last_child_disabled_inactive;
			PictureBoxGeneratingModule.Image = webGenerateOutputPresenterData.IsGenerateModule ?
				Properties.Resources.Pending : Properties.Resources.Disable;
			PictureBoxGenerateRoutesMap.Image = webGenerateOutputPresenterData.IsCreateRouteMap ?
				Properties.Resources.Pending : Properties.Resources.Disable;
			PictureBoxCopyingImages.Image = webGenerateOutputPresenterData.IsCopyImages ?
				Properties.Resources.Pending : Properties.Resources.Disable;
		}

		/// <summary>
		/// Scrolls the log display panel to down
		/// </summary>
		private void ScrollLogDisplayPanelToBottom()
		{
			ScrollViewerLogDisplay.ScrollToBottom();
		}
		
		#endregion
		
		#region Protected Methods
		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			// The HwndSource is available once the source is initialized, so the hook is attached
			// here and not in the constructor.
			hwndSource = PresentationSource.FromVisual(this) as HwndSource;
			if (hwndSource != null)
			{
				hwndSource.AddHook(hwndSourceHook);
			}
		}
		#endregion

		#region IWebGenerationStatusScreen Members
		public void ShowWindow()
		{
			Show();        
		}

		public void SetGenerationPhasesViewLogEnability()
		{
			// Called from OnProcessComplete: phases that ran get a viewable log and an enabled
			// button, and skipped phases stay disabled.
			foreach (WebGenerationPhaseInfo phaseInfo in ((WebGenerateOutputViewModel) DataContext).ListWebGenerationPhase)
			{
				phaseInfo.CanViewLog = phaseInfo.CanExecute;
				phaseInfo.ViewLogButtonState = phaseInfo.CanExecute ?
					WebCommonUtil.ViewLogButtonState.Enable : WebCommonUtil.ViewLogButtonState.Disable;
			}
		}

		public void HandleException(WebCommonUtil.GenerationPhase? currentGenerationPhase)
		{
			if(currentGenerationPhase != null)
			{
				// This holds the list count (5), not a phase index; it is the upper bound of the
				// loop below.
				int currentPhaseIndex = 
					((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase.Count;
				// The failed phase is expected to be present in the list.
				int phaseTaskIndex = 
					((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase.FindIndex(
					i => (i.GenerationPhase == currentGenerationPhase) && currentGenerationPhase != null);

				WebGenerationPhaseInfo phaseInfo = ((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase[phaseTaskIndex];
				bool isLastPictureBox;
				// The failed phase gets the error icon, using the last_child variant when it is
				// the component phase.
				GetGenerationPhasePictureBox(phaseInfo.GenerationPhase, out isLastPictureBox).Image =
					isLastPictureBox ? Properties.Resources.last_child_error : Properties.Resources.Error;

				// Every phase after the failed one, in list order, is marked as not run. Example:
				// a failure in GenerateRouteMap (index 1) with 5 phases runs the loop for indices
				// 2, 3 and 4. That disables CopyingImages, GenerateModule and GenerateComponent,
				// and the last one gets the last_child disabled icon.
				while(phaseTaskIndex < currentPhaseIndex - 1)
				{
					phaseTaskIndex = phaseTaskIndex + 1;
					((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase[phaseTaskIndex].CanExecute = false;
					((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase[phaseTaskIndex].ViewLogButtonState = WebCommonUtil.ViewLogButtonState.Disable;
					phaseInfo = ((WebGenerateOutputViewModel)DataContext).ListWebGenerationPhase[phaseTaskIndex];
					GetGenerationPhasePictureBox(phaseInfo.GenerationPhase, out isLastPictureBox).Image =
						isLastPictureBox ? Properties.Resources.last_child_disabled_inactive : Properties.Resources.Disable;
				}
			}
		}

		public void OnProcessComplete()
		{
			SetGenerationPhasesViewLogEnability();
			// Closing becomes possible here; the CanExecute check for CloseCommand then enables
			// the system menu item again.
			canCloseWindow = true;
			RunAngularProcess.GenerationInProgress = false;
		}

		/// <summary>
		/// Sets logs(delegate method)
		/// </summary>
		/// <param name="text">Log text pass as "" or string</param>
		public void SetOutput(string text, WebCommonUtil.GenerationPhase? generationPhase)
		{
				// Runs the update on the studio dispatcher. Invoke blocks the caller until the
				// action has run at ApplicationIdle priority.
				ProjectManager.StudioDispatcher.Invoke((System.Action)(() =>
					{
						WebGenerationPhaseInfo phaseInfo = ((WebGenerateOutputViewModel)DataContext)
							.ListWebGenerationPhase
							.Find(i => i.GenerationPhase ==generationPhase);
						// Each line goes to both the phase's own log and the combined log, and the
						// panel switches back to the combined log.
						phaseInfo.Log = phaseInfo.Log + text + "\r\n";
						webGenerationCompleteLogs.AppendLine(text);
						((WebGenerateOutputViewModel)DataContext).ViewDetailLog = webGenerationCompleteLogs.ToString();
						ScrollLogDisplayPanelToBottom();
					}), DispatcherPriority.ApplicationIdle);
				
				// A second, empty synchronous call at Send priority; it returns only after the
				// dispatcher has processed it.
				ProjectManager.StudioDispatcher.Invoke(DispatcherPriority.Send, new NoArgDelegate(()=>{}));
		}

		private delegate void NoArgDelegate();

		public void OnSuccessfulGeneration()
		{
			// Stops receiving output, then writes the combined log to the generation log file.
			RunAngularProcess.ShowOutput -= SetOutput;
			RunAngularProcess.WriteGenerationLogFile(webGenerationCompleteLogs.ToString());
		}

		/// <summary>
		/// Update status delegate
		/// </summary>
		public void StatusUpdate(WebCommonUtil.GenerationPhase? generationPhase, WebCommonUtil.GenerationPhaseState generationPhaseState)
		{
			bool isLastPictureBox;
			// Maps the phase to its picture box and the state to the icon variant for that box's
			// position.
			var pic = GetGenerationPhasePictureBox(generationPhase, out isLastPictureBox);
			pic.Image = GetStatusIcon(generationPhaseState, isLastPictureBox);
		}
		#endregion
	}
}
