/*
 * Hosts a WPF panel that publishes, republishes and unpublishes the endpoints of one service on an
 * API gateway, through APIMgmtCommonUtility calls made with the static installation path. The
 * parameterized constructor binds the view model, wires the three routed commands to their buttons
 * and sets control states from the endpoints-available flag and the service ID. Each action works
 * on the view model's SelectedEndpoint. Its APIID decides the path: an empty APIID means a first
 * publish (CreateAPI, then CreateKey for non-OPEN modes), and a set APIID means RepublishAPI or
 * unpublish. After each action SetControlsForRepublish turns the publish button into Publish or
 * Republish. For service "7698", publish and unpublish also create or delete a shared metadata API
 * depending on whether any endpoint is still marked published.
 */
using TorriMex.Studio.Forms;
using CommandType = TorriMex.Studio.Forms.CommandType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Torrimex.iBolt.Common.Resources;
using System.Windows.Input;
using Torrimex.iBolt.Common.APIManagement.APISettings;
using Torrimex.iBolt.Common.APIManagement.Common;
using System.Configuration;
using Torrimex.iBolt.Common.Controls;
using Torrimex.iBolt.Common.Controls.Windows;
using Torrimex.iBolt.Common.APIManagement.Model;
using Torrimex.iBolt.Common.APIManagement.ViewModel;
using TorriMex.iBolt;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Help;
using TorriMex.Common.Controls.DataGrid;
using System.Data;
using System.Threading;
using Torrimex.iBolt.Common.Help;

namespace Torrimex.iBolt.Common.APIManagement
{
    /// <summary>
    /// Interaction logic for PubishAPIHelper.xaml
    /// </summary>
    public partial class PubishAPIHelper : UserControl, IiBGeneric, IVsCommandHandler
    {
         /// <summary>
         /// Supplies the grid rows (PublishAPIHelperList) and the SelectedEndpoint that every
         /// handler reads and writes; only the four-argument constructor assigns it.
         /// </summary>
         PublishAPIHelperViewModel _viewModel;
         /// <summary>
         /// Makes all gateway calls (create, update, delete, keys, policies, metadata); the Cancel
         /// handler sets it to null.
         /// </summary>
         APIMgmtCommonUtility _commonUtility;
         /// <summary>
         /// Starts true and gates control enabling, the listen-path box and
         /// SetControlsForRepublish; the settings dialog can raise it from false to true but
         /// nothing here lowers it again.
         /// </summary>
         bool _endpointsAvailable = true;
         /// <summary>
         /// Compared against "7698" to pick the listen-path rule, the listen-path box state and the
         /// metadata API steps.
         /// </summary>
         string _serviceID = string.Empty;
        /// <summary>
        /// Static, so all instances share it and each parameterized construction overwrites it;
        /// every settings load and gateway call in the class passes this value.
        /// </summary>
        public static string _installationPath = string.Empty;

         /// <summary>
         /// Routed commands for the settings, publish and unpublish buttons; their CanExecute
         /// handlers accept every call, so the buttons' IsEnabled values set in code decide whether
         /// they can be used.
         /// </summary>
         public static readonly RoutedCommand CallSettingsWindow = new RoutedCommand("CallSettingsWindow", typeof(PubishAPIHelper));
         public static readonly RoutedCommand PublishAPICommand = new RoutedCommand("PublishAPICommand", typeof(PubishAPIHelper));
         public static readonly RoutedCommand UnpublishAPICommand = new RoutedCommand("UnpublishAPICommand", typeof(PubishAPIHelper));
                
         /// <summary>
         /// Set to Cancel by the Cancel button and to OK by SaveData; the host reads it after the
         /// panel closes.
         /// </summary>
         public DialogCloseResult CloseResult { get; private set; }
        public event CancelData onCancel;
        public event CloseWindow onClose;
        public event SaveData onSave;
        /// <summary>
        /// Filled with the dialog theme by MergeResourceDictonary and added to this control's
        /// merged dictionaries.
        /// </summary>
        public System.Windows.ResourceDictionary ResDir = new System.Windows.ResourceDictionary();
          
        public PubishAPIHelper()
        {
            // Only loads the XAML; no view model, theme, commands or bindings are set up, so the
            // handlers that use _viewModel need the other constructor.
            InitializeComponent();
        }
       /// <summary>
       /// Initilaizes a new instance of the <see cref="PubishAPIHelper"/> class.
       /// </summary>
       /// <param name="viewModel">The ViewModel.</param>
       /// <param name="endpointsAvailable">if set to <c>true</c> [endpoints available].</param>
       /// <param name="serviceID">The ServiceID.</param>
       /// <param name="installationPath">The installationpath.</param>
        public PubishAPIHelper(PublishAPIHelperViewModel viewModel, bool endpointsAvailable, string serviceID, string installationPath)
        {
            // The named controls used below exist only after InitializeComponent, so it has to run
            // first.
            InitializeComponent();
            // Merges the dialog theme before the DataContext is set, so themed styles are present
            // when bindings first apply.
            MergeResourceDictonary();
            _commonUtility = new APIMgmtCommonUtility();
            _viewModel = viewModel;
            // XAML bindings such as the grid rows and detail fields resolve against this view
            // model.
            this.DataContext = viewModel;
            _endpointsAvailable = endpointsAvailable;
            _serviceID = serviceID;
            _installationPath = installationPath;
            // Adds a numbered index column to the endpoint grid.
            dgEndpoints.AddIndexColumn();
            //To handle cell navigation  using Tab key
            this.PreviewKeyDown += new KeyEventHandler(PubishAPIHelper_PreviewKeyDown);                        
            // Each button raises its routed command; the bindings added next on this control catch
            // the commands as they bubble up from the buttons.
            btnAPISettings.Command = CallSettingsWindow;
            btnPublish.Command = PublishAPICommand;
            btnUnPublish.Command = UnpublishAPICommand;
            CommandBindings.Add(new CommandBinding(CallSettingsWindow, CallSettingsWindow_Executed, CallSettingsWindow_CanExecute));
            CommandBindings.Add(new CommandBinding(PublishAPICommand, PublishAPICommand_Executed, PublishAPICommand_CanExecute));
            CommandBindings.Add(new CommandBinding(UnpublishAPICommand, UnpublishAPICommand_Executed, UnpublishAPICommand_CanExecute));
            // Unpublish starts disabled; a selection with a non-empty APIID turns it on through
            // SetControlsForRepublish.
            btnUnPublish.IsEnabled = false;
            // Enables or disables the grid, detail fields and Publish button in one step from the
            // availability flag.
            SetControlsWhenEndpointsAvailable(_endpointsAvailable);
            // Fills each row's APIURL from the gateway URL before the user sees the grid.
            UpdateViewModelDataFromSettings(_endpointsAvailable);
            // Must follow SetControlsWhenEndpointsAvailable because it overrides the listen-path
            // box state that call just set; for service "7698" the box ends up disabled.
            EnableListenPath(_serviceID);
        }

