/*
 * Builds the wizard page for the backup settings. The constructor creates a content control and a
 * header control and gives each its own DataContext. The content data wraps the shared wizard data
 * object, so whatever the page edits is written back into that object. Refresh does nothing, and
 * ButtonsData is not set here.
 */
using System;
using System.Collections.Generic;
using TorriMex.Common.Wizard;
using System.Windows.Controls;
using TorriMex.Common.Forms;

namespace TorriMex.Studio.MigrationWizard
{
    #region Backup Page
    internal class MigrationWizardBackupPage : IWizardPage
    {
        public MigrationWizardBackupPage(Object wizardData)
        {
            ContentPresenter = new MigrationWizardBackupPresenter();
            HeaderContentPresenter = new MigrationWizardHeaderControlPresenter();
            HeaderContentPresenter.DataContext = new MigrationWizardHeaderControlData();
            // The selectors are passed as expression trees, and the data class resolves each one
            // to a property of the wizard data.
            ContentPresenter.DataContext = new MigrationWizardBackupPageData(wizardData, x => ((MigrationWizardData)x).BackupLocation, 
                                                                             x => ((MigrationWizardData)x).CreateBackUp,
                                                                             x => ((MigrationWizardData)x).ShouldAddUserFunctinality,
                                                                             x => ((MigrationWizardData)x).IsDefaultComponentLoaded);
        }

        #region IWizardPage

        public Control ContentPresenter { get; set; }
        public Control HeaderContentPresenter { get; set; }
        public List<DialogButtonData> ButtonsData { get; set; }
        public void Refresh() { }

        #endregion
    }
    #endregion
}
