/*
 * Provides static helpers for the web generation dialogs: checking a web module's name, opening
 * the settings, module properties and verification dialogs, building config file paths beside the
 * running executable, and listing web application programs. GetAllWebclientProgramsISNs stores the
 * program list in a static field, and FilterWebClientPrograms reads that field, so the first must
 * run before the second can return anything. A small version holder builds the npm version string
 * from CLI and Angular versions that default to a wildcard.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using TorriMex.Studio.Bridge;
    using TorriMex.Studio.Program.Forms;
    using ApplicationProperties;
    using Common.Forms;
    using Studio.Repositories;
    using TorriMex.Studio.Utils;
    using Program.WebClientGenerator;
    using Project;
    using Properties;
    using com.torrimex.util;

    public class npmVersion
    {
        public npmVersion()
        {
            CliVersion = "*";
            AngularVersion = "*";
        }
        public string CliVersion
        {
            get;
            set;
        }
        public string AngularVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Each part gets a leading space. For example, CLI 15.0.0 and Angular 15.1.0 give " 15.0.0
        /// 15.1.0", and the defaults give " * *".
        /// </summary>
        public string GetNpmVersionString()
        {
            return (" " + CliVersion + " " + AngularVersion);
        }
    }

    public static class WebCommonUtil
    {
        /// <summary>
        /// The name's characters are checked first, and uniqueness is checked only if they are
        /// legal. The error text goes out through retErrorMessage and is left untouched when the
        /// name passes both checks.
        /// </summary>
        private static bool ValidateModuleName(int folderIsn, string webModuleName, ref string retErrorMessage)
        {
            bool retVal = true;

            //check that the web module name has legal characters
            retVal = TorriMex.Studio.Utils.WebClientUtils.IsWebClientLegalFormChars(webModuleName);

            if (retVal == false)
            {
                retErrorMessage = Resources.WebNameValidationIllegalChars_s;
                // Only the character error is prefixed with "Web Module Name "; the uniqueness
                // message is used as is.
                retErrorMessage = retErrorMessage.Insert(0, "Web Module Name ");
            }

            if (retVal == true)
            {
                //check the web module name unique
                int foldersCount = ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.Items.Count;
                // The name is compared against every folder except the one being edited (same
                // Isn), and folders that are not web modules are ignored. The loop condition stops
                // at the first clash, so only one message is reported.
                for (int ind = 0; ind < foldersCount && retVal; ind++)
                {
                    Folder folderHeader = (Folder)ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection[ind];
                    if ((folderHeader.Isn != folderIsn) && (folderHeader.IsWebModule == true) && (folderHeader.CalcWebModuleName().Equals(webModuleName)))
                    {
                        //error this module with the name already existing
                        retErrorMessage = Resources.WebModuleNameMustBeUnique_s;
                        retVal = false;
                    }
                }
            }

            return retVal;
        }

        public enum ViewLogButtonState
        {
            Enable,
            Disable,
            Active
        }

        public enum GenerationPhase
        {
            GenerateProject,
            GenerateRouteMap,
            GenerateSingleControl,
            CopyingImages,
            GenerateModule,
            GenerateComponent
        }

        public enum GenerationPhaseState
        {
            Success,
            Error,
            Warning,
            Pending,
            Executing,
            Disable
        }

        private static List<int> allWebclientPrograms = new List<int>();

        public static int SelectedOpenTitleNoProgramCount { get; set; }

        public static List<int> GetAllWebclientProgramsISNs()
        {
            // Casts every repository item to TaskHeader, keeps those whose TaskType is WebApp, and
            // replaces the static list with their Isn values.
            allWebclientPrograms = ProjectManager.Instance.MainComponent.ProgramsRepository.Items
             .Where(item => ((Studio.Repositories.Programs.TaskHeader)item).TaskType == TaskFlow.WebApp).Select(item => item.Isn).ToList();

            return allWebclientPrograms;
        }

        public static string GetProgramName(int startupProgramIndex)
        {
            string programName = string.Empty;

            // The index is 1-based, as shown to the user, and 0 means no program. Index 3 reads
            // Items[2], and any index beyond the item count gives an empty name.
            if (startupProgramIndex != 0 && startupProgramIndex <= ProjectManager.Instance.MainComponent.ProgramsRepository.Items.Count)
            {
                programName = ((Studio.Repositories.Programs.TaskHeader)ProjectManager.Instance.MainComponent.ProgramsRepository.Items[startupProgramIndex - 1]).Name;
            }

            return programName;
        }

        public static bool? OpenWebGenerationSettings(IntPtr owner)
        {
            // The read-only state is saved and, under version control, set to match the checkout
            // state while the modal dialog is open. It is restored afterward, whatever the dialog
            // returns.
            var readOnly = ProjectManager.Instance.IsReadOnly;
            if (StudioDllWrapper.Instance.IsVersionControlSupport())
            {
                ProjectManager.Instance.IsReadOnly = !StudioDllWrapper.Instance.IsObjectCheckedOut();
            }
            var p = new Web.WebGenerationSettings.WebGenerationSettingsPresenter();
            var cp = new Web.WebGenerationSettings.SaveCancelContentProvider
            {
                ContentPresenter = p,
                Title = Resources.WebGenerationSettings_s,
            };
            ((IDialogContentProvider)cp).PreferredSize = new Size(750, 415);
            var retVal = new DialogWindow(new Web.WebGenerationSettings.WebGenerationSettingsContentProvider(cp), owner, allowResize: false, windowStyle: WindowStyle.None).ShowDialog();
            ProjectManager.Instance.IsReadOnly = readOnly;
            return retVal;
        }

        public static bool? OpenWebModuleProperties(IntPtr owner, int folderIsn)
        {
            return new DialogWindow(new WebModuleProperties.WebModulePropertiesContentProvider(
                new WebModuleProperties.WebModulePropertiesSaveCancelContentProvider(
                new WebModuleProperties.WebModulePropertiesPresenter(folderIsn), folderIsn), folderIsn),
                owner, allowResize: false, windowStyle: WindowStyle.None).ShowDialog();
        }

        public static string GetThemeConfigFilePath()
        {
            // Both paths are built from the folder of the running executable's main module, so
            // they do not depend on the current working directory.
            return Directory.GetParent(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).FullName + "\\ThemesConfig.json";
        }
        public static string GetnpmVersionFilePath()
        {
            return Directory.GetParent(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).FullName + "\\WebClient\\Scripts\\npmVersion.json";
        }
        public static List<int> FilterWebClientPrograms(List<int> selectedProgramIsns)
        {
            // Keeps the stored web application Isns that appear in the selection, in stored order.
            // Until GetAllWebclientProgramsISNs has run, the stored list is empty and so is the
            // result.
            return allWebclientPrograms.Where(webClientProgramIsn => selectedProgramIsns.Any(selectedProgramIsn => (selectedProgramIsn == webClientProgramIsn))).ToList();
        }

        public static void VerifyWebEnvironment()
        {
            new DialogWindow(new WebVerificationResults.WebVerificationResultContentProvider(
                new WebVerificationResults.WebVerificationResultPresenter()), (IntPtr)ProjectManager.VsMainWindow, allowResize: false, windowStyle: WindowStyle.None).ShowDialog();
        }

        /// <summary>
        /// Web Module Properties validation
        /// </summary>
        /// <returns>empty string if valid or error description</returns>
        public static string ValidationWebModuleProperties(int folderIsn, bool isWebModule, string webModuleName, bool loadOnDemand)
        {
            // An empty string means the properties are valid. Folders that are not web modules
            // skip validation and return empty, and for web modules the outcome is carried by the
            // message that ValidateModuleName fills.
            string retErrorMessage = string.Empty;

            if (isWebModule)
            {
                ValidateModuleName(folderIsn, webModuleName, ref retErrorMessage);
            }

            return retErrorMessage;
        }
    }
}
