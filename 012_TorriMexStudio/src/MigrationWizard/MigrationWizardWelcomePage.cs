/*
 * Provides the first page of the migration wizard, showing the welcome presenter. It has no
 * refresh work, and no buttons are assigned, so ButtonsData stays null.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Wizard;
using System.Collections.Generic;

namespace TorriMex.Studio.MigrationWizard
{
    class MigrationWizardWelcomePage : IWizardPage
    {
        #region Constructor
        /// <summary>
        /// The wizard data argument is not used, but the parameter lets the page factory build this
        /// page with its one-argument constructor call.
        /// </summary>
        public MigrationWizardWelcomePage(object wizarddata)
        {
            this.ContentPresenter = new MigrationWizardWelcomePresenter();
        }
        #endregion

        #region IWizardPage Members

        public System.Windows.Controls.Control ContentPresenter { get; set; }

        public System.Windows.Controls.Control HeaderContentPresenter { get; set; }

        public void Refresh()
        {
        }
        public List<DialogButtonData> ButtonsData
        {
            get;
            set;
        }
        #endregion
    }
}
