/*
 * Hosts the display-log page of the migration wizard, loading its XAML layout; the class itself
 * adds no logic.
 */
using TorriMex.Studio.Properties;
using TorriMex.Studio.Forms;
using System.Windows.Controls;

namespace TorriMex.Studio.MigrationWizard
{
    /// <summary>
    /// Interaction logic for MigrationWizardDisplayLogPresenter.xaml
    /// </summary>
    public partial class MigrationWizardDisplayLogPresenter : TorriMex.Studio.Forms.PresenterBase
    {
        #region Constructor
        public MigrationWizardDisplayLogPresenter()
            : base()
        {
        	this.InitializeComponent();
        }
        #endregion
    }
}
