/*
 * Wraps the web-generation settings dialog in Save/Cancel handling, adds version-control Check In
 * and Check Out buttons, and validates the edited values before they are written back.
 * SaveCancelContentProvider owns the buttons, decides when each is enabled and toggles read-only
 * mode after each version-control action. Before a check-in it raises CheckIn_Event.
 * WebGenerationSettingsContentProvider handles that event: it validates the view model only if it
 * differs from the stored application properties, then saves it, and returning false cancels the
 * check-in. The zoom strategy blocks zoom selections from writing values while the project is
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Properties;
using TorriMex.Studio.ApplicationProperties;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings.WebGenerationVersionControl;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.Forms.ZoomStrategy;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings
{

	internal class WebGenerationSettingsZoomStrategy : GeneralZoomStrategy
	{
		/// <summary>
		/// A zoom selection may set a value only when the project is not read-only and the base
		/// strategy also agrees.
		/// </summary>
		protected override bool ShouldSetValue(object currentValue, object selectedItem, FrameworkElement zoomedControl, ZoomType zoomType)
		{
			return !ProjectManager.Instance.IsReadOnly && base.ShouldSetValue(currentValue, selectedItem, zoomedControl, zoomType);
		}
	}

	public class SaveCancelContentProvider : OKCancelContentProvider
	{
		/// <summary>
		/// Handlers return whether the check-in may go ahead, and ExecuteCommand checks in only on
		/// true.
		/// </summary>
		public delegate bool CheckInDelegate(object sender, EventArgs e);
		public event CheckInDelegate CheckIn_Event;

		public static readonly RoutedCommand CheckinCommand = new RoutedCommand("Checkin", typeof(CommonCommands));
		public static readonly RoutedCommand CheckoutCommand = new RoutedCommand("Checkout", typeof(CommonCommands));

		/// <summary>
		/// Passed as the last argument of every CheckInObject and CheckOutObject call made here.
		/// </summary>
		public static readonly int APPLICATION_PROPERTIES = 7;
		/// <summary>
		/// Read once in the constructor. When it is false, both version-control buttons stay
		/// disabled and UpdateReadOnly does nothing.
		/// </summary>
		private bool isVersionControlSupport;

		public SaveCancelContentProvider() : base(Resources.Save_s)
		{
			var btnCheckOut = new DialogButtonData(3, DockSide.Left, Resources.Checkout_s, CheckoutCommand, false, false, false);
			var btnCheckIn = new DialogButtonData(4, DockSide.Left, Resources.Checkin_s, CheckinCommand, false, false, false);

			ButtonsData.Add(btnCheckIn);
			ButtonsData.Add(btnCheckOut);

			isVersionControlSupport = StudioDllWrapper.Instance.IsVersionControlSupport();
		}

		/// <summary>
		/// Exactly one of Check In and Check Out is enabled at a time, chosen by whether the object
		/// is currently checked out.
		/// </summary>
		public override bool CanExecuteCommand(ICommand cmd)
		{
			if (cmd == CheckinCommand)
			{                                            
				return isVersionControlSupport && StudioDllWrapper.Instance.IsObjectCheckedOut();
			}

			if (cmd == CheckoutCommand)
			{
				return isVersionControlSupport && !StudioDllWrapper.Instance.IsObjectCheckedOut();
			}
			return base.CanExecuteCommand(cmd);
		}

		/// <summary>
		/// Check In and Check Out return NotExecuted so the dialog stays open. Accept returns OK,
		/// and any other command, including one the base class would handle, returns Cancel.
		/// </summary>
		public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
		{
			var commandResult = CommandResult.Cancel;

			if (cmd == CheckinCommand)
			{
				// With no subscriber, or a subscriber that returns false, nothing is checked in
				// and read-only mode is left unchanged.
				if (CheckIn_Event != null && CheckIn_Event(this, new EventArgs()))
				{
					Checkin();
					UpdateReadOnly();
				}

				commandResult = CommandResult.NotExecuted;
			}
			else if (cmd == CheckoutCommand)
			{
				CheckOut();
				// The application properties are invalidated and the view model is reloaded so the
				// dialog shows the values as they stand after the checkout.
				ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Invalidate(false);
				((WebGenerationSettingsViewModel)ContentPresenter.DataContext).LoadFromApplicationProperties();
				UpdateReadOnly();
				commandResult = CommandResult.NotExecuted;
			}
			else if (cmd == CommonCommands.AcceptCommand)
			{
				commandResult = CommandResult.OK;
			}

			return commandResult;
		}

		/// <summary>
		/// Editing is allowed only while the object is checked out. The presenter and the
		/// project-wide IsReadOnly flag are both updated so that zooms obey the same rule.
		/// </summary>
		private void UpdateReadOnly()
		{
			if (isVersionControlSupport)
			{
				((PresenterBase)ContentPresenter).IsInReadOnlyMode = !StudioDllWrapper.Instance.IsObjectCheckedOut();
				((PresenterBase)ContentPresenter).SetReadOnlyMode(!StudioDllWrapper.Instance.IsObjectCheckedOut());
				ProjectManager.Instance.IsReadOnly = isVersionControlSupport && !StudioDllWrapper.Instance.IsObjectCheckedOut();
			}
		}

		private void Checkin()
		{
			// Without the check-in screen, the object is checked in at once with an empty comment
			// and is not kept checked out.
			if (StudioEnvironment.EnvironmentItem.ShowCheckinScreen)
			{
				var checkInCommentPresenter = new VersionControlCommentPresenter();

				IDialogContentProvider checkInContentProvider =
					new VersionControlOkCancelProvider { ContentPresenter = checkInCommentPresenter, Title = Resources.CheckInCommentWindowTitle_s };
				checkInContentProvider.PreferredSize = new Size(415, 240);

				var template = (ControlTemplate)checkInCommentPresenter.FindResource("CheckInTemplate");
				checkInCommentPresenter.VersionControlTemplate.Template = template;
				// The comment controls are disabled unless the version-control provider accepts
				// check-in comments.
				checkInCommentPresenter.IsEnabled = false;
				if (StudioDllWrapper.Instance.SupportsCommentOnCheckIn())
				{
					checkInCommentPresenter.IsEnabled = true;
				}


				// Cancelling the comment dialog skips the check-in, but the caller still runs
				// UpdateReadOnly.
				if (new DialogWindow(checkInContentProvider, ProjectManager.VsMainWindow, false, WindowStyle.None).ShowDialog() == true)
				{
					var result = (VersionControlCommentPresenterViewModel)checkInContentProvider.Data;
					var comment = result.Comment ?? string.Empty;
					var keepCheckedOut = result.KeepCheckedOut;
					StudioDllWrapper.Instance.CheckInObject(comment, keepCheckedOut, APPLICATION_PROPERTIES);
				}
				return;
			}
			StudioDllWrapper.Instance.CheckInObject(String.Empty, false, APPLICATION_PROPERTIES);
		}

		private void CheckOut()
		{
			if (StudioEnvironment.EnvironmentItem.ShowCheckoutScreen)
			{
				// IsReadOnly is cleared while the comment dialog is open and restored afterwards,
				// whether or not the checkout went ahead.
				bool oldReadValue = ProjectManager.Instance.IsReadOnly;
				ProjectManager.Instance.IsReadOnly = false;
				var windowPresenter = new VersionControlCommentPresenter();

				IDialogContentProvider CheckOutContentProvider =
					new VersionControlOkCancelProvider { ContentPresenter = windowPresenter, Title = Resources.CheckOutCommentWindowTitle_s };
				CheckOutContentProvider.PreferredSize = new Size(315, 105);
				var template = (ControlTemplate)windowPresenter.FindResource("CheckOutTemplate");
				windowPresenter.VersionControlTemplate.Template = template;
				windowPresenter.IsEnabled = false;
				if (StudioDllWrapper.Instance.SupportsCommentOnCheckOut())
				{
					windowPresenter.IsEnabled = true;
				}

				if (new DialogWindow(CheckOutContentProvider, ProjectManager.VsMainWindow, false, WindowStyle.None).ShowDialog() == true)
				{
					string comment = ((VersionControlCommentPresenterViewModel)CheckOutContentProvider.Data).Comment ?? string.Empty;
					StudioDllWrapper.Instance.CheckOutObject(comment, APPLICATION_PROPERTIES);
				}

				ProjectManager.Instance.IsReadOnly = oldReadValue;
				return;
			}

			StudioDllWrapper.Instance.CheckOutObject(String.Empty, APPLICATION_PROPERTIES);
		}

	}

	/// <summary>
	/// Holds a list of ThemeInfo entries and has no behaviour of its own.
	/// </summary>
	public class ThemesCollection
	{
		public List<ThemeInfo> Themes { get; set; }
	}

	public class ThemeInfo
	{
		public string Name { get; set; }
		public string ThemeName { get; set; }
		public string Description { get; set; }
		public bool isExposedFunctionality { get; set; }
	}

	/// <summary>
	/// Adapts the settings presenter to the revertible dialog flow. Its members decide whether the
	/// content changed, validate it and save it through the view model.
	/// </summary>
	public class WebGenerationSettingsContentProvider : RevertibleDialogContentProvider
	{
		private WebGenerationSettingsPresenter presenter;
		private WebGenerationSettingsViewModel webGenerationSettingsViewModel;
		private string errorMessage = string.Empty;

		public WebGenerationSettingsContentProvider(IDialogContentProvider wrapperProvider)
			: base(wrapperProvider)
		{
			// The check-in hook is attached only when the wrapper is a SaveCancelContentProvider.
			// Other wrappers just get the save and validation behaviour.
			SaveCancelContentProvider saveCancelContentProvider = wrapperProvider as SaveCancelContentProvider;
			if (saveCancelContentProvider != null)
			{
				saveCancelContentProvider.CheckIn_Event += SaveCancelContentProvider_CheckIn;
			}
			presenter = (WebGenerationSettingsPresenter)wrapperProvider.ContentPresenter;
			webGenerationSettingsViewModel = (WebGenerationSettingsViewModel)presenter.DataContext;
		}

		/// <summary>
		/// Validation runs only for modified content, but CommitStateChanges runs on every
		/// successful path, including when nothing changed.
		/// </summary>
		private bool SaveCancelContentProvider_CheckIn(object sender, EventArgs e)
		{
			if (ContentWasModified)
			{
				if (!CanProceed())
				{
					ShowCommitError();
					return false;
				}
			}

			CommitStateChanges();
			return true;
		}

		/// <summary>
		/// Pending text-box edits are committed first. Each nested check compares one group of
		/// stored values with the view model, so the first difference found makes the result true.
		/// The stored theme is ignored while the default theme is used, and when everything else
		/// matches, the result depends on the workspace name alone.
		/// </summary>
		protected override bool ContentWasModified
		{
			get
			{
				presenter.CommitCurrentEdit();
				ApplicationProperties.ApplicationProperties appProperties = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
				if (appProperties.WebProjectName.Equals(webGenerationSettingsViewModel.WebProjectName) && appProperties.OutputFolder.Equals(webGenerationSettingsViewModel.OutputFolder) && appProperties.SourceImagesFolder.Equals(webGenerationSettingsViewModel.SourceImagesFolder))
				{
					if (webGenerationSettingsViewModel.UsingDefaultTheme || appProperties.SelectedTheme.Equals(webGenerationSettingsViewModel.SelectedTheme.Name))
					{
						if (appProperties.GenerateMetadataOnly == webGenerationSettingsViewModel.GenerateMetadataOnly && appProperties.MultiLingualSupport == webGenerationSettingsViewModel.MultiLingualSupport && ProjectManager.Instance.MainComponent.ProgramsRepository.Isn2DisplayIdx(appProperties.StartupProgramISN) == webGenerationSettingsViewModel.StartupProgramIndex)
						{
							if (appProperties.UseWorkspace.Equals(webGenerationSettingsViewModel.UseWorkspace))
							{
								return !string.Equals(appProperties.WorkspaceName, webGenerationSettingsViewModel.WorkspaceName);
							}
						}
					}
				}
				return true;
			}
		}

		protected override void CommitStateChanges()
		{
			((WebGenerationSettingsViewModel)presenter.DataContext).SaveToSources();
		}

		/// <summary>
		/// Left empty in this provider.
		/// </summary>
		protected override void EnsureStateConsistency()
		{
		}

		protected override void RollbackStateChanges()
		{
		}

		protected override void SaveCurrentState()
		{
		}

		/// <summary>
		/// Shows the message set by the most recent CanProceed call.
		/// </summary>
		protected override void ShowCommitError()
		{
			MgMessageBox.Show(MainWindowHelper.CurrentWindowHwnd, errorMessage, Resources.CaptionError_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
		}

		/// <summary>
		/// Checks run in a fixed order and only the first failure is reported. For example, an
		/// invalid output folder hides a bad workspace name. A startup index of 0 skips the
		/// web-client program check, and the workspace checks run only when UseWorkspace is set.
		/// </summary>
		protected override bool CanProceed()
		{
			var currenPre = (WebGenerationSettingsViewModel)ContentPresenter.DataContext;
			errorMessage = null;
			var startupPrgmISN = ProjectManager.Instance.MainComponent.ProgramsRepository.DisplayIdx2Isn(currenPre.StartupProgramIndex);

			if (!ValidatePath(currenPre.OutputFolder))
			{
				errorMessage = Resources.WebApplicationInvalidFolderPath_s;
			}
			else if (!currenPre.GenerateMetadataOnly && !RunAngularProcess.ValidateProjectPathForExecution(currenPre.OutputFolder))
			{
				errorMessage = Resources.WebApplicationInvalidPathForExecution_s;
			}
			else if (!ValidatePath(currenPre.SourceImagesFolder))
			{
				errorMessage = Resources.ImageSourceInvalidFolderPath_s;
			}
			else if (currenPre.StartupProgramIndex != 0 && WebCommonUtil.GetAllWebclientProgramsISNs().Exists(x => x == startupPrgmISN) == false)
			{
				errorMessage = Resources.WebClientProgramIndexError_s;
			}
			else if (currenPre.UseWorkspace)
			{
				if (String.IsNullOrEmpty(currenPre.WorkspaceName))
				{
					errorMessage = Resources.WorkspaceNameMissing_s;
				}
				else if (System.Text.RegularExpressions.Regex.IsMatch(currenPre.WorkspaceName, @"[~;`:!@#\$%\^\&\*\(\)_=\+\[\{\}\]\|'\,\?\<\>\.\""]"))
				{
					errorMessage = Resources.BadWorkspaceName_s;
				}
				else if (currenPre.WorkspaceName.Equals(currenPre.WebProjectName, StringComparison.OrdinalIgnoreCase))
				{
					errorMessage = Resources.SameWorkspaceWebsiteNameNotAllowed_s;
				}
			}

			return string.IsNullOrEmpty(errorMessage);
		}

		/// <summary>
		/// A path is accepted only if GetAbsoluteFolder returns a non-empty result. Any exception
		/// it throws counts as an invalid path.
		/// </summary>
		private bool ValidatePath(string webAppFolderPath)
		{
			string absolutePath = null;
			try
			{
				absolutePath = PrepareAngularConfigFile.GetAbsoluteFolder(webAppFolderPath);
			}
			catch
			{
			}
			if (string.IsNullOrEmpty(absolutePath))
			{
				return false;
			}
			return true;
		}
	}
}
