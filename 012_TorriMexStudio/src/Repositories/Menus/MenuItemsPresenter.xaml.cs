/*
 * Code-behind for the menu items pane. The constructor only loads the XAML. MenusRepositoryScreen
 * binds its DataContext to the editor view's MenuItemsView path.
 */
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Studio.DataElement;
using System.Windows;

using System.Windows.Controls;

using TorriMex.Common.ViewModel;
using TorriMex.Studio.Forms;
using TorriMex.Studio.MenuEntires;

namespace TorriMex.Studio.Repositories.Menus
{
    /// <summary>
    /// Interaction logic for MenuItemsPresenter.xaml
    /// </summary>
    public partial class MenuItemsPresenter : PresenterBase
    {
        public MenuItemsPresenter()
        {
            InitializeComponent();
        }
    }
}