        private void MergeResourceDictonary()
        {
            // Pack URI for DialogTheme.xaml inside the iBolt.Common assembly; assigning it to
            // Source loads the dictionary.
            Uri DialogThemeUri = new Uri("pack://application:,,,/iBolt.Common;component/Themes/DialogThemes/DialogTheme.xaml");
            ResDir.Source = DialogThemeUri;
            this.Resources.MergedDictionaries.Add(ResDir);
        }
        
        /// <summary>
        /// the cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _commonUtility = null;
            // CloseResult is set before onCancel is raised, so a handler already sees Cancel; with
            // no subscribers nothing else happens.
            CloseResult = DialogCloseResult.Cancel;
            if (onCancel != null)
                onCancel();
        }

        /// <summary>
        /// handles the dgEndpoints selectionchanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgEndpoints_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection can change to nothing, for example when the grid is cleared, and then the
            // buttons and header are left as they were.
            if (_viewModel.SelectedEndpoint != null)
            {
                // Trimmed copies of the endpoint fields; only apiID and apiName are used further
                // here, and endpointName only decides whether the header changes.
                string apiID = _viewModel.SelectedEndpoint.APIID.Trim();
                string isPublished = _viewModel.SelectedEndpoint.IsPublished;
                string endpointName = _viewModel.SelectedEndpoint.EndpointName.Trim();
                string apiName = _viewModel.SelectedEndpoint.APIName.Trim();
                // The Publish/Republish state follows the newly selected row's APIID.
                SetControlsForRepublish(apiID);
                if (!string.IsNullOrEmpty(endpointName))
                {
                    // Header shows the API name plus the Details resource text, so API name
                    // "Orders_Get" gives "Orders_Get " followed by that text.
                    gpAPIDetails.Header = apiName + " " + Resource.Details;
                }
               
            }           
        }
        
        /// <summary>
        /// Method to enable or disable controls depending on endpoints availability
        /// </summary>
        /// <param name="trueFalse"></param>
        private void SetControlsWhenEndpointsAvailable(bool trueFalse)
        {
            // One flag drives the nine controls together; the Unpublish button is left to
            // SetControlsForRepublish.
            dgEndpoints.IsEnabled = trueFalse;
            txtAPIName.IsEnabled = trueFalse;
            txtListenPath.IsEnabled = trueFalse;
            txtTargetURL.IsEnabled = trueFalse;
            btnTargetURL.IsEnabled = trueFalse;
            txtAPIURL.IsEnabled = trueFalse;
            btnAPIURL.IsEnabled = trueFalse;
            cmbAuthenticationType.IsEnabled = trueFalse;
            btnPublish.IsEnabled = trueFalse;
        }

        /// <summary>
        /// METHOD to set controls for Republish
        /// </summary>
        /// <param name="apiID"></param>
        private void SetControlsForRepublish(string apiID)
        {
            // Does nothing when the grid is empty or endpoints are unavailable, leaving the
            // buttons in their current state.
            if (dgEndpoints.Items != null && dgEndpoints.Items.Count > 0 && _endpointsAvailable)
            {
                // A non-empty APIID means the endpoint is already on the gateway: the button reads
                // Republish and Unpublish is enabled; an empty APIID shows Publish with Unpublish
                // disabled.
                if (!string.IsNullOrEmpty(apiID))
                {
                    btnPublish.Content = Resource.Republish;
                    btnPublish.IsEnabled = true;
                    btnUnPublish.IsEnabled = true;                    
                }
                else
                {
                    btnPublish.Content = Resource.Publish;
                    btnUnPublish.IsEnabled = false;
                    btnPublish.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// handles the dgEndpoints GotFocus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgEndpoints_GotFocus(object sender, RoutedEventArgs e)
        {
            // Returning focus to the grid re-selects the view model's SelectedEndpoint, so the
            // highlighted row matches the row the handlers act on.
            dgEndpoints.SelectedItem = _viewModel.SelectedEndpoint; 
        }

        /// <summary>
        /// Method To Handle Cells Naavigation Using Tab key Mainly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PubishAPIHelper_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            #region reinitilaze varibales
            // When the key event comes from something that is not a FrameworkElement, the as-cast
            // yields null and the handler does nothing.
            FrameworkElement sOrgElement = e.OriginalSource as FrameworkElement;           
               
                if (sOrgElement != null)
                {

                    int columnIndex;
                    //For Navigating Through Tabpages
                    if (sOrgElement.DataContext.GetType() == typeof(PublishAPIHelperModel))
                    {
                        if (e.Key == Key.Tab)
                        {
                            columnIndex = 0;
                            // Tab moves on only while a row is being edited and a cell is current;
                            // otherwise columnIndex stays 0 and nothing is moved.
                            if (dgEndpoints.CurrentColumn != null && dgEndpoints.IsEditingRow)
                            {
                                columnIndex = dgEndpoints.CurrentColumn.DisplayIndex;
                                // With no selection the first row is used; editing DisplayIndex 2
                                // on row 3 calls SetFocusOn(3, 3), the next column of the same
                                // row.
                                int selectedRow = dgEndpoints.SelectedIndex == -1 ? 0 : dgEndpoints.SelectedIndex;
                                dgEndpoints.SetFocusOn(selectedRow, columnIndex + 1);
                            }
                        }

                        //To Avoid Multiples Calls Of Setfocuson method..
                        e.Handled = false;
                    }
                        //For Navigating Through Alldatatypes
                    else
                    {
                        // IndexOf gives -1 when nothing is selected, which the Up and Down
                        // branches below handle.
                        int selectedIndex = dgEndpoints.Items.IndexOf(dgEndpoints.SelectedItem);

                        if (e.Key == Key.Down)
                        {
                            // At the last row Down does nothing; with no selection (-1) and at
                            // least one row, Down selects row 0; with an empty grid -1 equals
                            // Count - 1 and nothing changes.
                            if (selectedIndex != dgEndpoints.Items.Count - 1)
                            { 
                                     // The grid index is used to index PublishAPIHelperList, so
                                     // both have to list the rows in the same order.
                                     _viewModel.SelectedEndpoint = _viewModel.PublishAPIHelperList[selectedIndex + 1];
                            }
                            // Marking the key handled stops the grid's own arrow handling from
                            // moving the selection a second time.
                            e.Handled = true;

                        }
                        else if (e.Key == Key.Up)
                        {
                            // Up from the first row or with no selection (-1) leaves the selection
                            // unchanged.
                            if (selectedIndex > 0)
                            { 
                            _viewModel.SelectedEndpoint = _viewModel.PublishAPIHelperList[selectedIndex - 1];
                        }
                            e.Handled = true;                          
                    }
                }
            #endregion
            }
        }
        #region implements for iBGeneric
        /// <summary>
        /// NavigateArgs for ErrorMsg
        /// </summary>
        public StudioError.NavigateArgs ErrorToNavigate { get; set; }
        /// <summary>
        /// private List of NavigateArgs
        /// </summary>
        public List<StudioError.NavigateArgs> NavigateArgsErrorsCollection
        {
            // The getter returns null and the setter discards its value, so no error list is kept.
            get { return null; }

            set { }
        }
        #endregion
        /// <summary>
        /// Checks if the command can be executed
        /// </summary>
        /// <param name="command">CommandType</param>
        /// <returns>The command Enable/Disable State</returns>
        public bool CanExec(CommandType command)
        {
            // Only Help is reported as available to the host; every other command ID is disabled.
            switch (command.ID)
            {
                case StudioCommand.Help:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Get the help key
        /// </summary>
        /// <returns>help key</returns>
        public string GetHelpKey()
        {
            
                // Same key that HandleCommand passes to the help viewer.
                return HelpContextIds.API_Management_HelpKey;
                
        }

        /// <summary>
        /// Get the title of the window
        /// </summary>
        /// <returns>window title</returns>
        public string GetTitle()
        {
            // Title text the host shows for this panel.
            return Resource.APIMgmtWindowTitle;
        }
        /// <summary>
        /// Handling Command
        /// </summary>
        /// <param name="command">CommandType</param>
        public void HandleCommand(CommandType command)
        {

            // Only Help is acted on; other command IDs fall through without effect.
            switch (command.ID)
            {
                case StudioCommand.Help:
                    HelpPage.ShowHelp(GetHelpKey());
                    break;
            }
        }

        /// <summary>
        /// IsDirty
        /// </summary>
        /// <returns>true in case of this condition</returns>
        public Boolean IsDirty()
        {
            // Returns true whatever the panel's state.
            return true;
        }
        /// <summary>
        /// Check whether the data could be saved
        /// </summary>
        /// <param name="CtrlName">The name of the input field</param>
        /// <param name="ErrorMessage">The appropriate error message</param>
        /// <returns>Boolean answer</returns>
        public bool IsSaveValid(out string CtrlName, out string ErrorMessage)
        {
            // Host-level save check: outputs are empty and the result is true; the field checks
            // run in SaveValid before a publish instead.
            CtrlName = string.Empty;
            ErrorMessage = string.Empty;

            return true;
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure, so only one message is shown;
        /// the caller must make sure SelectedEndpoint is not null.
        /// </summary>
        private bool SaveValid()
        {
            // API name and listen path are required for every authentication type.
            if (string.IsNullOrEmpty(_viewModel.SelectedEndpoint.APIName))
            {
                iBMessageBox.ErrorMessage(Resource.APINameEmpty);
                return false;
            }
            if (string.IsNullOrEmpty(_viewModel.SelectedEndpoint.ListenPath))
            {
                iBMessageBox.ErrorMessage(Resource.ListenPathEmpty);
                return false;
            }
            if (string.IsNullOrEmpty(_viewModel.SelectedEndpoint.Username))
            {
                // An empty username fails only for BASIC; for OPEN or AUTHTOKEN it passes.
                if (_viewModel.SelectedEndpoint.AuthenticationType == AuthTypeEnum.BASIC.ToString())
                {
                    iBMessageBox.ErrorMessage(Resource.UsernameEmpty);
                    return false;
                }
            }
            if (string.IsNullOrEmpty(_viewModel.SelectedEndpoint.Password))
            {
                // Same rule for the password: required only when the type is BASIC.
                if (_viewModel.SelectedEndpoint.AuthenticationType == AuthTypeEnum.BASIC.ToString())
                {
                    iBMessageBox.ErrorMessage(Resource.PasswordEmpty);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Navigate to the relevant error control
        /// </summary>
        public void NavigateToError()
        {
        }

        /// <summary>
        /// Save the data
        /// </summary>
        public void SaveData()
        {
            // Only records OK as the close result; nothing is written here.
            CloseResult = DialogCloseResult.OK;
        }

        /// <summary>
        /// Method to update viewodel from settings
        /// </summary>
        private void UpdateViewModelDataFromSettings(bool endpointsAvailable)
        {
            // With endpoints unavailable the existing APIURL values are left unchanged.
            if (endpointsAvailable)
            {
                // Base URL read from the gateway settings.
                string url = APIMgmtCommonUtility.GetGatewayURL();
                foreach (PublishAPIHelperModel endpointModel in _viewModel.PublishAPIHelperList)
                {
                    // Nothing is inserted between the base URL and the listen path, so base "G/"
                    // with path "Svc_Ep" gives "G/Svc_Ep/"; the base must carry its own separator.
                    endpointModel.APIURL = url + endpointModel.ListenPath + "/";
                }
                if (_viewModel.SelectedEndpoint != null)
                {
                    // The selected endpoint is updated too, which covers it whether or not it is
                    // one of the list's objects.
                    _viewModel.SelectedEndpoint.APIURL = url + _viewModel.SelectedEndpoint.ListenPath + "/";
                }
            }
        }
       
        /// <summary>
        /// Handles the CallSettingsWindow Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void CallSettingsWindow_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Settings are read again from the installation path each time the dialog opens.
            APIMgmtSettingsViewModel viewmodelObj = APIMgmtCommonUtility.LoadAPISettingsXMLForURL(_installationPath);
            APIMgmtSettings apiMgmtSettings = new APIMgmtSettings(viewmodelObj);
            // Shown modally, so the lines below run only after the dialog closes.
            StepWindowContainer apiSettingsDialog = new StepWindowContainer(apiMgmtSettings, new ServerSettingsWindowExitStrategy());
            apiSettingsDialog.ShowDialog();
            // Closing with anything but OK leaves the flag, URLs and controls unchanged.
            if (apiMgmtSettings.CloseResult == DialogCloseResult.OK)
            {
                // The flag is only raised when the settings file now exists; if it does not, the
                // earlier value is kept.
                bool endpointsAvailable = APIMgmtCommonUtility.CheckServerSettingsFileExists(_installationPath);
                if (endpointsAvailable)
                { 
                    _endpointsAvailable = endpointsAvailable;
                }
                // Rebuilds every APIURL because the gateway URL may have changed in the dialog.
                UpdateViewModelDataFromSettings(_endpointsAvailable);                
                // Controls are re-enabled only when the grid has rows; this step never disables
                // them.
                if (dgEndpoints.Items != null && dgEndpoints.Items.Count > 0 && _endpointsAvailable)
                {
                    SetControlsWhenEndpointsAvailable(true);
                }                
            }
        }

        /// <summary>
        /// Handles the CallSettingsWindow CanExecute Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void CallSettingsWindow_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Always executable and marked handled, so the command does not route further.
            args.CanExecute = true;
            args.Handled = true;
        }


        /// <summary>
        /// Handles Unloaded Event Of The User Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PubishAPIHelper_Unloaded(object sender, RoutedEventArgs e)
        {
             //To Unsubscribe The Event.
            PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(PubishAPIHelper_PreviewKeyDown);
            
        }

        /// <summary>
        /// Method to enable/Disable the controls based on Authentication type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbAuthenticationType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no selected endpoint or no authentication type, the else branch hides all three
            // credential areas.
            if (_viewModel.SelectedEndpoint != null && _viewModel.SelectedEndpoint.AuthenticationType != null)
            {
                string authType = _viewModel.SelectedEndpoint.AuthenticationType;
                // OPEN needs no credentials, so username, password and token areas are hidden; an
                // unrecognised type string changes nothing.
                if (authType == AuthTypeEnum.OPEN.ToString())
                {                    
                    APIUserName.Visibility = System.Windows.Visibility.Collapsed;
                    APIPassword.Visibility = System.Windows.Visibility.Collapsed;
                    APIAuthToken.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (authType == AuthTypeEnum.BASIC.ToString())
                {
                    
                    // BASIC shows the username and password inputs and the token area.
                    APIUserName.Visibility = System.Windows.Visibility.Visible;
                    APIPassword.Visibility = System.Windows.Visibility.Visible;
                    APIAuthToken.Visibility = System.Windows.Visibility.Visible;

                }
                else if (authType == AuthTypeEnum.AUTHTOKEN.ToString())
                {                   
                    // AUTHTOKEN shows only the token area and clears the stored username and
                    // password, so SaveValid and later gateway calls see empty credentials.
                    APIUserName.Visibility = System.Windows.Visibility.Collapsed;
                    APIPassword.Visibility = System.Windows.Visibility.Collapsed;
                    APIAuthToken.Visibility = System.Windows.Visibility.Visible;
                    _viewModel.SelectedEndpoint.Username = string.Empty;
                    _viewModel.SelectedEndpoint.Password = string.Empty;

                }
            }
            else
            {
                //If user doesn't select any item in grid to remove the red border highlight
                APIUserName.Visibility = System.Windows.Visibility.Collapsed;
                // Hidden together with the username area when there is nothing to show.
                APIPassword.Visibility = System.Windows.Visibility.Collapsed;
                APIAuthToken.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Method to retrive policy and keyID
        /// </summary>
        /// <param name="apiModel"></param>
        /// <param name="authMode"></param>
        private string[] RetrievePolicyAndKeyID(APIMgmtSettingsViewModel apiModel, string authMode)
        {
            // Returns a two-element array of policy ID then key ID; an entry stays null when
            // nothing is decoded for it.
            string policyID = string.Empty; string keyID = string.Empty;
            string[] auth = new string[2];
            // The decryption key is produced by EncryptionService.GetRealKey from a fixed byte
            // array.
            byte[] key = Services.EncryptionService.GetRealKey(new byte[] { /* KEY_PLACEHOLDER */ });
            Services.EncryptionService encryptionService = new Services.EncryptionService();
            // For OPEN mode no lookup is made and both entries stay null.
            if (authMode != AuthTypeEnum.OPEN.ToString())
            {
                if (apiModel.AuthPolicy != null)
                {
                    // Takes the first stored policy whose AuthMode matches the requested mode.
                    AuthPolicyModel authPolicy = apiModel.AuthPolicy.Where(po => po.AuthMode == authMode).FirstOrDefault();
                    if (authPolicy != null)
                    {
                        if (!string.IsNullOrEmpty(authPolicy.PolicyID))
                        {
                             // Stored IDs are Base64; they are turned back into text and then
                             // decrypted with the key.
                             policyID = encryptionService.Decrypt(Utils.Base64ToText(authPolicy.PolicyID), true, key);
                             auth[0] = policyID;
                        }
                        // Repeats the outer condition, so once a policy matches its KeyID is
                        // always decoded.
                        if (authMode != AuthTypeEnum.OPEN.ToString())
                        {
                             keyID = encryptionService.Decrypt(Utils.Base64ToText(authPolicy.KeyID), true, key);
                             auth[1] = keyID;
                        }
                    }
                }
            }
            return auth;
        }

        /// <summary>
        /// Method to create API
        /// </summary>
        private Model.ResultModel CreateAPI()
        {
            // Returns the utility's result rewritten for the caller: on success ResultID carries
            // the new APIID and Message the user text.
            string successMessage = string.Empty;
            
            string endpointName = _viewModel.SelectedEndpoint.EndpointName.Trim();
            string apiName = _viewModel.SelectedEndpoint.APIName.Trim();
            // The utility receives the whole view model, so the selected endpoint's current fields
            // decide what is created.
            Model.ResultModel resultObj = _commonUtility.CreateAPI(_viewModel, _installationPath);
            if (resultObj.ErrorCode == 0)
            {
                // Utility returns ResultID "12" and Message "a1b2": the endpoint gets ID "12" and
                // APIID "a1b2", and the returned ResultID becomes "a1b2".
                _viewModel.SelectedEndpoint.ID = resultObj.ResultID;
                _viewModel.SelectedEndpoint.APIID = resultObj.Message;
                // Marking the row published here is what later lets PublishMetadataAPI find a
                // published endpoint.
                _viewModel.SelectedEndpoint.IsPublished = "Yes";
                successMessage = apiName + " " + Resource.PublishAPIMessage;
                resultObj.ResultID = resultObj.Message;
                resultObj.Message = successMessage;
            }
            else
            {
                successMessage = Resource.PublishAPIError + " " + apiName;                
                // Any failure is normalised to ErrorCode 1 and ResultID "0", and the utility's own
                // message is replaced by the publish error plus the API name.
                resultObj.ResultID = "0";
                resultObj.ErrorCode = 1;                
                resultObj.Message = successMessage;
            }
            
            return resultObj;
        }

        /// <summary>
        /// Method to over write the API
        /// </summary>
        /// <param name="apiModel"></param>
        /// <param name="resultObj"></param>
        /// <param name="authMode"></param>
        /// <param name="keyID"></param>
        /// <param name="policyID"></param>
        private void OverwriteAPI(APIMgmtSettingsViewModel apiModel, ResultModel resultObj, string authMode, string keyID, string policyID)
        {
            // Trim on the selected endpoint's fields means none of them may be null.
            string endpointName = _viewModel.SelectedEndpoint.EndpointName.Trim();
            string id = string.Empty;
            string apiid = string.Empty;
            string apiName = _viewModel.SelectedEndpoint.APIName.Trim();
            string publishStatus = _viewModel.SelectedEndpoint.IsPublished;
            string userName = _viewModel.SelectedEndpoint.Username.Trim();
            string password = _viewModel.SelectedEndpoint.Password.Trim();
            
            // Nothing changes unless the user confirms the overwrite.
            var msg = iBMessageBox.ConfirmMessageOKCancel("API with name " + apiName + " already exists. Do yo want overwrite it?");
            if (msg == iBMessageBoxResult.OK)
            {
                // Here the result's Message becomes the endpoint ID and its ResultID the APIID;
                // both are stored before UpdateAPI because that call reads them from the view
                // model.
                id = resultObj.Message;
                apiid = resultObj.ResultID;
                _viewModel.SelectedEndpoint.APIID = apiid;
                _viewModel.SelectedEndpoint.ID = id;
                resultObj = _commonUtility.UpdateAPI(_viewModel, _installationPath);
                if (resultObj.ErrorCode == 0)
                {
                    // The row is marked published only after the update succeeds.
                    _viewModel.SelectedEndpoint.IsPublished = "Yes"; //Set Publish Status Of Selected API To Yes
                    UpdateKeyAndPolicy(apiid, keyID, policyID, apiName, authMode, userName, password);                    
                    // The returned APIID switches the button to Republish.
                    SetControlsForRepublish(_viewModel.SelectedEndpoint.APIID);                    
                    iBMessageBox.MessageOK(apiName + " " + Resource.PublishAPIMessage);
                }
                else
                {
                    // A failed update leaves IsPublished as it was but keeps the new IDs.
                    iBMessageBox.ErrorMessage(Resource.PublishAPIError + " " + apiName);
                }
            }
            else
            { return;}            
        }       
        
        /// <summary>
        /// METHOD TO REPUBLISH API
        /// </summary>
        /// <param name="viewModelObj"></param>
        /// <param name="apiModel"></param>
        private void RepublishAPI(PublishAPIHelperViewModel viewModelObj, APIMgmtSettingsViewModel apiModel)
        {
            // keyID and policyID stay empty throughout; policyID is passed to GenerateKey as is.
            string keyID = string.Empty; string policyID = string.Empty;
            ResultModel resultObj;
            string apiName = string.Empty;
            try
            {
                // APIID is captured before the update and written back afterwards, so the row
                // keeps the same gateway ID.
                string apiID = _viewModel.SelectedEndpoint.APIID.Trim();
                string endpointName = _viewModel.SelectedEndpoint.EndpointName.Trim();
                string authMode = _viewModel.SelectedEndpoint.AuthenticationType.Trim();
                apiName = _viewModel.SelectedEndpoint.APIName.Trim();
                string publishStatus = _viewModel.SelectedEndpoint.IsPublished;
                string userName = _viewModel.SelectedEndpoint.Username.Trim();
                string password = _viewModel.SelectedEndpoint.Password.Trim();
                string authToken = string.Empty;
                string authTokenID = string.Empty;
                string apiids = string.Empty;
                string updatedAuthToken = string.Empty;
                //Show confirmation MessageBox
                if (iBMessageBox.ConfirmMessageOKCancel(Resource.RepublishAPI + " " + apiName + "?") == iBMessageBoxResult.OK)
                {
                    // The current token is read before the update so the old key can be removed
                    // afterwards.
                    updatedAuthToken = _viewModel.SelectedEndpoint.AuthToken.Trim();
                    // Sends the whole view model; a non-zero ErrorCode skips every step below and
                    // shows the utility's message.
                    resultObj = _commonUtility.UpdateAPI(viewModelObj, _installationPath);
                    if (resultObj.ErrorCode == 0)
                    {
                        string successMessage = apiName + " " + Resource.RepublishAPIMessage;
                        //Setting Publish Status Of The API In Datagrid//
                        _viewModel.SelectedEndpoint.IsPublished = "Yes";
                        // Restores the APIID captured at the start.
                        _viewModel.SelectedEndpoint.APIID = apiID;
                        //Removing existing authtoken//
                        if (!string.IsNullOrEmpty(updatedAuthToken))
                        {
                            // The old key is removed only when the endpoint had a token.
                            _commonUtility.RemoveKeyForAPI(apiID, updatedAuthToken, _installationPath);
                        }
                        if (authMode != AuthTypeEnum.OPEN.ToString())
                        {
                            //Updating The Generated Key For Republished API//
                            resultObj = _commonUtility.GenerateKey(apiID, apiName, policyID, authMode, userName, password, _installationPath);
                            // On success the new key's token is taken from ResultID.
                            if (resultObj.ErrorCode == 0)
                            {
                                authToken = resultObj.ResultID;
                            }
                            else
                            {
                                successMessage = Resource.CreateKeyError + " " + apiName;
                            }
                            // If GenerateKey fails, authToken is still empty here, so the
                            // endpoint's token is cleared rather than kept. The key error is
                            // then shown below instead of the success message.
                            _viewModel.SelectedEndpoint.AuthToken = authToken;
                        }
                        else
                        {
                            // Switching to OPEN drops all credentials and the token from the row.
                            _viewModel.SelectedEndpoint.Username = string.Empty;
                            _viewModel.SelectedEndpoint.Password = string.Empty;
                            _viewModel.SelectedEndpoint.AuthToken = string.Empty;

                        }
                        //Set Controls To Enable State
                        SetControlsForRepublish(_viewModel.SelectedEndpoint.APIID); 
                        // For non-OPEN modes resultObj now holds the key result, so a key failure
                        // shows the key error; for OPEN it is still the successful update result.
                        if (resultObj.ErrorCode == 0)
                        {
                            iBMessageBox.MessageOK(successMessage);
                        }
                        else
                        {
                            iBMessageBox.ErrorMessage(successMessage);
                        }
                    }
                    else
                    {
                            // Update failure: the utility's message is shown unchanged and the row
                            // is not touched.
                            iBMessageBox.ErrorMessage(resultObj.Message.ToString());
                        }
                    }
                }
            
            catch (Exception e1)
            {               
                // Any exception in the steps above, such as Trim on a null field, ends in the
                // generic publish error with the API name, which may be empty if it was not read
                // yet.
                iBMessageBox.ErrorMessage(Resource.PublishAPIError + " " + apiName);
            }
        }

        /// <summary>
        /// Method to update keypolicy
        /// </summary>
        private string UpdateKeyAndPolicy(string apiID, string keyID, string policyID, string apiName, string authMode, string userName, string password)
        {
            // Returns empty for OPEN or success; the error text is returned only when ErrorCode is
            // exactly 1.
            string successMessage = string.Empty;
            if (authMode != AuthTypeEnum.OPEN.ToString())
            {

                ResultModel resultObj = _commonUtility.UpdateKey(apiID, keyID, policyID, apiName, authMode, userName, password, _installationPath);
                if (resultObj.ErrorCode == 1)
                {
                    successMessage = Resource.UpdateKeyError;
                }
            }
            return successMessage;
        }
        /// <summary>
        /// Method to create policy
        /// </summary>
        /// <param name="apiID"></param>
        /// <param name="authMode"></param>
        private ResultModel CreatePolicy(string apiID, string authMode)
        {
            // On success the message reads the PolicyID resource text, " : " and the new policy
            // ID; failure is normalised to ErrorCode 1, ResultID "0" and the policy error text.
            string successMessage = string.Empty;
            ResultModel resultObj = _commonUtility.GeneratePolicy(apiID, _viewModel.SelectedEndpoint.APIName.Trim(), authMode, _installationPath);
            if (resultObj.ErrorCode == 0)
            {
                successMessage = Resource.PolicyID + " : " + resultObj.ResultID;                
                resultObj.Message = successMessage;
            }
            else
            {
                successMessage = Resource.CreatePolicyError;
                resultObj.ResultID = "0";
                resultObj.ErrorCode = 1;
                resultObj.Message = successMessage;
            }
            return resultObj;
        }
        /// <summary>
        /// Method to generate key
        /// </summary>
        /// <param name="apiID"></param>
        /// <param name="authMode"></param>
        /// <param name="policyID"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private ResultModel CreateKey(string apiID, string authMode, string policyID, string userName, string password)
        {
            // On success ResultID holds the new token and Message reads the AuthToken resource
            // text, " : " and the token; failure gives ErrorCode 1, ResultID "0" and the key
            // error, to which callers add the API name.
            string successMessage = string.Empty;
            ResultModel resultObj = _commonUtility.GenerateKey(apiID, _viewModel.SelectedEndpoint.APIName.Trim(), policyID, authMode, userName, password, _installationPath);
            if (resultObj.ErrorCode == 0)
            {
                successMessage = Resource.AuthToken + " : " + resultObj.ResultID;
                resultObj.Message = successMessage;
            }
            else
            {
                successMessage = Resource.CreateKeyError;
                resultObj.ResultID = "0";
                resultObj.ErrorCode = 1;
                resultObj.Message = successMessage;
            }
            return resultObj;
        }

        /// <summary>
        /// Method to set dfault values while unpublishing API
        /// </summary>
        private void SetDefaultValues()
        {           
            // Returns the row to its unpublished state: IDs cleared, IsPublished "No", OPEN with
            // empty credentials and token.
            _viewModel.SelectedEndpoint.APIID = string.Empty;
            _viewModel.SelectedEndpoint.IsPublished = "No";
            _viewModel.SelectedEndpoint.ID = string.Empty;
            _viewModel.SelectedEndpoint.APIID = string.Empty;
            // Default name is service name, underscore, endpoint name: service "Orders" and
            // endpoint "Get" give "Orders_Get".
            _viewModel.SelectedEndpoint.APIName = _viewModel.ServiceName + "_" + _viewModel.SelectedEndpoint.EndpointName;
            if (_serviceID == "7698")
            {
                // For service "7698" the path sits under the metadata API name, e.g. "Meta/Get";
                // every other service reuses the default API name as its path.
                _viewModel.SelectedEndpoint.ListenPath = _viewModel.MetaDataAPIName + "/" + _viewModel.SelectedEndpoint.EndpointName;
            }
            else
            {
                _viewModel.SelectedEndpoint.ListenPath = _viewModel.ServiceName + "_" + _viewModel.SelectedEndpoint.EndpointName;
            }
            _viewModel.SelectedEndpoint.AuthenticationType = AuthTypeEnum.OPEN.ToString();
            _viewModel.SelectedEndpoint.Username = string.Empty;
            _viewModel.SelectedEndpoint.Password = string.Empty;
            _viewModel.SelectedEndpoint.AuthToken = string.Empty;
        }                       

        /// <summary>
        /// Handles Publish API Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void PublishAPICommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // SaveValid runs only when an endpoint is selected, because the && stops at the null
            // check.
            if (_viewModel.SelectedEndpoint != null && SaveValid())
            {
                ResultModel resultObj;
                APIMgmtSettingsViewModel apiMgmtSettingsObj;
                string successMessage = string.Empty;
                string endpointName = _viewModel.SelectedEndpoint.EndpointName.Trim();
                string apiID = _viewModel.SelectedEndpoint.APIID.Trim();
                string apiName = _viewModel.SelectedEndpoint.APIName.Trim();
                string publishStatus = _viewModel.SelectedEndpoint.IsPublished;
                string userName = _viewModel.SelectedEndpoint.Username.Trim();
                string password = _viewModel.SelectedEndpoint.Password.Trim();
                string authMode = _viewModel.SelectedEndpoint.AuthenticationType;
                string policyID = string.Empty;
                string keyID = string.Empty;
                // The loaded settings are only passed on to RepublishAPI.
                apiMgmtSettingsObj = APIMgmtCommonUtility.LoadAPISettingsXMLForURL(_installationPath);
                // A non-empty APIID means the endpoint already exists on the gateway, so it is
                // republished instead of created.
                if (!string.IsNullOrEmpty(apiID))
                {
                    RepublishAPI(_viewModel, apiMgmtSettingsObj);
                }
                else
                {
                    string authToken = string.Empty;
                    string authTokenID = string.Empty;
                    bool keyCreated = true;
                    // CreateAPI stores ID and APIID on the row and marks it published when it
                    // succeeds.
                    resultObj = CreateAPI();
                    successMessage = resultObj.Message;
                    if (resultObj.ErrorCode == 0)
                    {                        
                        // ResultID holds the APIID because CreateAPI rewrote it that way.
                        apiID = resultObj.ResultID;
                        if (authMode != AuthTypeEnum.OPEN.ToString())
                        {
                            if (authMode == AuthTypeEnum.BASIC.ToString())
                            {
                                // Only BASIC waits 300 ms on the calling thread before the key
                                // request.
                                Thread.Sleep(300);
                            }
                            // policyID is still empty when the key is requested.
                            resultObj = CreateKey(apiID, authMode, policyID, userName, password);
                            if (resultObj.ErrorCode == 0)
                            {
                                authTokenID = resultObj.ResultID;                                
                            }
                            else
                            {
                                // The API stays created and published, but the key error with the
                                // API name is shown instead of the success text.
                                keyCreated = false;
                                successMessage = resultObj.Message + " " + apiName;
                            }
                        }
                        if (authMode != AuthTypeEnum.OPEN.ToString())
                        {
                            // AuthToken is set to the new key, or to empty if CreateKey failed.
                            // The publish then reports the key error in that case.
                            _viewModel.SelectedEndpoint.AuthToken = authTokenID;
                        }

                        // For service "7698" this runs after CreateAPI marked the row "Yes", so
                        // PublishMetadataAPI finds at least one published endpoint.
                        if (_serviceID == "7698")
                        {
                            PublishMetadataAPI();
                        }
                        
                        // The new APIID turns the button into Republish and enables Unpublish.
                        SetControlsForRepublish(apiID);
                        // A failed key request is reported as an error even though the API itself
                        // was created.
                        if (keyCreated)
                        {
                            iBMessageBox.MessageOK(successMessage);
                        }
                        else
                        {
                            iBMessageBox.ErrorMessage(successMessage);
                        }
                    }
                    else
                    {
                        // CreateAPI failed, so only its normalised error is shown and the row is
                        // not changed.
                        iBMessageBox.ErrorMessage(successMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Publish API CanExecute Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void PublishAPICommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Always executable; button state is managed through IsEnabled elsewhere.
            args.CanExecute = true;
            args.Handled = true;
        }

        /// <summary>
        /// Handles Unpublish API Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UnpublishAPICommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            string successMessage = string.Empty;
            APIMgmtSettingsViewModel apiMgmtSettingsObj = APIMgmtCommonUtility.LoadAPISettingsXMLForURL(_installationPath);
            // Without a selected endpoint nothing is done.
            if (_viewModel.SelectedEndpoint != null)
            {
                string apiID = _viewModel.SelectedEndpoint.APIID.Trim();
                string apiName = _viewModel.SelectedEndpoint.APIName.Trim();
                string endpointName = _viewModel.SelectedEndpoint.EndpointName.Trim();
                string authType = _viewModel.SelectedEndpoint.AuthenticationType;
                string policyID = string.Empty;
                string keyID = string.Empty;

                string userName = string.Empty;
                string password = string.Empty;
                string authToken = string.Empty;
                // The token is captured now because SetDefaultValues clears it before anything
                // else could read it.
                authToken = _viewModel.SelectedEndpoint.AuthToken.Trim();

                // An endpoint with no APIID is not on the gateway, so there is nothing to
                // unpublish.
                if (!string.IsNullOrEmpty(apiID))
                {                    
                    var msg = iBMessageBox.ConfirmMessageOKCancel(Resource.UnpublishAPI + " " + apiName + "?");
                    if (msg == iBMessageBoxResult.OK)
                    {
                        // Deletion must come before SetDefaultValues, since the utility reads the
                        // selected endpoint's IDs from the view model; the returned text is shown
                        // to the user afterwards.
                        string delResult = _commonUtility.DeleteAPI(_viewModel, _installationPath);
                        // The key is removed using the APIID and token read before the reset.
                        _commonUtility.RemoveKeyForAPI(apiID, authToken, _installationPath);                       
                        // Resetting marks this row "No", which the metadata check below relies on.
                        SetDefaultValues();
                        if (_serviceID == "7698")
                        {
                            // With this row reset, the metadata API is deleted only if no other
                            // endpoint is still published.
                            DeleteMetadataAPI(_viewModel.MetaDataAPIName, _viewModel.MetaDataAPIID, _viewModel.MetaDataID);
                        }
                        iBMessageBox.MessageOK(delResult);
                        // An empty APIID makes the button read Publish and disables Unpublish.
                        SetControlsForRepublish(string.Empty); //if No APIID then it should show Publish.
                    }
                }
            }
        }

        /// <summary>
        /// Handles Unpublish API CanExecute Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UnpublishAPICommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
            args.Handled = true;
        }

        /// <summary>
        /// method to copy the text to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTargetURL_Click(object sender, RoutedEventArgs e)
        {
            // Copies the trimmed target URL of the selected endpoint to the clipboard.
            Clipboard.SetText(_viewModel.SelectedEndpoint.TargetURL.Trim());
        }

        /// <summary>
        /// method to copy the text to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAPIURL_Click(object sender, RoutedEventArgs e)
        {
            // Copies the trimmed gateway URL built by UpdateViewModelDataFromSettings.
            Clipboard.SetText(_viewModel.SelectedEndpoint.APIURL.Trim());
        }
        /// <summary>
        /// method to copy the text to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAPIAuthToken_Click(object sender, RoutedEventArgs e)
        {
            // Copies the trimmed token stored after a key was generated.
            Clipboard.SetText(_viewModel.SelectedEndpoint.AuthToken.Trim());
        }
        /// <summary>
        /// method to enable listenpath textbox
        /// </summary>
        /// <param name="serviceID"></param>
        private void EnableListenPath(string serviceID)
        {
            // When endpoints are unavailable the box keeps the disabled state set earlier.
            if (_endpointsAvailable)
            {
                if (serviceID == "7698")
                {
                    // For service "7698" the listen path is not editable; SetDefaultValues builds
                    // it from the metadata API name.
                    txtListenPath.IsEnabled = false;
                }
                else
                {
                    txtListenPath.IsEnabled = true;
                }
            }
        }
        #region "METADATA API METHODS"
        /// <summary>
        /// Mehtod to create meta data api
        /// </summary>
        /// <param name="metaDataAPIName"></param>
        /// <param name="installationPath"></param>
        private ResultModel CreateMetadataAPI(string metaDataAPIName, string installationPath)
        {
            // On success the metadata IDs are stored in the view model, where DeleteMetadataAPI
            // later reads them; the returned Message is the metadata API name on success or
            // failure.
            string successMessage = string.Empty;
            ResultModel resultObj = _commonUtility.CreateMetadataAPI(metaDataAPIName, installationPath);
            if (resultObj.ErrorCode == 0)
            {
                // Message is kept as MetaDataAPIID and ResultID as MetaDataID, and ResultID is
                // then replaced by that APIID.
                _viewModel.MetaDataAPIID = resultObj.Message;
                _viewModel.MetaDataID = resultObj.ResultID;
                successMessage = metaDataAPIName;
                resultObj.ResultID = resultObj.Message;
                resultObj.Message = successMessage;
            }
            else
            {
                successMessage = metaDataAPIName ;
                // Failure is normalised to ErrorCode 1 and ResultID "0".
                resultObj.ResultID = "0";
                resultObj.ErrorCode = 1;
                resultObj.Message = successMessage;
            }
            return resultObj;
        }

        /// <summary>
        /// Method to PublishMetaData API
        /// </summary>
        private void PublishMetadataAPI()
        {
            string metaDataAPIName = _viewModel.MetaDataAPIName;
            // Looks for any row marked "Yes"; with none, no server check is made.
            var result = _viewModel.PublishAPIHelperList.Where(api => api.IsPublished == "Yes").FirstOrDefault();
            //If an API is published, the MetadataAPI should be created if it does not exist on the server
            if(result!=null)
            { 
            // The metadata API is created only when the check succeeds with ResultID "0"; any
            // other result leaves it alone.
            ResultModel resultObj = _commonUtility.CheckMetaDataAPIExists(metaDataAPIName, _installationPath);
            if (resultObj.ErrorCode == 0 && resultObj.ResultID == "0")
            {
                // The creation result is not shown to the user.
                resultObj = CreateMetadataAPI(metaDataAPIName, _installationPath);               
            }
        }
        }

        /// <summary>
        /// Method to delete the metadataAPI
        /// </summary>
        /// <param name="metaDataName"></param>
        /// <param name="metadataAPIID"></param>
        /// <param name="metadataID"></param>
        private void DeleteMetadataAPI(string metaDataName, string metadataAPIID, string metadataID)
        {
            string success=string.Empty;
            // Checks the rows after the current one was reset, so only other published endpoints
            // keep the metadata API alive.
            var result = _viewModel.PublishAPIHelperList.Where(api => api.IsPublished == "Yes").FirstOrDefault();
            //When there are no other published API's , delete metadataAPI
            if (result == null)
            {
                // Uses the name and IDs stored when the metadata API was created.
                _commonUtility.DeleteMetadataAPI(metaDataName, metadataAPIID, metadataID, _installationPath);
            }            
        }
        #endregion
    }
}
