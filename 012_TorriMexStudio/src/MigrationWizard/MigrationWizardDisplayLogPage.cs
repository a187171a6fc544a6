/*
 * Provides the last page of the migration wizard. It shows its presenter with a single Close
 * button and offers to open the migration log. Its data context,
 * MigrationWizardDisplayLogPageData, reads and writes the wizard data's ShouldDisplayLogFile flag
 * through reflection, so a bound control changes the wizard data directly. DisplayLogFile checks
 * that flag and, when it is set, opens IMP.LOG from the project location in Notepad. Errors are
 * shown in a message box. Close is the only command the page enables.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.Wizard;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Studio.MigrationWizard
{
    class MigrationWizardDisplayLogPage : IWizardPage
    {
        private object wizardData;

        #region Constructor
        public MigrationWizardDisplayLogPage(object wizardData)
        {
            this.wizardData = wizardData;
            ContentPresenter = new MigrationWizardDisplayLogPresenter();
            // The lambda only names the property to bind. The data object turns it into a
            // PropertyInfo and reads and writes that property on the wizard data.
            ContentPresenter.DataContext = new MigrationWizardDisplayLogPageData(wizardData, x => ((MigrationWizardData)x).ShouldDisplayLogFile);

            ButtonsData = new List<DialogButtonData>();
            // The single button has index 0, is docked left and is the default, and it runs the
            // common Close command.
            ButtonsData.Add(new DialogButtonData(0, DockSide.Left, Resources.Close_s, CommonCommands.CloseCommand, isDefault: true));
        }
        #endregion

        #region IWizardPage Members

        public System.Windows.Controls.Control ContentPresenter { get; set; }

        public System.Windows.Controls.Control HeaderContentPresenter { get; set; }

        public void Refresh()
        {
        }

        public  List<DialogButtonData> ButtonsData
        {
            get;
            set;
        }
        #endregion

        public void DisplayLogFile()
        {
            if (((MigrationWizardData)wizardData).ShouldDisplayLogFile)
            {
                // The log path is built from the project location. For example, a ProjectLocation
                // of "C:\Proj" gives "C:\Proj\IMP.LOG".
                string projectName = ((MigrationWizardData)wizardData).ProjectLocation + "\\"+ "IMP.LOG";
                if (projectName != null)
                {
                    try
                    {
                        Process notepad = new Process();
                        notepad.StartInfo.FileName = "Notepad.exe";
                        notepad.StartInfo.Arguments = projectName;
                        // A failure to start Notepad is caught and shown to the user as an error
                        // box instead of being thrown.
                        notepad.Start();
                    }
                    catch (System.Exception e)
                    {
                        MgMessageBox.ErrorBox(e.Message);
                    }
                }
            }
        }
        public bool CanExecuteCommand(ICommand cmd)
        {
            // Every command except Close is disabled on this page.
            return cmd == CommonCommands.CloseCommand;
        }

    }

    class MigrationWizardDisplayLogPageData : INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved once in the constructor and used for every get and set.
        /// </summary>
        private System.Reflection.PropertyInfo shouldDisplayLogFile;
        private object migrationData;

        public MigrationWizardDisplayLogPageData(object data, Expression<System.Func<object, object>> shouldDisplayLogFile)
        {
            this.shouldDisplayLogFile = LambdaExpressionsUtils.GetPropertyInfo(shouldDisplayLogFile);
            this.migrationData = data;
        }

        #region Bindable properties
        public bool ShouldDisplayLogFile
        {
            // The target property must be a bool, or this cast throws.
            get { return (bool)shouldDisplayLogFile.GetValue(migrationData, null); }
            set
            {
                // The change event is raised only when the value actually changes, and the
                // comparison reads the current value back through reflection.
                if (ShouldDisplayLogFile != value)
                {
                    shouldDisplayLogFile.SetValue(this.migrationData, value, null);
                    OnPropertyChanged("ShouldDisplayLogFile");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, eventArgs);
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// The setter uses this string overload, which wraps the name in a new
        /// PropertyChangedEventArgs.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
