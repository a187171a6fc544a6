/*
 * Provides the dialog for one program folder's web module settings: the web-module flag, the
 * module name and load-on-demand. The presenter builds a view model for the folder, the view model
 * copies the folder's values in and writes them back through the programs repository, and two
 * content providers run validation and saving. WebCommonUtil.ValidationWebModuleProperties
 * performs all validation, and its returned message is shown in an error box when it is not empty.
 * The folder ISN is kept in a static property, which the presenter's static program filter reads.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.WebModuleProperties
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using TorriMex.Common.Controls;
	using TorriMex.Common.Forms;
	using TorriMex.Common.Utils;
	using TorriMex.Studio.Environment;
	using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
	using TorriMex.Studio.Navigation;
	using TorriMex.Studio.Program.Forms;
	using TorriMex.Studio.Project;
	using TorriMex.Studio.Repositories;
	using TorriMex.Studio.Repositories.Programs;
	using TorriMex.Studio.Utils;
	using Properties;

	/// <summary>
	/// The title is the resource text followed by a space and the name of the presenter's folder.
	/// </summary>
	public class WebModulePropertiesSaveCancelContentProvider : OKCancelContentProvider
	{
		#region Constructor

		public WebModulePropertiesSaveCancelContentProvider(WebModulePropertiesPresenter presenter, int folderIsn) :
			base(Resources.Save_s)
		{
			ContentPresenter = presenter;
			string currentFolderName = ((WebModulePropertiesViewModel)presenter.DataContext).Folder.Name;
			this.Title = Resources.WebMgModuleProperties_s;
			this.Title += " " + currentFolderName;
		}

		#endregion Constructor

		#region Methods

		public override bool CanExecuteCommand(ICommand cmd)
		{
			return base.CanExecuteCommand(cmd);
		}

		/// <summary>
		/// Accept commits the focused text box, validates and saves, then returns OK. When
		/// validation fails, the error is shown and NotExecuted keeps the dialog open. Close and
		/// Cancel return Cancel, and other commands return NotExecuted.
		/// </summary>
		public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
		{
			var commandResult = CommandResult.NotExecuted;
			string errorMsg = string.Empty;

			if (cmd == CommonCommands.CloseCommand || cmd == CommonCommands.CancelCommand)
			{
				commandResult = CommandResult.Cancel;
			}
			else if (cmd == CommonCommands.AcceptCommand)
			{
				PresenterBase p = ContentPresenter as PresenterBase;
				if (p != null)
				{
					p.CommitCurrentEdit();
				}

				errorMsg = ((WebModulePropertiesViewModel)ContentPresenter.DataContext).ValidationMgModeulProperties();
				if (string.IsNullOrEmpty(errorMsg))
				{
					((WebModulePropertiesViewModel)p.DataContext).SaveToSources();
					commandResult = CommandResult.OK;
				}
				else
				{
					MgMessageBox.Show(MainWindowHelper.CurrentWindowHwnd, errorMsg, Resources.CaptionError_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
					commandResult = CommandResult.NotExecuted;
				}
			}

			return commandResult;
		}

		#endregion Methods
	}

	/// <summary>
	/// Interaction logic for WebModulePropertiesPresenter.xaml
	/// </summary>
	public partial class WebModulePropertiesPresenter : PresenterBase, INavigationDialogWindow 
	{
		#region Members

		/// <summary>
		/// Maps number keys to control names. The map is read-only to callers through ScreenFields.
		/// </summary>
		private Dictionary<int, string> screenFields = new Dictionary<int, string>()
		{
			{2, "WebModuleNameId"},
			{4, "StartupProgramTextBox"},
			{5, "RouteNameId"}
		};

		/// <summary>
		/// The property is static, so all presenters share it, and it holds the folder of the most
		/// recently created presenter.
		/// </summary>
		static public int FolderIsn { get; set; }

		#endregion Members

		#region Properties

		public override HelpWindowId HelpWindowId
		{
			get
			{
				return HelpWindowId.WebModuleProperties;
			}
		}

		public Dictionary<int, string> ScreenFields
		{
			get
			{
				return screenFields;
			}
		}


		#endregion Properties

		#region Constructor

		public WebModulePropertiesPresenter(int folderIsn)
		{
			FolderIsn = folderIsn;
			this.DataContext = new WebModulePropertiesViewModel(folderIsn);
			InitializeComponent();
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// For the program picker, the list starts at this folder's first program and has criteria
		/// disabled. Other zoom types get no extra data.
		/// </summary>
		protected override object GetZoomExtraData(ZoomType zoomType)
		{
			object retVal = null;
			switch (zoomType)
			{
				case ZoomType.SelectProgram:
					retVal = new PickListDialogExtraData()
					{
						StartDisplayIndex = ProjectManager.Instance.MainComponent.ProgramsRepository.GetStartIndexForFolder(FolderIsn),
						extraData = true,
						DisableCriterias = true
					};
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Accepts programs whose header ISN equals FolderIsn, and the folder itself. Every other
		/// item is filtered out.
		/// </summary>
		static private bool selectProgramItemForFolderFilter(object obj)
		{
			TaskHeader currentProgram = obj as TaskHeader;
			if (currentProgram != null && currentProgram.HeaderIsn == FolderIsn)
			{
				return true;
			}

			Folder currentProgramFolder = obj as Folder;
			if (currentProgramFolder != null && currentProgramFolder.Isn == FolderIsn)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only the StartupProgramIndex property is limited to the current folder. Other properties
		/// use the base filter.
		/// </summary>
		protected override Predicate<object> GetFilter(string propertyName)
		{
			if (propertyName.Equals("StartupProgramIndex"))
			{
				return selectProgramItemForFolderFilter;
			}

			return base.GetFilter(propertyName);
		}

		/// <summary>
		/// On save button event-> we need to handle Current edit.
		/// <returns></returns> 
		/// </summary>
		public override bool CommitCurrentEdit()
		{
			// Pushes the focused text box's pending text into its binding source so a save sees
			// text that was typed but not yet committed by losing focus.
			var focusedTextBox = Keyboard.FocusedElement as TextBox;
			if (focusedTextBox != null)
			{
				UIUtils.UpdateBoundSource(focusedTextBox);
			}

			return true;
		}

		#endregion Methods
	}

	public class WebModulePropertiesViewModel : INotifyPropertyChanged 
	{

		#region Members

		private bool isWebModule;
		private string webModuleNameOrg;
		private string webModuleName;
		private bool loadOnDemand;

		#endregion Members

		#region Properties

		public Folder Folder { get; private set; }

		public bool IsWebModule
		{
			get
			{
				return isWebModule;
			}
			set
			{
				if (isWebModule != value)
				{
					isWebModule = value;
					// An empty property name tells bindings that every property changed, which
					// refreshes dependent values such as EnabledWebModuleName and
					// IsLoadOnDemandSectionEnabled.
					OnPropertyChanged("");
				}
			}
		}

		/// <summary>
		/// Compares effective names, so a name left empty equals the folder name and does not count
		/// as a change.
		/// </summary>
		public bool webModuleNameWasUpdated
		{
			get
			{
				return !webModuleNameOrg.Equals(WebModuleName);
			}
		}

		/// <summary>
		/// When no name is stored, the folder name is returned. For a folder "Sales", setting
		/// "Sales" changes nothing, while setting "  Orders " stores "Orders".
		/// </summary>
		public string WebModuleName
		{
			get
			{
				if (string.IsNullOrEmpty(webModuleName))
				{
					return Folder.Name;
				}
				return webModuleName;
			}
			set
			{
				if (WebModuleName != value)
				{
					webModuleName = value.Trim();
					OnPropertyChanged("WebModuleName");
				}
			}
		}

		public bool EnabledWebModuleName
		{
			get
			{
				return IsWebModule;
			}
		}

		public bool LoadOnDemand
		{
			get
			{
				return loadOnDemand;
			}
			set
			{
				if (loadOnDemand != value)
				{
					loadOnDemand = value;
					// An empty property name refreshes all bindings, including
					// IsLoadOnDemandSectionEnabled.
					OnPropertyChanged("");
				}
			}
		}

		public bool IsLoadOnDemandSectionEnabled
		{
			get
			{
				return IsWebModule && LoadOnDemand;
			}
		}

		#endregion Properties

		#region Constructor

		static WebModulePropertiesViewModel()
		{
		}

		public WebModulePropertiesViewModel(int folderIsn)
		{
			Folder = ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.ByIsn(folderIsn) as Folder;
			LoadFromFolderProperties();
		}

		#endregion Constructor

		#region Methods

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, eventArgs);
			}
		}

		/// <summary>
		/// Writes the stored name field rather than the getter's fallback, so an empty name is
		/// saved empty instead of as the folder name.
		/// </summary>
		private void SaveToFolderProperties()
		{
			Folder.IsWebModule = IsWebModule;
			Folder.WebModuleName = webModuleName;
			Folder.LoadOnDemand = LoadOnDemand;
		}

		public void LoadFromFolderProperties()
		{
			IsWebModule = Folder.IsWebModule;
			WebModuleName = Folder.WebModuleName;
			// Captured after WebModuleName is assigned, so the original value is the effective
			// name, including the folder-name fallback.
			webModuleNameOrg = WebModuleName;
			LoadOnDemand = Folder.LoadOnDemand;
		}

		/// <summary>
		/// Copies the values into the Folder, updates its repository element, then saves the
		/// repository.
		/// </summary>
		public void SaveToSources()
		{
			SaveToFolderProperties();
			ProjectManager.Instance.MainComponent.ProgramsRepository.UpdateFolderElement(Folder);
			ProjectManager.Instance.MainComponent.ProgramsRepository.Save();
		}

		public string ValidationMgModeulProperties()
		{
			var retErrorMsg = string.Empty;
			// using the shared WebCommonUtil:
			retErrorMsg = WebCommonUtil.ValidationWebModuleProperties(Folder.Isn, IsWebModule, WebModuleName, LoadOnDemand);
			return retErrorMsg;
		}

		#endregion Methods
	}

	public class WebModulePropertiesContentProvider : RevertibleDialogContentProvider
	{
		#region Members
		private WebModulePropertiesPresenter presenter;
		private WebModulePropertiesViewModel webModulePropertiesViewModel;
		private string errorMessage = string.Empty;

		#endregion Members

		#region Properties

		/// <summary>
		/// Looked up again by ISN on every access, so comparisons use the repository's current
		/// folder.
		/// </summary>
		private Folder currentFolder { get { return ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.ByIsn(FolderIsn) as Folder; } }
		private int FolderIsn { get; set; }

		#endregion Properties

		#region Constructor

		public WebModulePropertiesContentProvider(IDialogContentProvider wrapperProvider, int folderIsn)
			: base(wrapperProvider)
		{
			FolderIsn = folderIsn;
			presenter = (WebModulePropertiesPresenter)wrapperProvider.ContentPresenter;
			webModulePropertiesViewModel = (WebModulePropertiesViewModel)presenter.DataContext;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Reports a change when any of the three settings differs from the stored folder. The name
		/// is compared through the view model's effective-name check.
		/// </summary>
		protected override bool ContentWasModified
		{
			get
			{
				presenter.CommitCurrentEdit();

				return currentFolder.IsWebModule != webModulePropertiesViewModel.IsWebModule ||
						webModulePropertiesViewModel.webModuleNameWasUpdated ||
						currentFolder.LoadOnDemand != webModulePropertiesViewModel.LoadOnDemand
						;
			}
		}

		public override System.Windows.Size PreferredSize { get { return new System.Windows.Size(535, 150); } }

		protected override void CommitStateChanges()
		{
			((WebModulePropertiesViewModel)presenter.DataContext).SaveToSources();
		}

		/// <summary>
		/// Left empty because edits stay in the view model until CommitStateChanges writes them.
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

		protected override void ShowCommitError()
		{
			MgMessageBox.Show(MainWindowHelper.CurrentWindowHwnd, errorMessage, Resources.CaptionError_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
		}

		/// <summary>
		/// Keeps the validation message for ShowCommitError. Only an empty message lets the commit
		/// go ahead.
		/// </summary>
		protected override bool CanProceed()
		{
			errorMessage = ((WebModulePropertiesViewModel)ContentPresenter.DataContext).ValidationMgModeulProperties();
			return string.IsNullOrEmpty(errorMessage);
		}

		#endregion Methods
	}

}
