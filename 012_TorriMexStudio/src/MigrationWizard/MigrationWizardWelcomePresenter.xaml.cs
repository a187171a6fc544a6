/*
 * Hosts the welcome page of the migration wizard, loading its XAML layout; the class adds no logic
 * of its own.
 */
using TorriMex.Studio.Properties;
using TorriMex.Studio.Forms;
using System.Windows.Controls;

namespace TorriMex.Studio.MigrationWizard
{
    /// <summary>
    /// Interaction logic for MigrationWizardWelcomePresenter.xaml
    /// </summary>
    public partial class MigrationWizardWelcomePresenter : PresenterBase
    {
        #region Constructor
        public MigrationWizardWelcomePresenter()
            : base()
        {

         this.InitializeComponent();
        }
        #endregion
    }
}
