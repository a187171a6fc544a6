/*
 * Drives the migration wizard dialog. The constructor creates the MigrationWizardData that all
 * pages share, and GetWizardNavigator supplies the navigator that walks those pages.
 * ExecuteCommand handles Finish and Close itself and passes every other command to the base class.
 * While the log page is shown, CanExecuteCommand lets that page decide which commands are
 * available.
 */
using System.Windows;
using System.Windows.Input;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.MigrationWizard
{
    #region ContentManager
    public class MigrationWizardContentManager : WizardContentManagerBase
    {
        #region Constructor
        public MigrationWizardContentManager(string pojectLocation, bool isDefaultComponentLoaded)
            : base(new MigrationWizardData(pojectLocation, isDefaultComponentLoaded))
        {
            this.Title = Properties.Resources.ConversionWizard_s;
            this.PreferredSize = new Size(600, 470);
        }
        #endregion

        #region Overrides
        protected override TorriMex.Common.Wizard.IWizardNavigator GetWizardNavigator(object wizardData)
        {
            return new MigrationWizardNavigator(wizardData);
        }

        public override Common.Forms.CommandResult ExecuteCommand(Common.Forms.DialogWindow d, ICommand cmd)
        {
            if (cmd == Common.Wizard.NavigationCommands.FinishCommand)
            {
                // Only a null or empty folder is rejected when a backup is requested, so a path
                // that does not exist still passes this check.
                if (((MigrationWizardData)WizardData).CreateBackUp && string.IsNullOrEmpty(((MigrationWizardData)WizardData).BackupLocation))
                    MgMessageBox.ErrorBox(Properties.Resources.BackupFolderEmpty_s);
                else
                {
                    // The finish result is stored in Data before MoveNext advances the navigator.
                    Data = wizardNavigator.HandleFinish();
                    wizardNavigator.MoveNext();
                }

                // NotExecuted is returned after both branches, so the Finish branch never closes
                // the dialog itself.
                return Common.Forms.CommandResult.NotExecuted;
            }
            else if (cmd == Common.Utils.CommonCommands.CloseCommand)
            {
                // On the log page, Close shows the log file and then closes the dialog. On any
                // other page, it closes the dialog.
                if (wizardNavigator.CurrentPage is MigrationWizardDisplayLogPage)
                {
                    ((MigrationWizardDisplayLogPage)wizardNavigator.CurrentPage).DisplayLogFile();
                }
                return Common.Forms.CommandResult.ShouldCloseDialog;
            }

            return base.ExecuteCommand(d, cmd);
        }

        public override bool CanExecuteCommand(ICommand cmd)
        {
            // While the log page is current, its answer replaces the base class's answer for every
            // command.
            if (wizardNavigator.CurrentPage is MigrationWizardDisplayLogPage)
                return ((MigrationWizardDisplayLogPage)wizardNavigator.CurrentPage).CanExecuteCommand(cmd);
            
            return base.CanExecuteCommand(cmd);
        }
        #endregion
    }
    #endregion
}
