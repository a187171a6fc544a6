using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.Wizard;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// The dialog content of a wizard: it shows the current page of the navigator that the derived
    /// class supplies, with Back, Next, Finish and Cancel docked right and the page's own buttons
    /// docked left. A page change raises ContentChanged, so the dialog window swaps the page in.
    /// </summary>
    public abstract class WizardContentManagerBase : IWizardContentManager, IDialogContentProvider
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected IWizardNavigator wizardNavigator;
        private readonly List<DialogButtonData> navigationButtonsData;

        #region Constructor
        /// <summary>
        /// Creates the navigator for the wizard data and moves it to the first page.
        /// </summary>
        protected WizardContentManagerBase(object wizardData)
        {
            WizardData = wizardData;
            navigationButtonsData = new List<DialogButtonData>
                {
                    new DialogButtonData(1, DockSide.Right, Resources.Back_s, NavigationCommands.BackCommand),
                    new DialogButtonData(2, DockSide.Right, Resources.Next_s, NavigationCommands.NextCommand, isDefault: true),
                    new DialogButtonData(3, DockSide.Right, Resources.Finish_s, NavigationCommands.FinishCommand),
                    new DialogButtonData(4, DockSide.Right, Resources.Cancel_s, NavigationCommands.CancelCommand, isCancel: true),
                };
            wizardNavigator = GetWizardNavigator(wizardData);
            wizardNavigator.CurrentPageChanged += wizardNavigator_CurrentPageChanged;
            wizardNavigator.MoveNext();
        }
        #endregion

        /// <summary>
        /// The navigator that decides the order of the pages.
        /// </summary>
        protected abstract IWizardNavigator GetWizardNavigator(object wizardData);

        private void wizardNavigator_CurrentPageChanged(object sender, EventArgs e)
        {
            IWizardPage page = wizardNavigator.CurrentPage;
            log.DebugFormat("Wizard {0}: showing page {1}", Title, page);
            ContentPresenter = page.ContentPresenter;
            HeaderContentPresenter = page.HeaderContentPresenter;
            var buttonsData = new List<DialogButtonData>(navigationButtonsData);
            if (page.ButtonsData != null)
                buttonsData.AddRange(page.ButtonsData);
            ButtonsData = buttonsData;

            if (ContentChanged != null)
                ContentChanged(this, EventArgs.Empty);
        }

        #region IWizardContentManager
        public event EventHandler ContentChanged;

        public object WizardData { get; set; }

        public Control HeaderContentPresenter { get; set; }
        #endregion

        #region IDialogContentProvider
        /// <summary>
        /// The page may depend on data changed since the wizard was built: it is refreshed before
        /// the dialog shows.
        /// </summary>
        public virtual void PrepareToShowDialog()
        {
            wizardNavigator.CurrentPage.Refresh();
        }

        public List<DialogButtonData> ButtonsData { get; set; }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public Control ContentPresenter { get; private set; }

        /// <summary>
        /// The navigator's result of Finish.
        /// </summary>
        public object Data { get; protected set; }

        public Size PreferredSize { get; set; }

        public Size PreferredMinimumSize { get; set; }

        public string Title { get; protected set; }

        public virtual bool CanExecuteCommand(ICommand cmd)
        {
            if (cmd == NavigationCommands.BackCommand)
                return wizardNavigator.CanMoveBack();
            if (cmd == NavigationCommands.NextCommand)
                return wizardNavigator.CanMoveNext();
            if (cmd == NavigationCommands.FinishCommand)
                return wizardNavigator.CanFinish();
            return cmd == NavigationCommands.CancelCommand || cmd == CommonCommands.CancelCommand || cmd == CommonCommands.CloseCommand;
        }

        /// <summary>
        /// Back and Next move between the pages and keep the dialog open; Finish stores the
        /// navigator's result in Data and closes it as accepted; Cancel and Close close it.
        /// </summary>
        public virtual CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == NavigationCommands.BackCommand && wizardNavigator.CanMoveBack())
            {
                wizardNavigator.MoveBack();
                return CommandResult.WizardActionPerformed;
            }
            if (cmd == NavigationCommands.NextCommand && wizardNavigator.CanMoveNext())
            {
                wizardNavigator.MoveNext();
                return CommandResult.WizardActionPerformed;
            }
            if (cmd == NavigationCommands.FinishCommand && wizardNavigator.CanFinish())
            {
                Data = wizardNavigator.HandleFinish();
                return CommandResult.CloseOK;
            }
            if (cmd == NavigationCommands.CancelCommand || cmd == CommonCommands.CancelCommand || cmd == CommonCommands.CloseCommand)
                return CommandResult.CloseCancel;
            return CommandResult.NotExecuted;
        }
        #endregion
    }
}
