/*
 * Split screen with two panes: menu headers and the items of the selected menu. Its DataContext is
 * a MenusEditorView. The headers pane binds to that view's header view model, and the items pane
 * binds to its MenuItemsView path. Focus starts on the headers and cycles between the panes.
 * Moving to another pane is allowed only while a menu is selected.
 */
using log4net;
using System.Reflection;
using System.Windows;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Menus
{
	/// <summary>
	/// Interaction logic for MenusRepositoryScreen.
    /// </summary>
	public partial class MenusRepositoryScreen : SplitPresenter
	{
		private RepositoryPresenter menusPresenter;
		private PresenterBase menuItemsPresenter;

		public MenusRepositoryScreen(ComponentBase component)
		{
			InitializeComponent();
			// Set first, because CompositeView casts DataContext and is read by the following
			// lines.
			this.DataContext = new MenusEditorView(component);
            menusPresenter = new RepositoryPresenter();
			AddPresenter("Menus", menusPresenter);
			menusPresenter.DataContext = this.CompositeView.MenuHeadersViewModel;
			menuItemsPresenter = new MenuItemsPresenter();
			AddPresenter("MenuItems", menuItemsPresenter); 
			// A binding rather than a direct assignment, so the items pane's DataContext follows
			// the property on the editor view as it changes.
			BindDataContext(menuItemsPresenter, this.CompositeView, "MenuItemsView");
			MoveToPresenter(menusPresenter);
			// Cycle lets pane navigation wrap from the last pane back to the first.
			PaneNavigationMode = System.Windows.Input.KeyboardNavigationMode.Cycle;
		}

		protected override bool CanMoveToPane(System.Windows.Input.FocusNavigationDirection focusNavigationDirection)
		{
			// Without a current menu there is nothing to show in the items pane.
			return this.CompositeView.MenuHeadersViewModel.CurrentItem != null;
		}

		private MenusEditorView CompositeView { get { return (MenusEditorView)this.DataContext; } }

		private void BindDataContext(FrameworkElement obj, object source, string propertyName)
		{
			var relationshipBinding = new System.Windows.Data.Binding(propertyName);
			relationshipBinding.Source = source;
			obj.SetBinding(FrameworkElement.DataContextProperty, relationshipBinding);
		}


		public override void ExecuteChecker(Validation.CheckerResults.ICheckerResultNode currentResultsNode,
			System.Collections.Generic.List<Navigation.NavigationHintBase> navigationHints, bool checkToEnd)
		{
			// Only the headers presenter is checked; the items pane is not passed to the checker.
			menusPresenter.ExecuteChecker(currentResultsNode, navigationHints, checkToEnd);
		}

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
