/*
 * Drives a dialog that generates web client output for the project's programs, either for programs
 * the caller passed in or for a mode chosen by checking whether the application was already
 * generated. The constructor fills the view model, the dialog buttons and the program-selection
 * binding. The dialog host then routes button presses through CanExecuteCommand and
 * ExecuteCommand. On Generate, the UI thread validates and prepares the run through
 * RunAngularProcess, opens a status window, and hands the module list to a background worker. The
 * worker runs the phases in a fixed order (project, route map, images, modules, components) and
 * reports to that window, marshalling error dialogs and completion back to StudioDispatcher. The
 * view model, the status screen and the worker manager are the state shared between the dialog
 * thread and the worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.ApplicationProperties;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using static TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils.WebCommonUtil;
using static TorriMex.Studio.Program.WebClientGenerator.PrepareAngularConfigFile;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    /// <summary>
    /// Interaction logic for GenerateWebApplicationPresenter.xaml
    /// </summary>
    public partial class GenerateWebApplicationPresenter : PresenterBase, IDialogContentProvider
    {
        /// <summary>
        /// Settings and Generate are attached to dialog buttons and handled in ExecuteCommand,
        /// while SelectProgram is handled through the CommandBinding added in the constructor.
        /// </summary>
        public static readonly RoutedCommand WebSettingsCommand = new RoutedCommand("Settings", typeof(CommonCommands));
        public static readonly RoutedCommand GenerateWebCommand = new RoutedCommand("Generate", typeof(CommonCommands));
        public static readonly RoutedCommand SelectProgramCommand = new RoutedCommand("SelectProgram", typeof(CommonCommands));
        /// <summary>
        /// Created in GenerateWebApplication() just before the worker starts, then written to from
        /// the worker thread by RunAngularGenerationProcesses; it stays null until a non-metadata
        /// generation begins.
        /// </summary>
        private IWebGenerationStatusScreen webGenerationStatusScreen;
        public override HelpWindowId HelpWindowId
        {
            get { return HelpWindowId.GenerateWebApplication; }
        }

        /// <summary>
        /// With no ISNs, the mode depends on the output location: the absolute output folder plus
        /// the workspace name or the web project name. For example, a folder resolving to C:\out
        /// with UseWorkspace set and WorkspaceName "ws" checks C:\out\ws. An already generated
        /// application starts in mode None, otherwise All.
        /// </summary>
        public GenerateWebApplicationPresenter(int[] selectedProgramsIsns)
        {
            // The view model is assigned before InitializeComponent so the XAML bindings resolve
            // against it when the controls are built.
            DataContext = viewModel = new GenerateWebApplicationViewModel();
            this.ButtonsData = new List<DialogButtonData>();
            if (ArrayExtensions.IsArrayNullOrEmpty(selectedProgramsIsns))
            {
                ApplicationProperties.ApplicationProperties applicationProperty = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
                string absoluteOutputFolder = TorriMex.Studio.Program.WebClientGenerator.PrepareAngularConfigFile.GetAbsoluteFolder(applicationProperty.OutputFolder);
                if (applicationProperty.UseWorkspace)
                {
                    absoluteOutputFolder = absoluteOutputFolder + @"\" + applicationProperty.WorkspaceName;
                }
                else
                {
                    absoluteOutputFolder = absoluteOutputFolder + @"\" + applicationProperty.WebProjectName;
                }

                if (WebClientGenerationUtils.IsApplicationGenerated(absoluteOutputFolder, applicationProperty.GetWebProjectName))
                {
                    viewModel.SelectedProgramType = ProgramType.None;
                }
                else
                {
                    viewModel.SelectedProgramType = ProgramType.All;
                }
            }
            else
            {
                // Passed ISNs go through FilterWebClientPrograms first, so only the programs it
                // keeps populate the selection.
                viewModel.SelectedProgramsIsnCollection = WebCommonUtil.FilterWebClientPrograms(selectedProgramsIsns.ToList());
                viewModel.SelectedProgramType = ProgramType.Selected;
            }

            InitializeComponent();

            this.ButtonsData.Add(new DialogButtonData(1, DockSide.Right, Properties.Resources.Settings_s, WebSettingsCommand, false, false, false));
            this.ButtonsData.Add(new DialogButtonData(2, DockSide.Right, Properties.Resources.Generate_s, GenerateWebCommand, false, true, false));
            DialogButtonData cancelButtonData = new DialogButtonData(3, DockSide.Right, Properties.Resources.Cancel_s, CommonCommands.CancelCommand, true, false, false);
            // Cancel carries NonUserInitiated as its parameter; ExecuteCommand maps both Cancel
            // and Close to CommandResult.Close.
            cancelButtonData.CommandParameter = CloseDialogType.NonUserInitiated;
            this.ButtonsData.Add(cancelButtonData);

            // Only the program-selection command is bound here; the button commands are dispatched
            // by the dialog host through ExecuteCommand instead.
            CommandBindings.Add(new CommandBinding(SelectProgramCommand, SelectProgramExecute, SelectProgramCanExecute));
        }

        /// <summary>
        /// The selection picker is enabled only in Selected mode, so in All or None mode the
        /// current list cannot be edited.
        /// </summary>
        void SelectProgramCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (viewModel.SelectedProgramType == ProgramType.Selected) e.CanExecute = true;
            else e.CanExecute = false;
        }

        void SelectProgramExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The picker shows only entries that are neither folders nor component headers, whose
            // task type is WEBSERVICE and whose ComponentGlobalIsn is 0.
            Predicate<object> prgFilter = x => (!(x is Folder) && !(x is ComponentHeader) && (((TaskHeader)(x)).TaskType == com.torrimex.util.TaskFlow.WEBSERVICE)
                                          && ((TaskHeader)(x)).ComponentGlobalIsn == 0);
            ISelectionDialog selectionDialog = new ProgramsSelectionDialog(viewModel.SelectedProgramsIsnCollection, prgFilter, null, new MagicObjectFilterFactory(ZoomType.SelectProgram, false, true, false));
            // The current selection is replaced only when the dialog returns true;
            // ClearProgramSelection runs after the dialog closes whether or not it was confirmed.
            if (selectionDialog.ShowDialog().Value)
            {
                viewModel.SelectedProgramsIsnCollection = selectionDialog.SelectedItem as List<int>;
            }
            ((ProgramsSelectionDialog)selectionDialog).ClearProgramSelection();
        }

        /// <summary>
        /// Read by the dialog host to build the button bar; the constructor fills it with Settings,
        /// Generate and Cancel in that order.
        /// </summary>
        public List<DialogButtonData> ButtonsData { get; set; }
        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }
        public Control ContentPresenter
        {
            get
            {
                return contentPresenter;
            }

            set
            {
                contentPresenter = value;
            }
        }
        public object Data { get; }
        public Size PreferredMinimumSize { get; set; }
        public Size PreferredSize { get; set; }
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Generate is disabled only when there is nothing to do: no route map, no image copy and
        /// zero selected programs. Every other command is always allowed.
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            if (cmd == GenerateWebCommand &&
                !viewModel.CreateRouteMap && !viewModel.IsCopyImages &&
                viewModel.SelectedProgramsCount == 0)
                return false;

            return true;
        }

        private Control contentPresenter;
        private GenerateWebApplicationViewModel viewModel;
        private BackgroundWorkerThreadManager backgroundWorkerThreadManager;
        private string title;
        /// <summary>
        /// Validation and preparation run synchronously through
        /// RunAngularProcess.GenerateWebApplication, which also yields the module list. In
        /// metadata-only mode it reports success without starting a worker. Otherwise the status
        /// window is configured from the view model flags and from whether any modules exist, and
        /// the worker is started. A true result makes ExecuteCommand close the dialog.
        /// </summary>
        private bool GenerateWebApplication()
        {
            bool generationStarted = false;
            List<WebModuleItem> webComponentModules;
            WebGenerationFormValidation frm = new WebGenerationFormValidation(7);
            if (RunAngularProcess.GenerateWebApplication(viewModel, frm, out webComponentModules))
            {
                if (!RunAngularProcess.GenerateMetadataOnly)
                {
                    try
                    {
                        webGenerationStatusScreen = WebPresenterFactory.CreatePresenterInstance<IWebGenerationStatusScreen>(new WebGenerateOutputPresenterData(
                            viewModel.CreateRouteMap, viewModel.IsCopyImages, viewModel.IsGenerateComponent, webComponentModules != null && webComponentModules.Count > 0));
                        webGenerationStatusScreen.ShowWindow();
                        GenerationData generationData = new GenerationData(webComponentModules);
                        // The worker runs the object overload below, with the GenerationData
                        // wrapping the module list as its argument.
                        backgroundWorkerThreadManager = new BackgroundWorkerThreadManager(generationData, new BackgroundWorkerThreadManager.DoWorkDelegate(GenerateWebApplication), null, null);
                        backgroundWorkerThreadManager.Start();
                        generationStarted = true;
                    }
                    catch (Exception e)
                    {
                        // If the status window or the worker fails to start, the message is shown
                        // and generationStarted stays false, so the dialog remains open.
                        MgMessageBox.Show(e.Message, Properties.Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    }
                }
                else
                {
                    generationStarted = true;
                }
            }
            // GenerationInProgress is cleared here only while no worker manager exists, as after
            // failed validation, a metadata-only run or a setup exception before the manager was
            // assigned; a started worker leaves the flag as it is.
            if (backgroundWorkerThreadManager == null) RunAngularProcess.GenerationInProgress = false;

            return generationStarted;
        }

        /// <summary>
        /// This is the worker's entry point on the background thread; it runs the full phase
        /// sequence and returns null as the work result.
        /// </summary>
        private object GenerateWebApplication(object generationData)
        {
            RunAngularGenerationProcesses(generationData);
            return null;
        }

        private void SetOutput(string text, WebCommonUtil.GenerationPhase? generationPhase)
        {
            webGenerationStatusScreen.SetOutput(text, generationPhase);
        }

        /// <summary>
        /// Components exist only if at least one module has form files; null modules count as none.
        /// </summary>
        private bool HasComponentToGenerate(GenerationData generationData)
        {
            if (generationData.modules != null)
            {
                return generationData.modules.Any(w => { return w.form_files.Count > 0; });
            }
            return false;
        }

        /// <summary>
        /// The tuple holds (generated, errorReceived, warningReceived) and is checked in that
        /// priority. Not generated gives Disable, then Error, then Warning, else Success. For
        /// example, (true, true, true) shows Error and (false, true, false) shows Disable.
        /// </summary>
        private void SetGenerationPhaseStatusIcon(Tuple<bool, bool, bool> generateStatus, WebCommonUtil.GenerationPhase? currentGenerationPhase)
        {
            bool generationStatus = generateStatus.Item1;
            bool errorReceived = generateStatus.Item2;
            bool warningReceived = generateStatus.Item3;

            if (!generationStatus)
            {
                webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Disable);
            }
            else if (errorReceived)
            {
                webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Error);
            }
            else if (warningReceived)
            {
                webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Warning);
            }
            else
            {
                webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Success);
            }
        }

        /// <summary>
        /// currentGenerationPhase is updated before each phase so the catch block can report the
        /// phase that threw. Data that is not a GenerationData leaves modules null and
        /// hasComponentToGenerate false, which skips the module and component phases.
        /// </summary>
        private void RunAngularGenerationProcesses(object data)
        {
            WebCommonUtil.GenerationPhase? currentGenerationPhase = null;
            try
            {
                bool hasComponentToGenerate = false;
                List<WebModuleItem> modules = null;
                if (data is GenerationData)
                {
                    GenerationData generationData = (GenerationData)data;
                    hasComponentToGenerate = HasComponentToGenerate(generationData);
                    modules = generationData.modules;
                }

                // The project phase always runs first, before any of the optional phases.
                currentGenerationPhase = GenerationPhase.GenerateProject;
                webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Executing);
                WebGenerationFormValidation frm = new WebGenerationFormValidation(7);
                Tuple<bool, bool, bool> generateStatus = RunAngularProcess.EnsureProjectExists(frm.GetMetaDataDirectory());
                SetGenerationPhaseStatusIcon(generateStatus, currentGenerationPhase);

                if (viewModel.CreateRouteMap)
                {
                    SetOutput(@"Generate Route Map", GenerationPhase.GenerateRouteMap);

                    currentGenerationPhase = WebCommonUtil.GenerationPhase.GenerateRouteMap;
                    webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Executing);
                    generateStatus = RunAngularProcess.RunRouteGenerator();
                    SetGenerationPhaseStatusIcon(generateStatus, currentGenerationPhase);
                }

                if (viewModel.IsCopyImages)
                {
                    SetOutput("\r\n Copying Images", GenerationPhase.CopyingImages);

                    currentGenerationPhase = GenerationPhase.CopyingImages;
                    webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Executing);
                    String imageSourcePath, imageDestination;
                    // Both branches report the source and destination paths returned through the
                    // out parameters; on failure the message attributes the failure to a missing
                    // source directory.
                    if (CopyImages(viewModel, out imageSourcePath, out imageDestination, backgroundWorkerThreadManager))
                    {
                        webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Success);
                        SetOutput("Images Source Folder: " + imageSourcePath, GenerationPhase.CopyingImages);
                        SetOutput("Images Destination Folder: " + imageDestination, WebCommonUtil.GenerationPhase.CopyingImages);
                        webGenerationStatusScreen.SetOutput("\r\nCopying Images Success\r\n", currentGenerationPhase);
                    }
                    else
                    {
                        webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Error);
                        SetOutput("Images Source Folder: " + imageSourcePath, GenerationPhase.CopyingImages);
                        SetOutput("Images Destination Folder: " + imageDestination, GenerationPhase.CopyingImages);
                        webGenerationStatusScreen.SetOutput("\r\nGeneration warnings/errors:\r\nImage Source directory doesn't exist: Copying Images Failed\r\n", currentGenerationPhase);
                    }
                }

                // Modules are generated for any non-empty module list, but components are
                // generated only when some module has form files, so a module list without forms
                // runs this phase and skips the next.
                if (modules != null && modules.Count > 0)
                {
                    SetOutput("\r\n Generate Modules", GenerationPhase.GenerateModule);

                    currentGenerationPhase = GenerationPhase.GenerateModule;
                    webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Executing);
                    generateStatus = RunAngularProcess.RunModuleGenerator();
                    SetGenerationPhaseStatusIcon(generateStatus, currentGenerationPhase);
                }

                if (hasComponentToGenerate)
                {
                    SetOutput("Generate Components", GenerationPhase.GenerateComponent);

                    currentGenerationPhase = WebCommonUtil.GenerationPhase.GenerateComponent;
                    webGenerationStatusScreen.StatusUpdate(currentGenerationPhase, WebCommonUtil.GenerationPhaseState.Executing);
                    generateStatus = RunAngularProcess.RunComponentGenerator();
                    SetGenerationPhaseStatusIcon(generateStatus, currentGenerationPhase);
                }

                // CompleteGeneration is reached only if every earlier phase finished without
                // throwing.
                RunAngularProcess.CompleteGeneration();
            }
            catch (Exception ex)
            {
                // The error text is written directly from the worker thread. The exception
                // handling and the message box are run through Dispatcher.Invoke at Send priority,
                // which blocks the worker until that modal box is dismissed.
                webGenerationStatusScreen.SetOutput("\r\nGeneration warnings/errors:\r\n" + ex.Message + "\r\n", currentGenerationPhase);
                ProjectManager.StudioDispatcher.Invoke(
                   new Action(
                   delegate
                   {
                       webGenerationStatusScreen.HandleException(currentGenerationPhase);
                       MgMessageBox.Show(ex.Message, Properties.Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                   }),
                   System.Windows.Threading.DispatcherPriority.Send);
            }
            finally
            {
                // The finally block runs after success and after failure alike: it calls
                // OnSuccessfulGeneration, resets SelectedOpenTitleNoProgramCount to 0, and then
                // runs OnProcessComplete synchronously on the UI dispatcher.
                webGenerationStatusScreen.OnSuccessfulGeneration();
                SelectedOpenTitleNoProgramCount = 0;
                ProjectManager.StudioDispatcher.Invoke(
                   new Action(
                   delegate
                   {
                       webGenerationStatusScreen.OnProcessComplete();
                   }),
                   System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Generate with a route map requires the startup program to be one of the web client
        /// programs; otherwise an error is shown. Generate closes the dialog only if
        /// GenerateWebApplication() returns true. Settings opens the settings window only when
        /// themes were loaded, and otherwise shows the theme config file path. Failures, Settings
        /// and any unknown command return the default Cancel, while Close and Cancel return Close.
        /// </summary>
        public TorriMex.Common.Forms.CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            CommandResult returnValue = CommandResult.Cancel;
            if (cmd == GenerateWebCommand)
            {
                ApplicationProperties.ApplicationProperties applicationProperties = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
                if (viewModel.CreateRouteMap && !WebCommonUtil.GetAllWebclientProgramsISNs().Exists(x => x == applicationProperties.StartupProgramISN))
                {
                    MgMessageBox.Show(MainWindowHelper.CurrentWindowHwnd, Properties.Resources.WebClientProgramIndexError_s, Properties.Resources.CaptionError_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
                else if (GenerateWebApplication())
                {
                    returnValue = CommandResult.ExecuteAndClose; 
                }
            }
            else if (cmd == WebSettingsCommand)
            {
                if (WebGenerationSettings.WebGenerationSettingsViewModel.ThemeInfoCollection.Count > 0)
                {
                    WebCommonUtil.OpenWebGenerationSettings(MainWindowHelper.CurrentWindowHwnd);
                }
                else
                {
                    MgMessageBox.Show(MainWindowHelper.CurrentWindowHwnd, Properties.Resources.ThemeConfigFileLoadFailErrorMsg_s + " " + WebCommonUtil.GetThemeConfigFilePath(), Properties.Resources.CaptionError_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
            }
            else if (cmd == CommonCommands.CloseCommand || cmd == CommonCommands.CancelCommand)
            {
                //set return value to close
                returnValue = CommandResult.Close;
            }
            return returnValue;
        }

        public void PrepareToShowDialog()
        {
        }

        /// <summary>
        /// Any selection is cleared as soon as it happens, so rows in the selected-programs list
        /// never stay highlighted.
        /// </summary>
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedWebClientProgramListView.SelectedIndex != -1)
            {
                SelectedWebClientProgramListView.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The tooltip is enabled only when the rendered program name is wider than the first grid
        /// column, meaning the text is cut off.
        /// </summary>
        private void TextBlockProgramName_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;

            if (textBlock.DataContext is SelectedWebClientPrograms)
            {
                bool isExceed = textBlock.ActualWidth > (SelectedWebClientProgramListView.View as GridView).Columns[0].ActualWidth;
                ((SelectedWebClientPrograms)textBlock.DataContext).IsToolTipEnable = isExceed;
            }


        }

        /// <summary>
        /// Same check against the second column; it writes the same IsToolTipEnable flag on the row
        /// item as the program-name handler does.
        /// </summary>
        private void TextBlockProgramFolderName_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;

            if (textBlock.DataContext is SelectedWebClientPrograms)
            {
                bool isExceed = textBlock.ActualWidth > (SelectedWebClientProgramListView.View as GridView).Columns[1].ActualWidth;
                ((SelectedWebClientPrograms)textBlock.DataContext).IsToolTipEnable = isExceed;
            }
        }
    }

    /// <summary>
    /// A plain pair of numeric id and description text.
    /// </summary>
    public class RouteTypeInfo
    {
        public int Id { get; set; }
        public string Desc { get; set; }
    }
}
