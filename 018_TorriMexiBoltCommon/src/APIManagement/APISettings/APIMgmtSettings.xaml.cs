using TorriMex.Studio.Forms;
using CommandType = TorriMex.Studio.Forms.CommandType;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xaml;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using TorriMex.Common.Controls;
using TorriMex.Common;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Controls;
using Torrimex.iBolt.Common.Help;
using System.Text.RegularExpressions;
using Torrimex.iBolt.Common.StudioError;
using Torrimex.iBolt.Common.APIManagement.Common;
using System.Data;
using System.ComponentModel.Composition;
using System.Xml;
using Microsoft.VisualStudio.Shell;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.APIManagement.APISettings
{
    /// <summary>
    /// Interaction logic for APIMgmtSettings.xaml
    /// </summary>
    public partial class APIMgmtSettings : UserControl, IiBGeneric, IVsCommandHandler
    {


        public static readonly RoutedCommand ValidateApiCommand = new RoutedCommand("ValidateApiCommand", typeof(APIMgmtSettings));
        /// <summary>
        /// SaveAPIDataCommand is called on Save
        /// </summary>
        public static readonly RoutedCommand SaveApiDataCommand = new RoutedCommand("SaveApiDataCommand", typeof(APIMgmtSettings));

        private APIMgmtSettingsViewModel _viewModel;

        private APIMgmtCommonUtility _commonUtility;

        bool okProcess = false;

        /// <summary>
        /// Gets the status of the window that indicates whether Ok is pressed/Cancel is pressed/Close button is pressed
        /// </summary>
        public DialogCloseResult CloseResult { get; private set; }

        /// <summary>
        ///  Contains the value of the flag which indicates that the layout changed in the window or not
        /// </summary>
        private bool _isDirty = false;

        /// <summary>
        /// Raised to inform that Cancel has been pressed by the dialog window
        /// </summary>
        public event CancelData onCancel;

        /// <summary>
        /// Raised to inform that Ok has been pressed by the dialog window is closed
        /// </summary>
        public event CloseWindow onClose;

        /// <summary>
        /// Raised to inform that Ok has been pressed by the dialog window
        /// </summary>
        public event SaveData onSave;

      
        public ResourceDictionary ResDir = new ResourceDictionary();

        /// <summary>
        /// Initializes a new instance of the APIMgmtSettings class
        /// </summary>
        public APIMgmtSettings()
        {
            InitializeComponent();
            SetControlsIfFilePresent();

        }

        /// <summary>
        /// Initializes a new instance of the APIMgmtSettings class
        /// </summary>
        /// <param name="viewModel">API settings view model object</param>
        public APIMgmtSettings(APIMgmtSettingsViewModel viewModel)
        {
            // InitializeComponent must run first, because btnValidate and btnOK exist only after
            // it has run.
            InitializeComponent();
            MergeResourceDictonary();

            this._commonUtility = new APIMgmtCommonUtility();

            if (viewModel != null)
            {
                this._viewModel = viewModel;
            }
            else
            {
                this._viewModel = new APIMgmtSettingsViewModel();
            }

            this.DataContext = this._viewModel;
            btnValidate.Command = ValidateApiCommand;
            btnOK.Command = SaveApiDataCommand;
            // The bindings sit on this control, so the routed commands raised by the buttons
            // inside it bubble up to these handlers.
            CommandBindings.Add(new CommandBinding(ValidateApiCommand, ValidateApiCommand_Executed, ValidateApiCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(SaveApiDataCommand, SaveApiDataCommand_Executed, SaveApiDataCommand_CanExecute));

             // Zoom events raised inside the dialog are stopped here. See ZoomHandler.
             this.AddHandler(Zoomable.ZoomEvent, new RoutedEventHandler(ZoomHandler));
        }

        /// <summary>
        /// Merge the theme resource disctionary to the main window.
        /// </summary>
        private void MergeResourceDictonary()
        {
            // Pack URI into the iBolt.Common assembly. The theme is merged into this control's own
            // resources, so it applies only to this control's subtree.
            Uri uri = new Uri("pack://application:,,,/iBolt.Common;component/Themes/DialogThemes/DialogTheme.xaml");
            ResDir.Source = uri;
            this.Resources.MergedDictionaries.Add(ResDir);

        }

        /// <summary>
        /// Disables the validate and OK buttons.
        /// </summary>        
        private void SetControlsIfFilePresent()
        {
            // The parameterless constructor binds no view model and no commands, so both buttons
            // are disabled.
            btnValidate.IsEnabled = false;
            btnOK.IsEnabled = false;
        }

        /// <summary>
        /// Handler of CANCEL Click
        /// </summary>        
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this._commonUtility = null;
            // CloseResult is set before onCancel is raised, so handlers already see Cancel. The
            // event may have no subscribers.
            this.CloseResult = DialogCloseResult.Cancel;
            if (onCancel != null)
            {
                onCancel();
            }
        }

        /// <summary>
        /// Gets or sets the error to navigate to
        /// </summary>
        public NavigateArgs ErrorToNavigate { get; set; }

        /// <summary>
        /// Gets or set the NavigateArgsErrorsCollection
        /// </summary>
        public List<NavigateArgs> NavigateArgsErrorsCollection { get; set; }

        /// <summary>
        /// Function to stop the zoom propagation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ZoomHandler(object sender, RoutedEventArgs args)
        {
            // Marking the event handled stops it bubbling past this control to its ancestors.
            args.Handled = true;
        }

        /// <summary>
        /// Function to check whether the command can be handled or not
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool CanExec(CommandType command)
        {
            // Only Help is reported as executable. Every other studio command yields false.
            bool isCmdCanExec = false;

            StudioCommand studioCommand = command.ID;
            switch (studioCommand)
            {
                case StudioCommand.Help:
                    isCmdCanExec = true;
                    break;
            }

            return isCmdCanExec;
        }

        /// <summary>
        /// Function to Handle the Commands which are executed
        /// </summary>
        /// <param name="command"></param>
        public void HandleCommand(CommandType command)
        {
            StudioCommand studioCommand = command.ID;
            switch (studioCommand)
            {
                case StudioCommand.Help:
                    HelpPage.ShowHelp(GetHelpKey());
                    break;
            }

        }

        /// <summary>
        /// Function to return the Help Key
        /// </summary>
        public string GetHelpKey()
        {
            return HelpContextIds.API_Mgmt_Server_Settings_HelpKey;
        }

        /// <summary>
        /// Function to return the tilte of the window
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            return Torrimex.iBolt.Common.Resources.Resource.APISettingsWindowTitle;
        }

        /// <summary>
        /// Indicates whether the values are changed in this control or not
        /// </summary>
        /// <returns></returns>
        public bool IsDirty()
        {
            return _isDirty;
        }

        /// <summary>
        /// Checks whether the saved data is valid or not
        /// </summary>
        /// <param name="CtrlName"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public bool IsSaveValid(out string CtrlName, out string ErrorMessage)
        {
            CtrlName = string.Empty;
            ErrorMessage = string.Empty;

            // The checks run in a fixed order and stop at the first empty field. CtrlName must
            // match the x:Name in the XAML so the caller can find the control. Null and empty both
            // fail, but whitespace-only text passes. Ports and the admin id are not checked.
            if (string.IsNullOrEmpty(_viewModel.DashboardHost))
            {
                CtrlName = "txtDashboardHost";
                ErrorMessage = Resource.DashboardHostEmpty;
                return false;
            }
            else
                if (string.IsNullOrEmpty(_viewModel.GatewayHost))
                {
                    CtrlName = "txtGatewayHost";
                    ErrorMessage = Resource.GatewayHostEmpty;
                    return false;
                }

                else
                    if (string.IsNullOrEmpty(_viewModel.OrganizationId))
                    {
                        CtrlName = "txtOrganizationId";
                        ErrorMessage = Resource.OrganizationIdEmpty;
                        return false;
                    }

                    else
                        if (string.IsNullOrEmpty(_viewModel.DashboardAuthID))
                        {
                            CtrlName = "txtAuthorizationId";
                            ErrorMessage = Resource.DashboardAuthIdEmpty;
                            return false;
                        }

            return true;
        }

        /// <summary>
        /// Not Handle 
        /// </summary>
        public void NavigateToError()
        {

        }

        /// <summary>
        /// Saves the API settings
        /// </summary>
        /// <returns></returns>
        private void Save()
        {
            // Success is detected by comparing against the literal "Success". Any other result
            // shows the error box and leaves CloseResult unchanged.
            var validate = _commonUtility.SaveOrUpdateAPISettings(_viewModel, string.Empty, string.Empty, string.Empty);

            if (validate == "Success")
            {
                // Once _commonUtility is cleared, Save cannot run again on this instance.
                this._commonUtility = null;
                this.CloseResult = DialogCloseResult.OK;
            }
            else
            {
                iBMessageBox.MessageOK(Torrimex.iBolt.Common.Resources.Resource.ServerSettingsErrorMessage);
            }

        }
        /// <summary>
        /// Saves the API settings and marks the control as not dirty
        /// </summary>
        /// <returns></returns>
        public void SaveData()
        {

            // Save reports its own failure through a message box. The state below is reset only
            // when Save succeeded, which clears _commonUtility.
            Save();
            if (this._commonUtility != null)
            {
                return;
            }
            this._isDirty = false;
            this._commonUtility = null;
            this.CloseResult = DialogCloseResult.OK;
        }

        /// <summary>
        /// To allow only numeric value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericOnly(object sender, TextCompositionEventArgs e)
        {
            e.Handled = IsTextNumeric(e.Text);
        }

        /// <summary>
        /// Returns true when the text holds any character outside 0-9, so NumericOnly marks such
        /// input handled and it never reaches the port box. A digit-only string like "8080" returns
        /// false and is let through. Pasted text and the Space key do not raise PreviewTextInput,
        /// so they are not filtered here.
        /// </summary>
        private static bool IsTextNumeric(string str)
        {
            Regex reg = new Regex("[^0-9]");
            return reg.IsMatch(str);
        }

        private void ValidateAPI()
        {
            string message = string.Empty;
            bool isValidated = false;

            // The first delegate fills message and isValidated, and the second delegate reads
            // them. They are shared only through these captured locals, so the first must run to
            // completion before the second shows the result.
            Utils.WithProgressBar(args =>
            {
                var task = new Action(() =>
                {

                    try
                    {
                        // Only the exact string "Success" counts as valid. Any other return value,
                        // and any exception, is reported with the same ValidateAPIError text, and
                        // the exception detail is dropped. The static call does not use
                        // _commonUtility, so validation still works after that field has been
                        // cleared.
                        message = APIMgmtCommonUtility.ReloadAPIToValidate(_viewModel);
                        if (message == "Success")
                        {
                            isValidated = true;
                            message = Torrimex.iBolt.Common.Resources.Resource.ValidateAPIMessage;
                        }
                        else
                        {
                            message = Torrimex.iBolt.Common.Resources.Resource.ValidateAPIError;
                        }
                    }
                    catch (Exception)
                    {
                        message = Torrimex.iBolt.Common.Resources.Resource.ValidateAPIError;
                    }
                });
                task();

            }, args =>
            {
                if (isValidated)
                {
                    iBMessageBox.MessageOK(message);
                }
                else
                {
                    iBMessageBox.ErrorMessage(message);
                }
            }, true, true, true);
        }

        private void ValidateApiCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            ValidateAPI();
        }

        private void ValidateApiCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Always executable, so WPF never disables the button on its own. Handled stops the
            // query from travelling further.
            args.CanExecute = true;
            args.Handled = true;
        }

        private void SaveApiDataCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (onClose != null)
            {
                onClose();
            }
            else if (onCancel != null)
            {
                this.onCancel();
            }

        }

        private void SaveApiDataCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Always executable. Handled stops the query from going on to outer bindings.
            args.CanExecute = true;
            args.Handled = true;
        }

        private void txtDashboardHost_LostFocus(object sender, RoutedEventArgs e)
        {
            // Fills the gateway host from the dashboard host only while the gateway host is empty,
            // so a value the user already typed is never overwritten. For example, a dashboard
            // host of " host1 " gives a gateway host of "host1", and the dashboard value itself
            // stays untrimmed.
            if (string.IsNullOrEmpty(_viewModel.GatewayHost))
            {
                _viewModel.GatewayHost = _viewModel.DashboardHost.Trim();
            }
        }

    }


    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below. It fills every string with
    /// empty and creates an empty AuthPolicy, so a file that lacks an element still loads as empty
    /// rather than null.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("APIMgmt_Settings")]
    public class APIMgmtSettingsViewModel : DependencyObject, INotifyPropertyChanged
    {
        private string _dashboardHost;
        private string _dashboardPort;
        private string _gatewayHost;
        private string _gatewayPort;
        private string _organizationId;
        private string _dashboardAuthId;
        private string _adminAuthId;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name passed in must match the property name exactly, or bindings on that property
        /// will not refresh. Setters raise the event even when the value is unchanged.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        [System.Xml.Serialization.XmlElement("DashboardHost")]
        public string DashboardHost
        {
            get
            {
                return _dashboardHost;
            }
            set
            {
                _dashboardHost = value;
                NotifyPropertyChanged("DashboardHost");
            }
        }

        [System.Xml.Serialization.XmlElement("DashboardPort")]
        public string DashboardPort
        {
            get
            {
                return _dashboardPort;
            }
            set
            {
                _dashboardPort = value;
                NotifyPropertyChanged("DashboardPort");
            }
        }

        [System.Xml.Serialization.XmlElement("GatewayHost")]
        public string GatewayHost
        {
            get
            {
                return _gatewayHost;
            }
            set
            {
                _gatewayHost = value;
                NotifyPropertyChanged("GatewayHost");
            }
        }

        [System.Xml.Serialization.XmlElement("GatewayPort")]
        public string GatewayPort
        {
            get
            {
                return _gatewayPort;
            }
            set
            {
                _gatewayPort = value;
                NotifyPropertyChanged("GatewayPort");
            }
        }

        [System.Xml.Serialization.XmlElement("OrganizationId")]
        public string OrganizationId
        {
            get
            {
                return _organizationId;
            }
            set
            {
                _organizationId = value;
                NotifyPropertyChanged("OrganizationId");
            }
        }

        [System.Xml.Serialization.XmlElement("DashboardAuthID")]
        public string DashboardAuthID
        {
            get
            {
                return _dashboardAuthId;
            }
            set
            {
                _dashboardAuthId = value;
                NotifyPropertyChanged("DashboardAuthID");
            }
        }

        /// <summary>
        /// Each entry is written as a child element of &lt;AuthPolicy&gt;. Without an XmlArrayItem
        /// attribute, XmlSerializer names the item elements after the type, AuthPolicyModel. The
        /// XmlRoot "Row" on that class applies only when it is serialized on its own.
        /// </summary>
        [XmlArray("AuthPolicy")]
        public ObservableCollection<AuthPolicyModel> AuthPolicy
        {
            get { return _authPolicy; }
            set
            {
                _authPolicy = value;
                NotifyPropertyChanged("AuthPolicy");
            }
        }
        private ObservableCollection<AuthPolicyModel> _authPolicy;



        /// <summary>
        /// AdminAuthID lives in a dependency property, unlike the other settings, which are plain
        /// fields. Because the class derives from DependencyObject, GetValue and SetValue may only
        /// be called on the thread that created the instance.
        /// </summary>
        public static readonly DependencyProperty AdminAuthIDProperty =
            DependencyProperty.Register("AdminAuthID", typeof(string), typeof(APIMgmtSettingsViewModel));
        /// <summary>
        /// To Store admin auth ID - encrypted format
        /// </summary>
        [System.Xml.Serialization.XmlElement("AdminAuthID")]
        public string AdminAuthID
        {
            get
            {
                // A value that was never set is returned as null.
                return (string)GetValue(AdminAuthIDProperty);
            }
            set
            {
                SetValue(AdminAuthIDProperty, value);
                NotifyPropertyChanged("AdminAuthID");
            }
        }

        /// <summary>
        /// Initializes a new instance of the APIMgmtSettingsViewModel class
        /// </summary>
        public APIMgmtSettingsViewModel()
        {
            DashboardHost = string.Empty;
            DashboardPort = string.Empty;
            GatewayHost = string.Empty;
            GatewayPort = string.Empty;
            OrganizationId = string.Empty;
            DashboardAuthID = string.Empty;
            AdminAuthID = string.Empty;

            AuthPolicy = new ObservableCollection<AuthPolicyModel>();
        }

        /// <summary>
        /// Initializes a new instance of the APIMgmtSettingsViewModel class
        /// </summary>
        /// <param name="commonUtility">API management common utility object</param>
        public APIMgmtSettingsViewModel(APIMgmtCommonUtility commonUtility)
        {
            // No property is preset to empty here. When the loader returns null, every string
            // keeps its default value.
            LoadAPISettingsXML(commonUtility);
        }

        /// <summary>
        /// To load APISettings from XML
        /// </summary>
        private void LoadAPISettingsXML(APIMgmtCommonUtility commonUtility)
        {
            // Settings are read from the installation path held by PubishAPIHelper.
            APIMgmtSettingsViewModel objAPIMgmtSettingsViewModel = commonUtility.LoadAPISettingsXMLTemp(PubishAPIHelper._installationPath);
            if (objAPIMgmtSettingsViewModel != null)
            {
                this.DashboardHost = objAPIMgmtSettingsViewModel.DashboardHost;
                this.DashboardPort = objAPIMgmtSettingsViewModel.DashboardPort;
                this.GatewayHost = objAPIMgmtSettingsViewModel.GatewayHost;
                this.GatewayPort = objAPIMgmtSettingsViewModel.GatewayPort;
                this.OrganizationId = objAPIMgmtSettingsViewModel.OrganizationId;
                this.DashboardAuthID = objAPIMgmtSettingsViewModel.DashboardAuthID;
                this.AdminAuthID = objAPIMgmtSettingsViewModel.AdminAuthID;
                this.AuthPolicy = objAPIMgmtSettingsViewModel.AuthPolicy;
            }
        }
    }

    /// <summary>
    /// Root element name used only when a single policy is serialized. All three strings start
    /// empty, never null.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("Row")]
    public class AuthPolicyModel : INotifyPropertyChanged
    {
        private string _authMode;
        private string _policyID;
        private string _keyID;

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// To Store Auth mode 
        /// </summary>
        [System.Xml.Serialization.XmlElement("AuthMode")]
        public string AuthMode
        {
            get
            {
                return _authMode;
            }
            set
            {
                _authMode = value;
                NotifyPropertyChanged("AuthMode");
            }
        }

        /// <summary>
        /// To Store Policy ID
        /// </summary>
        [System.Xml.Serialization.XmlElement("PolicyID")]
        public string PolicyID
        {
            get
            {
                return _policyID;
            }
            set
            {
                _policyID = value;
                NotifyPropertyChanged("PolicyID");
            }
        }


        /// <summary>
        /// To Store KeyID
        /// </summary>
        [System.Xml.Serialization.XmlElement("KeyID")]
        public string KeyID
        {
            get
            {
                return _keyID;
            }
            set
            {
                _keyID = value;
                NotifyPropertyChanged("KeyID");
            }
        }

        /// <summary>
        /// Inititalise credential policy 
        /// </summary>
        public AuthPolicyModel()
        {
            AuthMode = string.Empty;
            PolicyID = string.Empty;
            KeyID = string.Empty;
        }
    }
}
