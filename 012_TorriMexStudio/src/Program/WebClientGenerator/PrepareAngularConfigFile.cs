/*
 * Writes the config.json that drives Angular generation, and copies source images into the
 * generated project. BuildProcessConfigFile fills a private AngularConfig from the generation
 * data's modules, the wizard view model, the application properties, the selected theme and the
 * environment. It serializes that object with JavaScriptSerializer, so the field names become JSON
 * keys, and writes it to the validation strategy's metadata directory. In metadata-only mode, with
 * an existing output project, the metadata files are also copied to the output. GetAbsoluteFolder
 * turns the logical folder settings into full paths for both methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Web.Script.Serialization;

using TorriMex.Studio.Utils;
using TorriMex.Studio.ApplicationProperties;
using TorriMex.Studio.Project;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication;
using TorriMex.Studio.Environment;
using System.Linq;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class PrepareAngularConfigFile
    {

        /// <summary>
        /// One module entry of the config, serialized under these lowercase field names. A null
        /// file leaves form_files empty, so a module can start without forms.
        /// </summary>
        public class WebModuleItem
        {
            public string module_name;
            public List<string> form_files = new List<string>();
            public bool load_on_demand;

            public WebModuleItem(string setModule_name, string file, bool loadOnDemand)
            {
                module_name = setModule_name;
                if (file != null) form_files.Add(file);
                load_on_demand = loadOnDemand;
            }
        }

        /// <summary>
        /// Serialized as-is into config.json. Fields the builder does not set keep these defaults,
        /// and web_modules stays null when the generation data has no modules.
        /// </summary>
        private class AngularConfig
        {
            public bool create_route_map = false;
            public bool create_new_project = false;
            public bool created_menu = false;
            public bool created_views = false;
            public string theme = "";
            public string output_folder = "";
            public bool backup_current = false;
            public string source_images_folder = "";
            public bool copy_images = false;
            public bool exposed_functionality = false;
            public bool allow_testing = false;
            public string project_name = "";
            public WebModuleItem[] web_modules;
            public bool controls_accessor_only;
        }

        /// <summary>
        /// Copies the configured source images folder into src\assets\images of the output project.
        /// Returns false without copying when the source folder does not exist; both out values are
        /// set in every case.
        /// </summary>
        public static bool CopyImages(GenerateWebApplicationViewModel viewModel, out string sourceImagesFolder, out string destinationDirectoryName, BackgroundWorkerThreadManager backgroundWorkerThreadManger = null)
        {
            ApplicationProperties.ApplicationProperties theApplicationPropertiesObject =
                ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
            sourceImagesFolder = GetAbsoluteFolder(theApplicationPropertiesObject.SourceImagesFolder);
            string outputFolder = GetAbsoluteFolder(theApplicationPropertiesObject.OutputFolder);
            string projectName = theApplicationPropertiesObject.GetWebProjectName;


            destinationDirectoryName = RunAngularProcess.GetOutputProjectDir + @"\src\assets\images";

            bool result = false;

            if (Directory.Exists(sourceImagesFolder))
            {
                try
                {
                    // The true argument overwrites files that already exist at the destination.
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(sourceImagesFolder,destinationDirectoryName,true);
                    result = true;
                }
                catch
                {
                    throw;
                }
            }
            return result;
        }

        public static void BuildProcessConfigFile(
            GenerateWebApplicationViewModel viewModel,
            GenerationData generationData,
            bool controls_accessor_only,
            ValidateForms validationStrategy)
        {

            AngularConfig theAngularConfigObject = new AngularConfig();

            // set web modules
            if (generationData.modules != null)
                theAngularConfigObject.web_modules = generationData.modules.ToArray();

            // set environment variables
            if (viewModel != null)
            {
                // Without a view model, these four flags keep their false defaults.
                theAngularConfigObject.create_route_map = viewModel.CreateRouteMap;
                theAngularConfigObject.create_new_project = false;
                theAngularConfigObject.created_menu = viewModel.IsCreateRoutingFromMenu;
                // Any program type other than None turns on view creation.
                theAngularConfigObject.created_views = (viewModel.SelectedProgramType == ProgramType.None) ? false : true;
                theAngularConfigObject.copy_images = viewModel.IsCopyImages;
            }
            ApplicationProperties.ApplicationProperties theApplicationPropertiesObject =
                ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
            theAngularConfigObject.output_folder = GetAbsoluteFolder(theApplicationPropertiesObject.OutputFolder);
            theAngularConfigObject.backup_current = false;
            theAngularConfigObject.source_images_folder = GetAbsoluteFolder(theApplicationPropertiesObject.SourceImagesFolder);
            theAngularConfigObject.project_name = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.GetWebProjectName;

            // set selected theme
            ThemeInfo selectedTheme = WebGenerationSettingsViewModel.ThemeInfoCollection.Find(t => t.Name.Equals( theApplicationPropertiesObject.SelectedTheme));
            // The theme is matched by Name against SelectedTheme. With no match, basicHTML is used
            // and exposed functionality is on.
            theAngularConfigObject.theme = selectedTheme != null ? selectedTheme.ThemeName : "basicHTML";
            theAngularConfigObject.exposed_functionality = selectedTheme != null ? selectedTheme.isExposedFunctionality : true;

            // IsAllowTest
            theAngularConfigObject.allow_testing = StudioEnvironment.EnvironmentItem.AllowTesting;

            // Webclient: Add support for controls accessor only programs
            theAngularConfigObject.controls_accessor_only = controls_accessor_only;

            // serialize the object and save it in the metadata folder.
            JavaScriptSerializer javaScriptSerializerObject = new JavaScriptSerializer();
            string serializedJsonString = javaScriptSerializerObject.Serialize(theAngularConfigObject);
            // CreateText replaces any existing config.json, and the metadata directory must
            // already exist. The JSON is reformatted by FormatOutput before it is written.
            StreamWriter streamWriterObject = File.CreateText(validationStrategy.GetMetaDataDirectory() + @"\config.json");
            streamWriterObject.Write(WriteJsonToFile.FormatOutput(serializedJsonString));
            streamWriterObject.Close();

            // check if we should also copy the files to the output folder (wizard output to metadata)
            if (RunAngularProcess.GenerateMetadataOnly && Directory.Exists(RunAngularProcess.GetOutputProjectDir))
                validationStrategy.CopyMetaDataFilesToOutput();


        }

        /// <summary>
        /// Translates logical names first, and returns an empty string when the translation is
        /// blank. Relative results resolve against the current working directory. If GetFullPath
        /// throws, for example on invalid characters, the result is null, so callers can receive
        /// either empty or null.
        /// </summary>
        public static string GetAbsoluteFolder(string folder)
        {
            string result = null;
            string logicalFolder = StudioEnvironment.LogicalNameTranslate(folder);
            if (string.IsNullOrEmpty(logicalFolder))
            {
                return string.Empty;
            }
            try
            {
                result = System.IO.Path.GetFullPath(logicalFolder);
            }
            catch { }

            return result;
        }
    }
}
