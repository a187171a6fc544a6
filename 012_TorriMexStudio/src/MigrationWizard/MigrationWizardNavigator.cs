/*
 * Drives the migration wizard through its welcome, backup and display-log pages, creating each
 * page through a shared page factory. The wizard action is allowed only on the backup page. On
 * finish it can copy the project to a backup location first, and if the backup fails and the user
 * declines to go on, it stops there. It then runs the migration on a background worker while a
 * progress bar is shown. The worker's completion callback closes the progress bar.
 */
using System;
using TorriMex.Common.Wizard;
using TorriMex.Studio.Properties;
using TorriMex.Studio.ProgressBar;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.MigrationWizard
{
    class MigrationWizardNavigator : LinearWizardNavigatorBase
    {
        /// <summary>
        /// The same factory is reused for every page, with PageType set before each
        /// CreateWizardPage call.
        /// </summary>
        private MigrationWizardPageFactory migrationPageFactory = null;
        private ProgressBarManager progressBarManager;

        #region Constructor
        public MigrationWizardNavigator(object wizardData)
            : base(wizardData)
        {
            migrationPageFactory = new MigrationWizardPageFactory(wizardData);
        }
        #endregion

        public MigrationWizardData migrationWizardData
        {
            get
            {
                // A typed view of the base class's wizard data, which must be a
                // MigrationWizardData.
                return  ((MigrationWizardData)wizardData);
            }
        }

        protected override IWizardPage GetWizardPage()
        {
            IWizardPage wizardPage = null;

            // The next page depends on the current page: none leads to welcome, welcome leads to
            // backup, and backup leads to display log. From the display-log page, or any other
            // page, the method returns null.
            if (this.CurrentPage == null)
            {
                migrationPageFactory.PageType = typeof(MigrationWizardWelcomePage);
                wizardPage = migrationPageFactory.CreateWizardPage();

            }
            else if (this.CurrentPage.GetType() == typeof(MigrationWizardWelcomePage))
            {
                migrationPageFactory.PageType = typeof(MigrationWizardBackupPage);
                wizardPage = migrationPageFactory.CreateWizardPage();
            }
            else if (this.CurrentPage.GetType() == typeof(MigrationWizardBackupPage))
            {
                migrationPageFactory.PageType = typeof(MigrationWizardDisplayLogPage);
                wizardPage = migrationPageFactory.CreateWizardPage();
            }

            return wizardPage;

        }

        protected override bool CanPerformWizardAction()
        {
            // Only the backup page permits the wizard action.
            return (CurrentPage is MigrationWizardBackupPage);
        }

        public override object HandleFinish()
        {
            // The base finish runs first. Its result is returned only when migration goes ahead,
            // and null is returned when the backup is abandoned.
            object result =  base.HandleFinish();

            if (migrationWizardData.CreateBackUp)
            {

                DirectoryInfo source = new DirectoryInfo(migrationWizardData.ProjectLocation);
                DirectoryInfo target = new DirectoryInfo(migrationWizardData.BackupLocation);
                // A false result from CreateBackup means the user chose not to continue, so
                // migration is skipped.
                if(!this.CreateBackup(source, target))
                {
                    return null;
                }                
            }

             
            // Migration starts here both when no backup was requested and when the backup
            // succeeded or the user chose to continue.
            StartMigration();
            return result;
        }

        /// <summary>
        /// Copies the project files and its Source folders to the backup location, skipping lock files.
        /// On failure the user decides whether to go on.
        /// </summary>
        private bool CreateBackup(DirectoryInfo source, DirectoryInfo target)
        {
            try
            {
                // Only subfolders named exactly "Source" are copied. The recursion applies the
                // same rule inside them, so only a nested folder also named "Source" is copied
                // further down.
                foreach (DirectoryInfo directory in source.GetDirectories())
                {
                    if (directory.Name.Equals("Source"))
                    {
                        // A refusal anywhere in the recursion stops the whole backup and returns
                        // false.
                        if (!CreateBackup(directory, target.CreateSubdirectory(directory.Name)))
                        {
                            return false;
                        }
                    }
                }

                foreach (FileInfo file in source.GetFiles())
                {
                    // The extension comparison is case-sensitive, and existing files in the target
                    // are overwritten.
                    if (!file.Extension.Equals(".lock"))
                    {
                        file.CopyTo(Path.Combine(target.FullName, file.Name), true);
                    }
                }

                return true;
            }
            catch
            {
                // Any exception asks the user whether to go on. Yes returns true, so the caller
                // continues as if the backup had succeeded, and any other answer returns false.
                return MgMessageBox.ConfirmationBox(Resources.BackupError_s) == MessageBoxResult.Yes;
            }
        }

        private void StartMigration()
        {
            // Created before the worker starts so that the completion callback has a progress bar
            // to close.
            progressBarManager = new ProgressBarManager(Resources.ConversionWizard_s, false);
            
            // The worker runs Migration with the wizard data and calls RunWorkerMigrationCompleted
            // when it finishes.
            new BackgroundWorkerThreadManagerUnmanaged(wizardData, Migration, null, RunWorkerMigrationCompleted).Start();

            progressBarManager.ShowProgressBar();

            // The progress bar callbacks are unregistered once ShowProgressBar returns.
            progressBarManager.UnRegisterProgressbarCallbacks();

        }

        /// <summary>
        /// Callback function for background worker thread - run the migration.
        /// </summary>
        /// <param name="wizardData">
        /// </param>
        /// <returns></returns>
        private object Migration(object wizardData)
        {
            // The migration is started with the wizard data's ShouldAddUserFunctinality flag, read
            // through the typed property rather than the callback argument.
            StudioDllWrapper.Instance.StartMigration(migrationWizardData.ShouldAddUserFunctinality);
            return null;
        }

        #region Worker Thread Completed
        /// <summary>
        /// Close the progressbar.
        /// </summary>
        private void RunWorkerMigrationCompleted()
        { 
            // Closes the progress bar that StartMigration opened.
            progressBarManager.CloseProgressbar();
        }
        #endregion
    }
}
