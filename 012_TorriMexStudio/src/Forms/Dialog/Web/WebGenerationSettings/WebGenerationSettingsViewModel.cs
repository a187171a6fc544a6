/*
 * Backs the web generation settings dialog: it loads values from the project's application
 * properties, exposes them as change-notifying properties for binding, and writes them back
 * through SaveToSources. Themes come from a JSON file that is read once per application domain
 * into a shared static list. In workspace mode the project path joins the output folder, the
 * workspace name, a looked-up projects directory and the project name; changing the folder or
 * workspace clears the stored lookup. Names are lowercased in workspace mode while the target
 * folder does not yet exist, and changes to the path reset the link's visited color.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Web.Script.Serialization;
    using System.Windows.Media;
    using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
    using TorriMex.Studio.Program.WebClientGenerator;
    using TorriMex.Studio.Project;
    using TorriMex.Studio.Properties;

    public class WebGenerationSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances and filled only by the static constructor. It stays empty if the
        /// theme file cannot be read or parsed.
        /// </summary>
        private static List<ThemeInfo> themeInfoCollection = new List<ThemeInfo>();
        private string webProjectName;
        private string outputFolder;
        private string sourceImagesFolder;
        private bool generateMetadataOnly;
        private bool multiLingualSupport;
        private bool backupCurrent;
        private int startupProgramIndex;
        private ThemeInfo selectedTheme;
        private bool useWorkspace;
        private string workspaceName;
        private bool fullPathClicked;
        private string workspaceProjectsDirectory;
        /// <summary>
        /// Null until IsDevelopment first runs, then kept for the life of the application domain.
        /// </summary>
        private static bool? isDevelopment;

        static WebGenerationSettingsViewModel()
        {
            // for use by WebGenerationSettings and WebGeneration viewmodels
            LoadThemeInfoData();
        }

        public WebGenerationSettingsViewModel()
        {
            LoadFromApplicationProperties();
        }

        public static List<ThemeInfo> ThemeInfoCollection
        {
            get { return themeInfoCollection; }
        }

        public string WebProjectName
        {
            get
            {
                return webProjectName;
            }

            set
            {
                // The raw value is compared, but the trimmed value is stored. So "app " differs
                // from "app", passes the check, and is stored as "app" with notifications.
                // ValidateWebSiteName may call this setter again with a lowercased name, and that
                // inner call finds no uppercase letter and stops.
                if (webProjectName != value)
                {
                    webProjectName = value.Trim();
                    ValidateWebSiteName();
                    OnPropertyChanged("WebProjectName");
                    OnPropertyChanged("FullProjectPath");
                    SetClicked(false);
                }
            }
        }

        public string OutputFolder
        {
            get
            {
                return outputFolder;
            }

            set
            {
                if (outputFolder != value)
                {
                    // FullProjectPath depends on this folder, and the previously opened path no
                    // longer applies, so the link color is reset as well.
                    outputFolder = value;
                    workspaceProjectsDirectory = null; // workspace might have changed
                    OnPropertyChanged("OutputFolder");
                    OnPropertyChanged("FullProjectPath");
                    SetClicked(false);
                }
            }
        }

        public string SourceImagesFolder
        {
            get
            {
                return sourceImagesFolder;
            }

            set
            {
                if (sourceImagesFolder != value)
                {
                    sourceImagesFolder = value;
                    OnPropertyChanged("SourceImagesFolder");
                }
            }
        }

        public bool GenerateMetadataOnly
        {
            get
            {
                return generateMetadataOnly;
            }

            set
            {
                if (generateMetadataOnly != value)
                {
                    generateMetadataOnly = value;
                    OnPropertyChanged("GenerateMetadataOnly");
                }
            }
        }

        public bool MultiLingualSupport
        {
            get
            {
                return multiLingualSupport;
            }

            set
            {
                if (multiLingualSupport != value)
                {
                    multiLingualSupport = value;
                    OnPropertyChanged("MultiLingualSupport");
                }
            }
        }

        public bool BackUpCurrent
        {
            get
            {
                return backupCurrent;
            }

            set
            {
                if (backupCurrent != value)
                {
                    backupCurrent = value;
                    OnPropertyChanged("BackUpCurrent");
                }
            }
        }

        public ThemeInfo SelectedTheme
        {
            get
            {
                return selectedTheme;
            }

            set
            {
                // When the current theme is null, any new value is accepted. Otherwise Equals
                // decides, so assigning an equal theme raises no notification.
                if (selectedTheme == null || !selectedTheme.Equals(value))
                {
                    selectedTheme = value;
                    OnPropertyChanged("SelectedTheme");
                }
            }
        }

        private static bool IsDevelopment
        {
            get
            {
                // Computed once. It is true only when the base directory path ends with "Sources"
                // and contains subdirectories whose paths end with "Webclient" and "cli"; these
                // are case-sensitive string checks, and the scan stops as soon as both are seen.
                if (!isDevelopment.HasValue)
                {
                    // The trailing backslash is removed so EndsWith tests the last folder name;
                    // for example, C:\x\Sources\ becomes C:\x\Sources.
                    string fullPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');

                    isDevelopment = false;

                    if (fullPath.EndsWith("Sources"))
                    {
                        bool foundWeb = false;
                        bool foundCli = false;
                        foreach (string s in Directory.EnumerateDirectories(fullPath))
                        {
                            if (s.EndsWith("Webclient"))
                            {
                                foundWeb = true;
                            }
                            if (s.EndsWith("cli"))
                            {
                                foundCli = true;
                            }
                            if (foundWeb && foundCli)
                            {
                                isDevelopment = true;
                                break;
                            }
                        }
                    }// Sources
                }
                return (bool)isDevelopment;
            }
        }

        public bool UseWorkspace
        {
            get
            {
                return useWorkspace;
            }

            set
            {
                // There is no equality check, so every assignment stores the value and raises all
                // four notifications, even when the value is unchanged.
                useWorkspace = value;

                // Development defaults apply only when the workspace is switched on with no
                // workspace name yet. The output folder becomes the base directory and the
                // workspace is named Webclient.
                if (useWorkspace && String.IsNullOrEmpty(WorkspaceName) && IsDevelopment)
                {
                    OutputFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
                    WorkspaceName = "Webclient";

                    // need to add a "d" in front of project name if it starts with a number in workspace
                    if (WebProjectName.Length > 1 && Char.IsDigit(webProjectName[0]))
                    {
                        WebProjectName = "d" + WebProjectName;
                    }

                }

                OnPropertyChanged("UseWorkspace");
                OnPropertyChanged("FullProjectPath");
                OnPropertyChanged("NameString");
                OnPropertyChanged("LocationString");
                SetClicked(false);
            }
        }

        public string WorkspaceName
        {
            get
            {
                return workspaceName;
            }
            set
            {
                workspaceName = value;
                workspaceProjectsDirectory = null; // workspace might have changed
                OnPropertyChanged("WorkspaceName");
                OnPropertyChanged("FullProjectPath");
                SetClicked(false);
            }
        }

        public int StartupProgramIndex
        {
            get
            {
                return startupProgramIndex;
            }
            set
            {
                startupProgramIndex = value;
                // StartupProgramName is derived from this index, so its notification is raised
                // here.
                OnPropertyChanged("StartupProgramName");
            }
        }

        public string StartupProgramName
        {
            get
            {
                string name = WebCommonUtil.GetProgramName(StartupProgramIndex);

                // Longer names keep their first 30 characters plus "...", so a 40-character name
                // is shown as 33 characters.
                if (name.Length > 30)
                {
                    name = name.Substring(0, 30) + "...";
                }

                return name;
            }
        }

        public string FullProjectPath
        {
            get
            {
                string fullPath;
                // Workspace example: output folder C:\out, workspace ws, a projects directory of
                // projects and name app give C:\out\ws\projects\app. Without a workspace, the same
                // values give C:\out\app. The joined path is then passed to GetAbsoluteFolder.
                if (UseWorkspace)
                {
                    fullPath = OutputFolder + "\\" + WorkspaceName + "\\" + WorkspaceProjectsDirectory + "\\" + WebProjectName;
                }
                else
                {
                    fullPath = OutputFolder + "\\" + WebProjectName;
                }
                return PrepareAngularConfigFile.GetAbsoluteFolder(fullPath);
            }
        }

        public string NameString
        {
            get
            {
                string nameStr = Resources.WebSiteName_s;

                if (!UseWorkspace)
                {
                    nameStr = Resources.WebProjectName_s;
                }
                return nameStr;
            }
        }

        public string LocationString
        {
            get
            {
                string locationStr = Resources.SiteLocation_s;

                if (!UseWorkspace)
                {
                    locationStr = Resources.ProjectLocation_s;
                }

                return locationStr;
            }
        }

        public Brush LinkColor
        {
            get
            {
                Brush colorStr;

                // Blue until SetClicked(true) marks the path link as opened, and purple after
                // that.
                if (!fullPathClicked)
                {
                    colorStr = Brushes.Blue;
                }
                else
                {
                    colorStr = Brushes.Purple;
                }

                return colorStr;
            }
        }

        public bool UsingDefaultTheme
        {
            get;
            set;
        }

        private string WorkspaceProjectsDirectory
        {
            get
            {
                // Looked up only when nothing is stored, using the output folder extended by the
                // workspace name in workspace mode. The OutputFolder and WorkspaceName setters
                // clear the stored value.
                if (workspaceProjectsDirectory == null)
                {
                    string workspaceDirectory = OutputFolder;

                    if (UseWorkspace)
                    {
                        workspaceDirectory = workspaceDirectory + "\\" + WorkspaceName;
                    }
                    workspaceProjectsDirectory = RunAngularProcess.GetWorkspaceProjectsDirectory(workspaceDirectory);
                }

                return workspaceProjectsDirectory;
            }
        }

        #region INotifyPropertyChanged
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
        #endregion

        private void SaveToApplicationProperties()
        {
            var appProperties = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
            appProperties.WebProjectName = WebProjectName;
            appProperties.OutputFolder = OutputFolder;
            appProperties.SourceImagesFolder = SourceImagesFolder;
            // SelectedTheme must be set here, because its Name is read.
            appProperties.SelectedTheme = SelectedTheme.Name;
            appProperties.GenerateMetadataOnly = GenerateMetadataOnly;
            appProperties.MultiLingualSupport = MultiLingualSupport;
            // The dialog works with 1-based display indexes, while the properties keep program
            // Isns, so the index is converted here and converted back on load.
            appProperties.StartupProgramISN = ProjectManager.Instance.MainComponent.ProgramsRepository.DisplayIdx2Isn(StartupProgramIndex);

            appProperties.UseWorkspace = UseWorkspace;
            appProperties.WorkspaceName = WorkspaceName;
        }

        public void ValidateWebSiteName()
        {
            // The name is lowercased only in workspace mode, only when it has an uppercase letter,
            // and only while the target folder is absent, so an existing folder keeps its case.
            // For example, MyApp becomes myapp through the WebProjectName setter.
            if (UseWorkspace && webProjectName.Any(Char.IsUpper) && !Directory.Exists(FullProjectPath))
            {
                WebProjectName = WebProjectName.ToLower();
            }
        }

        private static void LoadThemeInfoData()
        {
            try
            {
                string configFilePath = WebCommonUtil.GetThemeConfigFilePath();

                string scriptData = File.ReadAllText(configFilePath);

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                ThemesCollection jsonParsedData = serializer.Deserialize<ThemesCollection>(scriptData);
                // Themes from the parsed Themes array are appended to the shared list.
                ThemeInfoCollection.AddRange(jsonParsedData.Themes);
            }
            catch
            {
                //suppress errors
            }
        }

        public void LoadFromApplicationProperties()
        {
            var applicationProperties = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element;
            WebProjectName = applicationProperties.WebProjectName;
            OutputFolder = applicationProperties.OutputFolder;
            SourceImagesFolder = applicationProperties.SourceImagesFolder;

            // The first loaded theme is used, and UsingDefaultTheme is set, when no theme is
            // stored or the stored name matches none of those loaded. Otherwise the first theme
            // with a matching name is chosen.
            if (String.IsNullOrEmpty(applicationProperties.SelectedTheme))
            {
                SelectedTheme = ThemeInfoCollection[0];
                UsingDefaultTheme = true;
            }
            else
            {
                if (ThemeInfoCollection.Where(themeInfo => themeInfo.Name == applicationProperties.SelectedTheme).ToList().Count > 0)
                {
                    SelectedTheme = ThemeInfoCollection.Where(themeInfo => themeInfo.Name == applicationProperties.SelectedTheme).First();
                    UsingDefaultTheme = false;
                }
                else
                {
                    SelectedTheme = ThemeInfoCollection[0];
                    UsingDefaultTheme = true;
                }
            }
            GenerateMetadataOnly = applicationProperties.GenerateMetadataOnly;
            MultiLingualSupport = applicationProperties.MultiLingualSupport;

            StartupProgramIndex = ProjectManager.Instance.MainComponent.ProgramsRepository.Isn2DisplayIdx(applicationProperties.StartupProgramISN);

            // The field is set directly, bypassing the setter, so development defaults and the
            // setter's notifications are not applied on load. Because it is set after
            // WebProjectName, the lowercase check during this load sees the previous value, which
            // is false for a new instance.
            useWorkspace = applicationProperties.UseWorkspace;
            WorkspaceName = applicationProperties.WorkspaceName;
        }

        public void SaveToSources()
        {
            // The name is rechecked before the values are copied, and OnSave then persists the
            // application properties.
            ValidateWebSiteName();
            SaveToApplicationProperties();

            ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.OnSave();
        }

        public void SetClicked(bool state)
        {
            fullPathClicked = state;
            // Raises LinkColor so the bound link repaints in the new color.
            OnPropertyChanged("LinkColor");
        }
    }
}
