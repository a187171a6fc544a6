/*
 * Code-behind for the web generation settings view: it creates the settings view model as its data
 * context and updates it in response to a few UI events. Clicking the project path opens that
 * folder and marks the link visited. Leaving the project name box blank restores the project name
 * from application properties, and checking the workspace box rechecks the name's casing. Zoom
 * requests get the folder-dialog description or the web-applications-only flag they need.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Web.Script.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ApplicationProperties;
    using Common.Forms;
    using TorriMex.Studio.Bridge;
    using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
    using TorriMex.Studio.Forms.Dialog.Web.WebModuleProperties;
    using TorriMex.Studio.Forms.Dialog.Web.WebVerificationResults;
    using TorriMex.Studio.Program.Forms;
    using TorriMex.Studio.Program.WebClientGenerator;
    using TorriMex.Studio.Project;
    using TorriMex.Studio.Properties;
    using TorriMex.Studio.Utils;

    /// <summary>
    /// Interaction logic for WebGenerationSettingsPresenter.xaml
    /// </summary>
    public partial class WebGenerationSettingsPresenter
    {
        public override HelpWindowId HelpWindowId { get { return HelpWindowId.WebApplicationSettings; } }

        public WebGenerationSettingsPresenter()
        {
            // The data context is set before InitializeComponent so the bindings resolve against
            // it from the start.
            DataContext = new WebGenerationSettingsViewModel();
            InitializeComponent();
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            // Zoom types not listed get null.
            object result = null;

            switch (zoomType)
            {
                case ZoomType.SelectOpenRootFolder:
                    result = new FolderBrowserDialogData(Properties.Resources.RootFolderDialogDescription_s);
                    break;
                case ZoomType.SelectOpenImageFolder:
                    result = new FolderBrowserDialogData(Properties.Resources.SourceImagesFolderDialogDescription_s);
                    break;
                case ZoomType.SelectProgram:
                    result = true; // defaults to web applications only
                    break;
            }
            return result;
        }

        private void BTN_Reset_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as WebGenerationSettingsViewModel).WebProjectName = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.ProjectName;
        }

        public override bool CommitCurrentEdit()
        {
            // The focused TextBox's binding source is updated so text still being typed reaches
            // the view model before the edit is committed. The method returns true in every case.
            var tb = Keyboard.FocusedElement as TextBox;

            if (tb != null)
            {
                Common.Controls.UIUtils.UpdateBoundSource(tb);
            }

            return true;
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var fullPath = ((TextBlock)sender).Text;

            // Only an existing directory is opened through the shell. SetClicked(true) then
            // switches the link to its visited color.
            if (Directory.Exists(fullPath))
            {
                Process.Start(fullPath);
                ((WebGenerationSettingsViewModel)DataContext).SetClicked(true);
            }
            else
            {
                MgMessageBox.ErrorBox(Properties.Resources.CantOpenProjectPath_s);
            }
        }

        private void TextBox_WebProjectName_LostFocus(object sender, RoutedEventArgs e)
        {
            var model = DataContext as WebGenerationSettingsViewModel;
            // A blank or whitespace-only name is replaced by the project name, the same value that
            // BTN_Reset_Click restores.
            if (String.IsNullOrWhiteSpace(model.WebProjectName))
            {
                model.WebProjectName = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.ProjectName;
            }
        }

        private void CheckBox_UseWorkspace_Checked(object sender, RoutedEventArgs e)
        {
            (DataContext as WebGenerationSettingsViewModel).ValidateWebSiteName();
        }
    }
}
