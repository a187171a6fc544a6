/*
 * Code-behind for the backup settings control. Its Browse handler lets the user pick a folder and
 * stores it in the page data's BackupLocation, whose setter forwards it to the wizard data.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.MigrationWizard;

namespace TorriMex.Studio.MigrationWizard
{
    public partial class MigrationWizardBackupPresenter : PresenterBase
    {
        public MigrationWizardBackupPresenter()
        {
            InitializeComponent();
        }

        private void BTN_Browse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderForBackupBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

            // Directory.Exists is false for a missing, empty or null path, so in those cases the
            // dialog opens at the process's current directory.
            if (System.IO.Directory.Exists((this.DataContext as MigrationWizardBackupPageData).BackupLocation))
                folderForBackupBrowserDialog.SelectedPath = (this.DataContext as MigrationWizardBackupPageData).BackupLocation;
            else
                folderForBackupBrowserDialog.SelectedPath = System.IO.Directory.GetCurrentDirectory();

            // Any result other than OK, such as Cancel, leaves the location unchanged.
            if (folderForBackupBrowserDialog.ShowDialog().ToString() == "OK")
                (this.DataContext as MigrationWizardBackupPageData).BackupLocation = folderForBackupBrowserDialog.SelectedPath;
        }
    }
}
