/*
 * Drives generation of an Angular web client by running batch scripts from the application's
 * Webclient\Scripts folder as child processes and streaming their output to ShowOutput
 * subscribers. All state is static. Project settings (output folder, web project name, workspace
 * use and name, metadata-only mode) are read once and cached, and Init clears and refills those
 * caches. RunProcess and the output handler share the current phase, the per-run error and warning
 * flags, and the accumulated output and error text, which stays until WriteGenerationLogFile or
 * CleanOutput clears it. EnsureProjectExists sets the npm-install flag that CompleteGeneration
 * later consumes and clears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Forms;
using TorriMex.Studio.ApplicationProperties;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Forms.Dialog.Web;
using TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    /// <summary>
    /// Each generator step returns a tuple of (ranScript, hasError, hasWarning). In metadata-only
    /// mode each of them returns (false, false, false) without starting a script.
    /// </summary>
    public class RunAngularProcess
    {
        /// <summary>
        /// The phase argument is null when output is raised outside a RunProcess call.
        /// </summary>
        public delegate void ShowOutputDelegate(string text, WebCommonUtil.GenerationPhase? generationPhase);
        /// <summary>
        /// Raised from RunProcess on the calling thread and from process_OutputDataReceived on the
        /// thread that delivers redirected output, so handlers may run off the UI thread.
        /// </summary>
        public static event ShowOutputDelegate ShowOutput;
        /// <summary>
        /// Set by Init for user-started generations and checked by GenerateWebApplication to refuse
        /// a second generation while one is flagged as running.
        /// </summary>
        public static bool GenerationInProgress;
        /// <summary>
        /// Set when a new project or workspace script has run; CompleteGeneration reads it to
        /// decide whether to start npm install.
        /// </summary>
        private static bool needToExecuteNpmI;
        /// <summary>
        /// Standard output of every script run, one line per received event, kept across runs until
        /// WriteGenerationLogFile or CleanOutput sets it back to null.
        /// </summary>
        private static string output;
        /// <summary>
        /// Standard error of every script run, appended in RunProcess and written to the log's
        /// warnings/errors section.
        /// </summary>
        private static string error;
        /// <summary>
        /// Passed as an extra script argument only when IsDevelopment holds.
        /// </summary>
        private static string cliLinkPath = AppDomain.CurrentDomain.BaseDirectory + "webclient-cli\\dist\\cli";
        private static string baseDirectory = AppDomain.CurrentDomain.BaseDirectory + "Webclient\\Scripts\\";
        private const string EXECUTION_PROPERTIES_JSON_FILE = "server-config.json";
        /// <summary>
        /// Set for the duration of RunProcess so the output handler can tag each line with the
        /// running phase; reset to null in its finally block.
        /// </summary>
        private static WebCommonUtil.GenerationPhase? currentGenerationPhase = null;
        private static string workspaceProjectsDirectory = null;
        /// <summary>
        /// Holds the error text of the current run between ReadToEnd and its display; whichever of
        /// RunProcess or the output handler shows it first clears it, so it is shown once.
        /// </summary>
        private static string generationPhaseError = null;
        /// <summary>
        /// Both flags are reset at the start of each RunProcess call, so they describe only the
        /// most recent script run.
        /// </summary>
        private static bool hasGenerationPhaseWarningLog = false;
        private static bool hasGenerationPhaseError = false;

        /// <summary>
        /// Cached name of the workspace's projects folder, taken from angular.json when it exists;
        /// Init clears it.
        /// </summary>
        public static string WorkspaceProjectsDirectory {
            get {
                if (workspaceProjectsDirectory == null) {
                    workspaceProjectsDirectory = GetWorkspaceProjectsDirectory();
                }

                return workspaceProjectsDirectory;
            }
        }

        /// <summary>
        /// Clears every cached setting and then reads each property once so the caches are refilled
        /// from the current project's application properties.
        /// </summary>
        public static void Init(ValidateForms validateForms)
        {
            outputFolder = null;
            getWebProjectName = null;
            generateMetadataOnly = null;
            usingWorkspace = null;
            workspaceName = null;
            workspaceProjectsDirectory = null;
            inputDir = null;
            getProjectCurrentDirectory = null;

            // The assigned values are discarded; each read is done only to fill a lazy cache.
            var evaluatedValue = OutputFolder;
            evaluatedValue = GetWebProjectName;
            evaluatedValue = GenerateMetadataOnly.ToString();
            evaluatedValue = UsingWorkspace.ToString();
            evaluatedValue = WorkspaceName;
            evaluatedValue = WorkspaceProjectsDirectory;
            evaluatedValue = InputDir;
            evaluatedValue = GetProjectCurrentDirectory;
            

            // A null validateForms leaves metadataDir and GenerationInProgress unchanged.
            if (validateForms != null)
            {
                metadataDir = null;
                metadataDir = validateForms.GetMetaDataDirectory();

                // Internal metadata generation does not mark a generation as running, so it can
                // run while GenerationInProgress is already set.
                if (!validateForms.InternalGenerationOfmetadata) {
                    GenerationInProgress = true;
                }
            }
        }

        /// <summary>
        /// Any failure while reading or parsing the version file yields a default npmVersion
        /// instead of an exception.
        /// </summary>
        static npmVersion LoadnpmVersionJsonInfoData()
        {
            try {
                string npmVersionPath = WebCommonUtil.GetnpmVersionFilePath();
                string json = File.ReadAllText(npmVersionPath);
                var serializer = new JavaScriptSerializer();
                return serializer.Deserialize<npmVersion>(json);
            }
            catch {

                return new npmVersion();
            }
        }

        /// <summary>
        /// Checks run in order and the first failure shows a message and returns false. An existing
        /// project folder is accepted before the network-path and name checks, so those checks
        /// apply only when a new project would be created.
        /// </summary>
        public static bool ConfirmOutputPathCreation()
        {
            if (GenerateMetadataOnly) {
                return true;
            }
            string outputPath = OutputFolder;
            string webAppName = GetWebProjectName;

            // HasWriteAccessToFolder shows its own message when access is denied.
            if (!HasWriteAccessToFolder(outputPath))
            {
                return false;
            }

            if (!ValidateProjectPathForExecution(outputPath))
            {
                MgMessageBox.Show(Resources.WebApplicationInvalidPathForExecution_s, Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // OutputProjectDir is OutputFolder\name and does not include a workspace folder.
            if (Directory.Exists(OutputProjectDir))
            {
                return true;
            }

            //It's important that this doesnt allow creating an angular project directly under a network path
            if (outputPath.StartsWith(@"\\"))
            {
                MgMessageBox.Show("A project cannot be created in a network path. Map a drive to the folder and use it as the web application folder", Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.No);
                return false;
            }

            // For example "1app" fails here, while "my-app" passes this check and fails the
            // pattern below because of the hyphen.
            if (!char.IsLetter(webAppName[0]))
            {
                MgMessageBox.Show(Resources.ProjectNameNotLetter_s, Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (!Regex.IsMatch(webAppName, "^[a-zA-Z][0-9a-zA-Z]*$"))
            {
                MgMessageBox.Show(Resources.BadCharacterInProjectName_s, Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // A missing output folder needs the user's Yes; the default button is No.
            if (!Directory.Exists(outputPath))
            {
                if (MgMessageBox.Show(string.Format(Resources.NoOutputDirWarning_s, outputPath), Resources.Warning_s, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A folder that does not exist counts as writable. For an existing folder, listing its
        /// subfolders is the probe, and only UnauthorizedAccessException is caught and reported.
        /// </summary>
        public static bool HasWriteAccessToFolder(string folderPath)
        {
            try {
                //This segment validates write permissions to the folder
                if (Directory.Exists(folderPath)) {
                    DirectoryInfo folderDirectoryInfo = new DirectoryInfo(folderPath);
                    folderDirectoryInfo.GetDirectories();
                }

                return true;
            } catch (UnauthorizedAccessException ex) {
                MgMessageBox.Show(ex.Message, Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        /// <summary>
        /// Rejects the absolute path if it contains any of [ ] { } ( ) ; or !, e.g. "C:\Web (old)"
        /// returns false.
        /// </summary>
        public static bool ValidateProjectPathForExecution(string webAppFolderPath)
        {
            string absPath = PrepareAngularConfigFile.GetAbsoluteFolder(webAppFolderPath);
            return !(absPath.IndexOfAny(new char[] { '[', ']', '{', '}', '(', ')', ';', '!' }) != -1);
        }


        /// <summary>
        /// The execution properties are generated before any other check, so this call happens even
        /// in metadata-only mode or when the application already exists. Returns early without
        /// running a script when the application is already generated or the output folder is not
        /// writable.
        /// </summary>
        public static Tuple<bool, bool, bool> EnsureProjectExists(string inputDir)
        {
            StudioDllWrapper.Instance.GenerateExecutionPropertiesForWebClient(inputDir);

            bool ranScript = false;
            bool hasError = false;
            bool hasWarning = false;

            if (GenerateMetadataOnly) {
                return Tuple.Create(ranScript, hasError, hasWarning);
            }

            // With a workspace the check looks at OutputFolder\WorkspaceName, otherwise at
            // OutputFolder\name.
            if (WebClientGenerationUtils.IsApplicationGenerated(UsingWorkspace ? OutputFolder + "\\" + WorkspaceName : OutputProjectDir, GetWebProjectName)) {
               return Tuple.Create(ranScript, hasError, hasWarning);
            }

            string outputPath = OutputFolder;

            if (!HasWriteAccessToFolder(OutputFolder))
            {
                return Tuple.Create(ranScript, hasError, hasWarning);
            }

            // The workspace must exist before the project script runs inside it.
            if (UsingWorkspace) {
                GenerateNewWorkspace();
            }


            string args;
            // Example without a workspace: OutputFolder "D:\Out" and name "App" give "\"D:\Out\"
            // App", followed by the npm version string appended with no separator.
            if (UsingWorkspace) {
                args = "\"" + outputPath + "\\" + WorkspaceName + "\" " + GetWebProjectName;
            } else {
                args = "\"" + outputPath + "\" " + GetWebProjectName;
            }

            var npmVersionFile = LoadnpmVersionJsonInfoData();
            args = args + npmVersionFile.GetNpmVersionString();


            // Development runs pass the local CLI path and never the "workspace" word, even when a
            // workspace is used.
            if (IsDevelopment) {
                args += " " + cliLinkPath;
            }
            else if (UsingWorkspace) {
                args += " workspace";
            }

            ShowOutput?.Invoke("Generating new project", WebCommonUtil.GenerationPhase.GenerateProject);

            // No working directory is given, so the script runs in the current process directory
            // and relies on the quoted path argument.
            var ret = RunProcess(baseDirectory + "GenerateNewProject.bat", args, null, WebCommonUtil.GenerationPhase.GenerateProject);
            ranScript = true;
            hasError = ret.Item1;
            hasWarning = ret.Item2;

            // GetOutputProjectDir resolves to the project folder inside the workspace when one is
            // used.
            string targetPath = (GetOutputProjectDir + "\\src\\assets\\");
            WriteJsonToFile.EnsureDirectoryExists(targetPath);
            // Copies server-config.json from the input directory into src\assets of the new
            // project, overwriting any earlier copy.
            File.Copy((inputDir + "\\" + EXECUTION_PROPERTIES_JSON_FILE), targetPath + EXECUTION_PROPERTIES_JSON_FILE, true);

            needToExecuteNpmI = true;
            return Tuple.Create(ranScript, hasError, hasWarning);
        }

        /// <summary>
        /// Runs the workspace script only when OutputFolder\WorkspaceName does not exist yet, and
        /// marks npm install as needed.
        /// </summary>
        private static void GenerateNewWorkspace()
        {
            var npmVersionFile = LoadnpmVersionJsonInfoData();

            if (!Directory.Exists(OutputFolder + "\\" + WorkspaceName)) {
                ShowOutput?.Invoke("Generating workspace", WebCommonUtil.GenerationPhase.GenerateProject);

                string args =  "\"" + OutputFolder + "\" " + WorkspaceName + npmVersionFile.GetNpmVersionString();

                // The returned flags are not kept; the next RunProcess call resets the shared
                // flags, so only the project run's result reaches EnsureProjectExists's caller.
                RunProcess(baseDirectory + "GenerateNewWorkspace.bat", args, null, WebCommonUtil.GenerationPhase.GenerateProject);

                needToExecuteNpmI = true;
            }


        }

        /// <summary>
        /// Runs CopyComponentJsons.bat with the unquoted absolute input path as its argument and
        /// the output project folder as its working directory.
        /// </summary>
        public static void CopyMetaDataFilesToOutput(string inputDir)
        {
            string outputDir = GetOutputProjectDir;
            RunProcess(baseDirectory + "CopyComponentJsons.bat", GetInputDirectoryPath(inputDir), outputDir, WebCommonUtil.GenerationPhase.GenerateComponent);
        }

        /// <summary>
        /// Copies the metadata JSON into the project, then runs GenerateComponent.bat in the output
        /// root, which is the workspace folder when a workspace is used.
        /// </summary>
        public static Tuple<bool, bool, bool> RunComponentGenerator()
        {
            bool ranScript = false;
            bool hasError = false;
            bool hasWarning = false;

            if (GenerateMetadataOnly) {
                return Tuple.Create(ranScript, hasError, hasWarning);
            }

            string currentDir = GetOutputRootDirectory;
            string jsonDirectory = new WebGenerationFormValidation(7).GetMetaDataDirectory();
            CopyMetaDataFilesToOutput(jsonDirectory);
            // Without a workspace args stays null; adding the CLI path to null gives " <path>",
            // because concatenating null yields an empty string.
            string args = null;

            if (UsingWorkspace) {
                args = GetWebProjectName;
            }

            if (IsDevelopment) {
                args += " " + cliLinkPath;
            }


            var ret = RunProcess(baseDirectory + "GenerateComponent.bat", args, currentDir, WebCommonUtil.GenerationPhase.GenerateComponent);
            ranScript = true;
            hasError = ret.Item1;
            hasWarning = ret.Item2;

            return Tuple.Create(ranScript, hasError, hasWarning);
        }

        /// <summary>
        /// Same sequence as RunComponentGenerator, but runs GenerateModule.bat under the
        /// GenerateModule phase.
        /// </summary>
        public static Tuple<bool, bool, bool> RunModuleGenerator()
        {

            bool ranScript = false;
            bool hasError = false;
            bool hasWarning = false;

            if (GenerateMetadataOnly) {
                return Tuple.Create(ranScript, hasError, hasWarning);
            }

            string currentDir = GetOutputRootDirectory;
            CopyMetaDataFilesToOutput(new WebGenerationFormValidation(7).GetMetaDataDirectory());
            string args = null;

            if (UsingWorkspace) {
                args = GetWebProjectName;
            }

            if (IsDevelopment) {
                args += " " + cliLinkPath;
            }

            var ret = RunProcess(baseDirectory + "GenerateModule.bat", args, currentDir, WebCommonUtil.GenerationPhase.GenerateModule);
            ranScript = true;
            hasError = ret.Item1;
            hasWarning = ret.Item2;

            return Tuple.Create(ranScript, hasError, hasWarning);
        }


        /// <summary>
        /// Returns the cleaned script output, or a resource message when the output project folder
        /// does not exist yet.
        /// </summary>
        public static string RunSingleControlGenerator(string inputDir)
        {
            string outputDir = GetOutputProjectDir;

            if (!Directory.Exists(outputDir))
            {
                return Resources.MustHaveAngularProject_s;
            }

            RunProcess(baseDirectory + "CopyComponentJsons.bat", GetInputDirectoryPath(inputDir), outputDir, WebCommonUtil.GenerationPhase.GenerateSingleControl);

            // Output is cleared after the copy step so CleanOutput sees only the single-control
            // script's text.
            output = null;
            string paramName = UsingWorkspace ? GetWebProjectName : null;
            RunProcess(baseDirectory + "GenerateSingleControl.bat", paramName, GetOutputRootDirectory, WebCommonUtil.GenerationPhase.GenerateSingleControl);
            return (CleanOutput());
        }

        /// <summary>
        /// Copies routes.json into the project's magic-metadata folder and then runs
        /// GenerateRouteMap.bat in the output root.
        /// </summary>
        public static Tuple<bool, bool, bool> RunRouteGenerator()
        {
            bool ranScript = false;
            bool hasError = false;
            bool hasWarning = false;

            if (GenerateMetadataOnly) {
                return Tuple.Create(ranScript, hasError, hasWarning);
            }

            string outputDir = GetOutputProjectDir;
            CopyRoutesJsonFilesToOutput(new WebGenerationFormValidation(7).GetMetaDataDirectory());
            string args = null;

            if (UsingWorkspace) {
                args = GetWebProjectName;
            }

            if (IsDevelopment) {
                args += " " + cliLinkPath;
            }
      
            var ret = RunProcess(baseDirectory + "GenerateRouteMap.bat", args, GetOutputRootDirectory, WebCommonUtil.GenerationPhase.GenerateRouteMap);
            ranScript = true;
            hasError = ret.Item1;
            hasWarning = ret.Item2;
            return Tuple.Create(ranScript, hasError, hasWarning);
        }

        /// <summary>
        /// The path ends with a backslash so callers can append file names directly.
        /// </summary>
        public static string GetMagicMetadataDirectory()
        {
            return GetOutputProjectDir + @"\magic-metadata\";
        }

        /// <summary>
        /// Overwrites any routes.json already in the target folder.
        /// </summary>
        public static void CopyRoutesJsonFilesToOutput(string inputDir)
        {
            string targetPath = GetMagicMetadataDirectory();
            WriteJsonToFile.EnsureDirectoryExists(targetPath);
            File.Copy(inputDir + @"\routes.json", targetPath + "routes.json", true);
        }

        public static void CompleteGeneration()
        {
            // npm install is not waited on and runs in GetOutputRootDirectory, which is the
            // workspace folder when a workspace is used. The flag is cleared whether or not it
            // runs.
            if (needToExecuteNpmI && !IsDevelopment && !GenerateMetadataOnly) {
                RunProcessNoWait("cmd.exe", "/c npm install", GetOutputRootDirectory);
            }
            needToExecuteNpmI = false;
        }

        /// <summary>
        /// Runs a command with hidden window and redirected streams, blocks until it exits, and
        /// returns (hasError, hasWarning) for this run only.
        /// </summary>
        private static Tuple<bool, bool> RunProcess(string command, string args, string workingDir, WebCommonUtil.GenerationPhase generationPhase)
        {
            // Flags are reset here, so a caller that runs several scripts must read the tuple
            // after each call.
            hasGenerationPhaseWarningLog = false;
            hasGenerationPhaseError = false;

            currentGenerationPhase = generationPhase;
            ProcessStartInfo startInfo = new ProcessStartInfo(command, args);

            if (workingDir != null)
            {
                startInfo.WorkingDirectory = workingDir;
            }

            // UseShellExecute must be false for the stream redirection below to be allowed.
            startInfo.UseShellExecute = false;

            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            startInfo.CreateNoWindow = true;
            startInfo.StandardOutputEncoding = Encoding.UTF8;
            Process proc = new Process();
            proc.StartInfo = startInfo;
            proc.OutputDataReceived += process_OutputDataReceived;

            // Shows the wait cursor while the process runs; the finally block restores the
            // previous cursor.
            Cursor currCursor = Cursor.Current;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                // Standard output is read asynchronously while standard error is read to the end
                // here, so both pipes are drained at once and a script filling either buffer
                // cannot block.
                proc.Start();
                proc.BeginOutputReadLine();
                generationPhaseError = proc.StandardError.ReadToEnd();
                error = error + generationPhaseError;
                proc.WaitForExit();
                // Shows and classifies the error text only if the output handler has not already
                // done so.
                if (!String.IsNullOrEmpty(generationPhaseError)) {
                    var remainingErrorAndWarning = HasImportantWarningsOrErrors(generationPhaseError);
                    hasGenerationPhaseError |= remainingErrorAndWarning.Item1;
                    hasGenerationPhaseWarningLog |= remainingErrorAndWarning.Item2;
                    ShowOutput?.Invoke("\r\nGeneration warnings/errors:\r\n" + generationPhaseError, currentGenerationPhase);
                    generationPhaseError = string.Empty;
                }
            } catch {
                // Reached when the process cannot be started, for example a missing script; the
                // run is counted as an error.
                ShowOutput?.Invoke("\r\nGeneration warnings/errors:\r\nCan't run command: " + command + "\r\n", currentGenerationPhase);
                // The message box is shown through the studio dispatcher at Send priority, so it
                // is displayed on the dispatcher's thread before this call returns.
                ProjectManager.StudioDispatcher.Invoke(new Action(() => MgMessageBox.Show("Can't run command: " + command, Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error)), System.Windows.Threading.DispatcherPriority.Send);
                hasGenerationPhaseError = true;
            } finally {
                // Clearing the phase ends the tagging of output events for this run.
                Cursor.Current = currCursor;
                currentGenerationPhase = null;
            }
            return Tuple.Create(hasGenerationPhaseError, hasGenerationPhaseWarningLog);
        }

        /// <summary>
        /// Starts the process with default start information, so output is not captured, nothing
        /// waits for it, and the Process object is dropped after Start.
        /// </summary>
        private static void RunProcessNoWait(string command, string args, string workingDir)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(command, args);
            startInfo.WorkingDirectory = workingDir;
            Process proc = new Process();
            proc.StartInfo = startInfo;
            proc.Start();
            
        }
        /// <summary>
        /// Returns true only when the output path is confirmed and each requested step (programs,
        /// route map) succeeds; webModuleItems holds the modules found by program generation, or
        /// null.
        /// </summary>
        public static bool GenerateWebApplication(GenerateWebApplicationViewModel viewModel, ValidateForms validationForms, out List<PrepareAngularConfigFile.WebModuleItem> webModuleItems)
        {
            webModuleItems = null;
            // A user-started generation is refused while another is flagged; internal metadata
            // generation skips this check.
            if (GenerationInProgress && !validationForms.InternalGenerationOfmetadata)
            {
                MgMessageBox.ErrorBox(Resources.CanNotStartANewGenerate_s);
                return false;
            }

            // Init refreshes cached settings and, for user generations, sets GenerationInProgress.
            Init(validationForms);
                      
            
            // If the metadata folder cannot be ensured, the in-progress flag set by Init is
            // cleared again for user generations.
            if (!WriteJsonToFile.EnsureDirectoryExists(validationForms.GetMetaDataDirectory()))
            {
                if (!validationForms.InternalGenerationOfmetadata) {
                    GenerationInProgress = false;
                }

                return false;
            }

            try
            {
                // User generations start from an empty metadata folder; internal ones keep
                // existing files.
                if (!validationForms.InternalGenerationOfmetadata) {
                    WriteJsonToFile.EmptyDirectory(validationForms.GetMetaDataDirectory());
                }

                if (validationForms.ConfirmOutputPathCreation())
                {

                    // With ProgramType.None no program JSON is built and webModuleItems stays
                    // null.
                    if (viewModel.SelectedProgramType != ProgramType.None &&
                        !GeneratePrograms(viewModel, validationForms, out webModuleItems)) {
                            return false;
                    }

                    if (viewModel.CreateRouteMap && !GenerateRoutesMap(viewModel, validationForms.GetMetaDataDirectory()))
                            return false;

                    // The config gets the generated module items only when the validator asks for
                    // them, otherwise an empty list.
                    if (validationForms.GenerateConfigFiles())
                    {
                        List<PrepareAngularConfigFile.WebModuleItem> emptys = new List<PrepareAngularConfigFile.WebModuleItem>();

                        var globalConfig = new GenerationData(validationForms.AddWebModuleItemInConfig() ? webModuleItems : emptys);
                        PrepareAngularConfigFile.BuildProcessConfigFile(viewModel, globalConfig, false, validationForms);
                           
                    }                    

                    return true;
                }

                
            }
            catch (Exception exception)
            {
                // Exceptions during internal generation are swallowed without a message; both
                // cases return false.
                if (!validationForms.InternalGenerationOfmetadata) {
                    MgMessageBox.Show(exception.Message, Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            return false;
        }

        /// <summary>
        /// Appends each received line to output with CRLF and forwards it to ShowOutput. A null
        /// Data marks the end of the stream and still adds an empty line.
        /// </summary>
        private static void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            string outputToWrite = string.Empty;
            string receivedData = string.Empty;
            if (e.Data != null)
            {
                receivedData = e.Data;
            }
            output = output + receivedData + "\r\n";
            outputToWrite = receivedData;
            // Error text is only attached to an output event received after ReadToEnd has
            // returned. If the script prints nothing after that point, RunProcess classifies and
            // shows this run's errors once the process has exited.
            if (!String.IsNullOrEmpty(generationPhaseError))
            {
                var hasImportantErrorAndWarning = HasImportantWarningsOrErrors(generationPhaseError);
                hasGenerationPhaseError |= hasImportantErrorAndWarning.Item1;
                hasGenerationPhaseWarningLog |= hasImportantErrorAndWarning.Item2;
                outputToWrite = receivedData + "\r\nGeneration warnings/errors:\r\n" + generationPhaseError;
                generationPhaseError = string.Empty;
            }


            ShowOutput?.Invoke(outputToWrite, currentGenerationPhase);
        }

        /// <summary>
        /// Splits the text on '\n', skips blank lines and lines starting with "npm WARN", then
        /// counts a line containing "err" in any case as an error and any other line as a warning.
        /// Example: "npm WARN x\nERR! y\nnote" gives (true, true).
        /// </summary>
        private static Tuple<bool, bool> HasImportantWarningsOrErrors(string text)
        {
            var words = text.Split('\n');

            bool hasError = false;
            bool hasWarning = false;

            foreach (string word in words)
            {
                // The else belongs to the inner "err" test, so it applies only to lines that
                // passed this filter.
                if (!string.IsNullOrWhiteSpace(word)
                    && !word.StartsWith("npm WARN"))

                    if (word.ToLower().Contains("err"))
                        hasError = true;

                    else hasWarning = true;
            }

            return (Tuple.Create(hasError, hasWarning));
        }

        /// <summary>
        /// Writes output (or completeLog when given) to nodejs.log in the metadata folder, then
        /// clears the collected text. The errors section is written only when completeLog is null.
        /// </summary>
        public static void WriteGenerationLogFile(string completeLog = null)
        {
            string log = completeLog;
            if (GenerateMetadataOnly) {
                return;
            }

            // The current directory is switched so the metadata path, which may be relative,
            // resolves under the project directory; it is restored at the end.
            string currentDir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(GetProjectCurrentDirectory);

            StreamWriter file = File.CreateText(metadataDir + "\\nodejs.log");
            if (completeLog == null)
            {
                log = output;
            }
            file.WriteLine("Generation output:");
            file.Write(log);
            file.WriteLine();
            file.WriteLine();
            if (completeLog == null)
            {
                file.WriteLine("Generation warnings/errors:");
                file.Write(error);
            }
            file.Close();

            output = null;
            error = null;
            log = null;
            Directory.SetCurrentDirectory(currentDir);
        }

        private static string CleanOutput()
        {
            // Keeps only the text after the first "echo off" and removes every "Nothing to be
            // done."; if "echo off" is absent, IndexOf gives -1 and the first seven characters are
            // dropped.
            string result = output.Substring(output.IndexOf("echo off") + "echo off".Length).Replace("Nothing to be done.", null);
            output = null;
            error = null;
            return result;
        }

        /// <summary>
        /// True only when the output folder equals the application base directory
        /// (case-insensitive, trailing backslashes ignored), that folder ends with SOURCES, and the
        /// workspace is named WEBCLIENT. Example: base "C:\Tools\Sources\", output
        /// "c:\tools\sources", workspace "WebClient" gives true.
        /// </summary>
        private static bool IsDevelopment
        {
            get
            {
                string workspaceName = WorkspaceName == null ? WorkspaceName : WorkspaceName.ToUpper();
                string outputFolder = OutputFolder == null ? OutputFolder : OutputFolder.ToUpper();
                return string.Compare(outputFolder.TrimEnd('\\'), AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\'), true) == 0 && outputFolder.TrimEnd('\\').EndsWith("SOURCES") && string.Equals(workspaceName, "WEBCLIENT");
            }
        }

        private static string outputFolder;
        /// <summary>
        /// Cached absolute form of the project's output folder; Init clears it.
        /// </summary>
        public static string OutputFolder
        {
            get {
                if (outputFolder == null) {
                    outputFolder = PrepareAngularConfigFile.GetAbsoluteFolder(ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.OutputFolder);
                }

                return outputFolder;
            }
        }

        private static string getWebProjectName;
        /// <summary>
        /// Cached web project name; it is also the folder name of the project and the script
        /// argument used with workspaces.
        /// </summary>
        private static string GetWebProjectName
        {
            get {
                if (getWebProjectName == null) {
                    getWebProjectName = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.GetWebProjectName;
                }

                return getWebProjectName;
            }
        }

        public static string OutputProjectDir
        {
            get => OutputFolder + "\\" + GetWebProjectName;
        }

        private static string getProjectCurrentDirectory;
        /// <summary>
        /// Captures the process's current directory on first read; WriteGenerationLogFile and
        /// GetInputDirectoryPath build paths on it.
        /// </summary>
        public static string GetProjectCurrentDirectory
        {
            get {
                if (getProjectCurrentDirectory == null) {
                    getProjectCurrentDirectory = Directory.GetCurrentDirectory();
                }

                return getProjectCurrentDirectory;
            }
        }
        private static string metadataDir;
        public static string MetadataDir
        {
            get => metadataDir == null ? null : metadataDir;
            set => metadataDir = value;
        }
        private static string inputDir;
        /// <summary>
        /// Joins the project directory and metadataDir, e.g. "C:\Proj" and "meta" give
        /// "C:\Proj\meta"; cached until Init clears it.
        /// </summary>
        public static string InputDir
        {
            get {
                if (inputDir == null) {
                    inputDir = GetProjectCurrentDirectory + "\\" + metadataDir;
                }

                return inputDir;
            }
        }

        private static string InputDirParameter
        {
            get => "\"" + InputDir + "\"";
        }

        private static bool? generateMetadataOnly = null;
        /// <summary>
        /// When true, the generator steps, log writing and npm install are skipped.
        /// </summary>
        public static bool GenerateMetadataOnly
        {
            get {
                if (!generateMetadataOnly.HasValue) {
                    ApplicationProperties.ApplicationProperties ap = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
                    generateMetadataOnly = ap.GenerateMetadataOnly;
                }
                return generateMetadataOnly.Value;
            }
        }

        private static bool? usingWorkspace = null;
        public static bool UsingWorkspace
        {
            get {
                if (!usingWorkspace.HasValue) {
                    var componentUsingWorkspace = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.UseWorkspace;
                    usingWorkspace = componentUsingWorkspace;
                }

                return usingWorkspace.Value;
            }
        }

        private static string workspaceName;
        /// <summary>
        /// Null whenever the project does not use a workspace.
        /// </summary>
        public static string WorkspaceName {
            get {
                if (workspaceName == null) {
                    workspaceName = UsingWorkspace ? ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.WorkspaceName : null;
                }

                return workspaceName;
            }
        }

        /// <summary>
        /// Example: OutputFolder "D:\Out", workspace "ws", projects folder "projects" and name
        /// "App" give "D:\Out\ws\projects\App".
        /// </summary>
        private static string OutputProjectDirInWorkspace
        {
            get => OutputFolder + "\\" + WorkspaceName + "\\" + WorkspaceProjectsDirectory + "\\" + GetWebProjectName;
        }

        private static string GetWorkspaceProjectsDirectory()
        {
            var ap = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
            // Reads the workspace name straight from the application properties, not through
            // WorkspaceName, which is null without a workspace.
            return GetWorkspaceProjectsDirectory(OutputFolder + "\\" + ap.WorkspaceName);
        }

        /// <summary>
        /// Returns the newProjectRoot value from the workspace's angular.json, or "projects" when
        /// that file does not exist.
        /// </summary>
        public static string GetWorkspaceProjectsDirectory(string workspace)
        {
            string angularJson = workspace + "\\angular.json";
            if (File.Exists(angularJson)) {
                string json = File.ReadAllText(angularJson);
                var serializer = new JavaScriptSerializer();
                dynamic obj = serializer.DeserializeObject(json);
                return obj["newProjectRoot"];
            }
            else {
                return "projects";
            }
        }

        public static string GetOutputProjectDir
        {
            get => UsingWorkspace ? OutputProjectDirInWorkspace : OutputProjectDir;
        }

        /// <summary>
        /// Scripts that act on the whole app run here: the workspace folder with a trailing
        /// backslash, or the project folder when no workspace is used.
        /// </summary>
        public static string GetOutputRootDirectory
        {
            get => UsingWorkspace ? OutputFolder + "\\" + WorkspaceName + "\\" : OutputProjectDir;
        }



        /// <summary>
        /// Picks program ISNs from all web client programs or from the user's selection, builds
        /// their JSON and returns the generator's module list through webModuleItems.
        /// </summary>
        private static bool GeneratePrograms(GenerateWebApplicationViewModel viewModel, ValidateForms validateForms, out List<PrepareAngularConfigFile.WebModuleItem> webModuleItems)
        {
            List<int> programsISNs = null;
            switch (viewModel.SelectedProgramType)
            {
                case ProgramType.All:
                {
                    programsISNs = WebCommonUtil.GetAllWebclientProgramsISNs();
                    break;
                }
                case ProgramType.Selected:
                {
                    programsISNs = viewModel.SelectedProgramsIsnCollection;
                    break;
                }
                case ProgramType.None:
                {
                    break;
                }
            }

            ProgramsJsonGenerator programsJsonGenerator = new ProgramsJsonGenerator(programsISNs, validateForms);
            bool retVal =  programsJsonGenerator.Build();
            webModuleItems = programsJsonGenerator.Modules;
            return retVal;
        }

        /// <summary>
        /// Builds the route map starting from the startup program, using the selected route item's
        /// id and writing into inputDir.
        /// </summary>
        static bool GenerateRoutesMap(GenerateWebApplicationViewModel viewModel, string inputDir)
        {
            List<int> programsISNs = new List<int>();
            bool retVal = false;
            ApplicationProperties.ApplicationProperties ap = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
            programsISNs.Add(ap.StartupProgramISN);

            RoutesJsonGenerator routesJsonGenerator = new RoutesJsonGenerator(programsISNs);

            if (programsISNs.Count > 0) {
                retVal = routesJsonGenerator.BuildRoutesMap(viewModel.RouteItem.Id, inputDir);
            }
            else {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// The generation operations (ValidateForms.GENERATION_OPERATION flags) that the hybrid studio
        /// passes: one form updates its metadata only; the run-time generation writes metadata,
        /// program list and configuration and leaves the duplicate flags alone.
        /// </summary>
        public static class FormAndModuleGenerationUsingSmartUXOptions
        {
            public const int Form = (int)ValidateForms.GENERATION_OPERATION.METADATA_UPDATE_ONLY;
            public const int RunTime = (int)ValidateForms.GENERATION_OPERATION.METADATA_PROGRAMLIST_AND_CONFIG;
        }

        /// <summary>
        /// Joins the project directory and inputDir without quotes, so paths with spaces reach the
        /// copy script unquoted.
        /// </summary>
        public static string GetInputDirectoryPath(string inputDir)
        {
            return GetProjectCurrentDirectory + "\\" + inputDir;
        }
    }


}
