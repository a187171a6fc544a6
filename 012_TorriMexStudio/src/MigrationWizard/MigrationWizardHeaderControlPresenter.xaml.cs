/*
 * Code-behind for the wizard header control, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace TorriMex.Studio.MigrationWizard
{
    public partial class MigrationWizardHeaderControlPresenter : UserControl
    {
        public MigrationWizardHeaderControlPresenter()
        {
            InitializeComponent();
        }
    }
}
