/*
 * Hosts a tabbed set of pick lists under a toolbar and turns a pick into text through the
 * ObjectPicked event. The toolbar has a combo box that switches lists, a criteria combo box bound
 * to the current list's "Criteria" filter, and a search box that feeds the current list's "Text"
 * filter. Focus moves between the search box and the list grid by key, and switching tabs clears
 * the old search and resets the criteria. The toolbar is enabled only while the task has
 * expressions, tracked through the collection's CollectionChanged event. Handlers hooked in the
 * constructor are removed again by UnregisterEventHandlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TorriMex.Common.Controls.SearchTextBox;
using TorriMex.Common.ViewModel;
using TorriMex.Common.Utils;
using TorriMex.Studio.Controls;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using System.Windows.Data;

namespace TorriMex.Studio.Program.Expressions
{
    public class SelectionListsPresenter : ToolbarPresenter
    {
        private Task task;
        /// <summary>
        /// Text filter of the list shown last; its search text is cleared when another list becomes
        /// current.
        /// </summary>
        private TextFilter currentTextFilter;

        public event ObjectPicked ObjectPicked;

        private ComboBox pickListSelectionComboBox = new CaptureNotifyingComboBox();

        /// <summary>
        /// Maps combo-box entries to presenter titles; entries appear in key order, and at least
        /// one entry is needed because the first is selected when the toolbar is built.
        /// </summary>
        private Dictionary<string, string> presenterInfo;

        private ComboBox criteriaComboBox = new CaptureNotifyingComboBox();

        private SearchTextBoxControl searchTextBox = new SearchTextBoxControl();
       

        public SelectionListsPresenter(Task task, int brkIsn, Dictionary<string, string> presenterInfo)
        {
            this.presenterInfo = presenterInfo;
            // These dictionaries make the "MagicToolBar" and "MagicToolBarSeparator" resources
            // available; FindResource throws if the separator style cannot be found.
            TorriMex.Common.Controls.UIUtils.AddDictionary(this, @"pack://application:,,,/TorriMex.Common.Controls;component/Themes/Generic.xaml");
            TorriMex.Common.Controls.UIUtils.AddDictionary(this, @"pack://application:,,,/Torrimex.Studio;component/Themes/Generic.xaml");

            this.task = task;

           

            PickListsTabbedPresenter tabbedPresenter = new PickListsTabbedPresenter(task, brkIsn);

            dockPanel.Children.Add(tabbedPresenter);

            // The base field content holds the tabbed presenter; later casts to TabbedPresenter
            // and PickListsTabbedPresenter depend on it.
            var content = this.content = tabbedPresenter;

            UIElement selectionListPresenterDataContext = content;

            // The criteria bindings start at "CurrentPresenter", so the tabbed presenter must be
            // the data context.
            this.DataContext = selectionListPresenterDataContext;
            ToolBar toolBar = this.GetToolBar();

            toolBarTray.ToolBars.Add(toolBar);

            // Initial state only; later changes come from ExpressionsCollection_CollectionChanged.
            EnableToolbar(task.ExpressionsCollection.Items.Count > 0);

            toolBarTray.Background = toolBar.Background;
            toolBarTray.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // Must run after content is set, because the handlers are attached to the tabbed
            // presenter.
            RegisterEventHandlers();
            CommandBindings.Add(new CommandBinding(MultipleElementsManagerPresenterBase.FindCommand, FindCommand_Executed, FindCommand_CanExecute));


        }

        private void ExpressionsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            EnableToolbar(((DataElement.DataElementCollection)sender).Items.Count > 0);
        }

        /// <summary>
        /// Each subscription here has a matching removal in UnregisterEventHandlers; removing works
        /// with new delegate instances because delegates compare by target and method.
        /// </summary>
        protected override void RegisterEventHandlers()
        {
            base.RegisterEventHandlers();
            task.ExpressionsCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ExpressionsCollection_CollectionChanged);
            ((PickListsTabbedPresenter)content).ItemPicked += tabbedPresenter_ItemPicked;
            ((PickListsTabbedPresenter)content).CurrentPresenterChanged += tabbedPresenter_CurrentPresenterChanged;
            ((PickListsTabbedPresenter)content).PreviewKeyDown += new KeyEventHandler(tabbedPresenter_PreviewKeyDown);
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            task.ExpressionsCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(ExpressionsCollection_CollectionChanged);
            ((PickListsTabbedPresenter)content).ItemPicked -= tabbedPresenter_ItemPicked;
            ((PickListsTabbedPresenter)content).CurrentPresenterChanged -= tabbedPresenter_CurrentPresenterChanged;
            ((PickListsTabbedPresenter)content).PreviewKeyDown -= new KeyEventHandler(tabbedPresenter_PreviewKeyDown);
        }



        /// <summary>
        /// ToolBars[0] is the toolbar added in the constructor.
        /// </summary>
        private void EnableToolbar(bool enable)
        {
            toolBarTray.ToolBars[0].IsEnabled = enable;
        }


        /// <summary>
        /// The search box stays disabled when the current list has no text filter.
        /// </summary>
        public void ResetSearchTextBox()
        {
            searchTextBox.Text = string.Empty;
            searchTextBox.IsEnabled = currentTextFilter != null;
        }

        /// <summary>
        /// The old list's search text is cleared first, so that list shows everything when it is
        /// revisited.
        /// </summary>
        private void tabbedPresenter_CurrentPresenterChanged(object sender, EventArgs e)
        {

            if (currentTextFilter != null)
            {
                currentTextFilter.SearchText = string.Empty;
            }

            currentTextFilter = GetTextFilter();

            ResetSearchTextBox();

            // Forces both criteria bindings to read again from the newly current presenter.
            criteriaComboBox.GetBindingExpression(ComboBox.ItemsSourceProperty).UpdateTarget();
            criteriaComboBox.GetBindingExpression(ComboBox.SelectedItemProperty).UpdateTarget();

            CriteriaFilter criteriaFilter = GetCriteriaFilter();
            if (criteriaFilter != null)
            {
                criteriaFilter.SetDefaultCriteria();
            }

            // With a single criterion or none there is nothing to choose, so the combo box is
            // disabled.
            criteriaComboBox.IsEnabled = criteriaComboBox.Items.Count > 1;
        }

        private void tabbedPresenter_ItemPicked(object sender, InsertTextEventArgs e)
        {
            OnObjectPicked(e.Text);
        }


        /// <summary>
        /// Called once by the constructor; the combo boxes and search box are fields, so a second
        /// call would add their items and handlers again.
        /// </summary>
        public ToolBar GetToolBar()
        {


            ToolBar toolBar = new ToolBar();
            toolBar.Style = (Style)TryFindResource("MagicToolBar");
            toolBar.Margin = new Thickness(0, 0, 8, 0);


            // Pick lists selection ComboBox

            foreach (string key in presenterInfo.Keys)
            {
                pickListSelectionComboBox.Items.Add(key);
            }
            // The first entry is selected before the handler is attached, so this initial
            // selection activates no presenter.
            pickListSelectionComboBox.SelectedItem = pickListSelectionComboBox.Items[0];
            pickListSelectionComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(pickListSelectionComboBox_SelectionChanged);

            pickListSelectionComboBox.Width = 105;
            pickListSelectionComboBox.Height = 20;
            pickListSelectionComboBox.Padding = new Thickness(4, 1, 4, 3);

            toolBar.Items.Add(pickListSelectionComboBox);

            Separator separator = new Separator();
            separator.Style = (Style)FindResource("MagicToolBarSeparator");
            toolBar.Items.Add(separator);

            // Criteria ComboBox

            criteriaComboBox.Width = 140;
            criteriaComboBox.Height = 20;
            criteriaComboBox.Padding = new Thickness(4, 1, 4, 3);

            criteriaComboBox.Style = (Style)TryFindResource("CriteriaComboboxStyle");

            // The path uses an indexer on FiltersDictionary to reach the "Criteria" filter of the
            // current list.
            Binding criteriaComboBoxItemsSourceBinding = new Binding("CurrentPresenter.PickListPresenter.MultipleElementManagerViewModel.FiltersDictionary.[Criteria].CriteriaCollection");
            criteriaComboBoxItemsSourceBinding.Mode = BindingMode.OneWay;
            criteriaComboBox.SetBinding(ComboBox.ItemsSourceProperty, criteriaComboBoxItemsSourceBinding);

            Binding criteriaComboBoxBinding = new Binding("CurrentPresenter.PickListPresenter.MultipleElementManagerViewModel.FiltersDictionary.[Criteria].SelectedCriteria");
            // No mode is given, so ComboBox.SelectedItem uses its two-way default and a user
            // choice is written back to SelectedCriteria.
            criteriaComboBox.SetBinding(ComboBox.SelectedItemProperty, criteriaComboBoxBinding);
            criteriaComboBox.SelectedIndex = 0;

            toolBar.Items.Add(criteriaComboBox);

            separator = new Separator();
            separator.Style = (Style)FindResource("MagicToolBarSeparator");
            toolBar.Items.Add(separator);


            searchTextBox.Height = 20;

            searchTextBox.TextChanged += new EventHandler(searchTextBox_TextChanged);
            searchTextBox.SearchPrompt = TorriMex.Studio.Properties.Resources.Search_s;
            searchTextBox.PreviewKeyDown += new KeyEventHandler(searchTextBox_PreviewKeyDown);

            toolBar.Items.Add(searchTextBox);

            // Pressing Enter in the search box runs PickItemCommand.
            searchTextBox.InputBindings.Add(new KeyBinding(CommonCommands.PickItemCommand, new KeyGesture(Key.Return)));

            // The toolbar's width follows the actual width of the tray that contains it.
            toolBar.SetBinding(WidthProperty, new Binding("ActualWidth") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ToolBarTray), 1) });

            return toolBar;
        }

        /// <summary>
        /// Paging and arrow keys with no modifier move focus from the search box into the current
        /// list's grid.
        /// </summary>
        private void searchTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.PageUp:
                case Key.PageDown:
                case Key.Up:
                case Key.Down:
                    if (Keyboard.Modifiers == ModifierKeys.None)
                    {
                        (GetCurrentPresenter() as PickListWithDescription).PickListPresenter.BaseDataGrid.Focus();
                    }
                    break;
            }
        }

        /// <summary>
        /// Navigation and Shift keys stay in the grid; any other key pressed alone or with Shift
        /// only moves focus to the search box, so typing in the list starts a search.
        /// </summary>
        private void tabbedPresenter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.PageUp:
                case Key.PageDown:
                case Key.End:
                case Key.Home:
                case Key.Up:
                case Key.Down:
                case Key.LeftShift:
                case Key.RightShift:
                    break;
                default:
                    if (Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.Shift)
                    {
                        searchTextBox.Focus();
                    }
                    break;
            }
        }

        /// <summary>
        /// Each change of the search text is passed at once to the current list's text filter.
        /// </summary>
        private void searchTextBox_TextChanged(object sender, System.EventArgs e)
        {
            TextFilter textFilter = GetTextFilter();
            if (textFilter != null)
            {
                textFilter.SearchText = searchTextBox.Text;
            }
        }

        /// <summary>
        /// Returns null when the current tab is not a PickListWithDescription or its view model has
        /// no filters dictionary.
        /// </summary>
        private TextFilter GetTextFilter()
        {
            PickListWithDescription presenter = ((TabbedPresenter)content).CurrentPresenter as PickListWithDescription;

            if (presenter == null)
            {
                return null;
            }

            CollectionViewBase viewModel = presenter.PickListPresenter.MultipleElementManagerViewModel as CollectionViewBase;
            if (viewModel.FiltersDictionary != null)
            {
                return viewModel.FiltersDictionary["Text"] as TextFilter;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetTextFilter, checks for the key first, since a list may have no "Criteria"
        /// filter.
        /// </summary>
        private CriteriaFilter GetCriteriaFilter()
        {
            PickListWithDescription presenter = ((TabbedPresenter)content).CurrentPresenter as PickListWithDescription;

            if (presenter == null)
            {
                return null;
            }

            CollectionViewBase viewModel = presenter.PickListPresenter.MultipleElementManagerViewModel as CollectionViewBase;
            if (viewModel.FiltersDictionary != null)
            {
                if (viewModel.FiltersDictionary.ContainsKey("Criteria"))
                {
                    return viewModel.FiltersDictionary["Criteria"] as CriteriaFilter;
                }
            }
            return null;
        }

        /// <summary>
        /// A changed entry is looked up in presenterInfo and its presenter activated.
        /// </summary>
        void pickListSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems[0] != e.RemovedItems[0])
            {
                EnhancedFocusScope.SetFocusOnActiveElementInScope(content);

                string title = presenterInfo[(string)e.AddedItems[0]];

                ActivatePresenter(title);

            }
            // The shortcuts entry is not kept as the selection; the combo box goes back to the
            // entry selected before.
            if (e.AddedItems[0].Equals(TorriMex.Studio.Properties.Resources.Shortcuts_s))
            {
                pickListSelectionComboBox.SelectedItem = e.RemovedItems[0];
            }

        }

        /// <summary>
        /// Builds an image from a file name under the assembly's Resources folder, drawn with
        /// nearest-neighbour scaling.
        /// </summary>
        private System.Windows.Controls.Image CreateImage(string resourceFile)
        {
            GreyableImage image = new GreyableImage() { Source = new BitmapImage(new Uri(@"pack://application:,,,/Torrimex.Studio;component/Resources/" + resourceFile)), SnapsToDevicePixels = true };
            image.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
            return image;
        }


        /// <summary>
        /// The button's Tag holds the presenter title to activate.
        /// </summary>
        private void PicklistButton_Click(object sender, RoutedEventArgs e)
        {
            ActivatePresenter((string)((System.Windows.Controls.Primitives.ButtonBase)sender).Tag);
        }

        /// <summary>
        /// A title of "shortcuts" opens the key selection dialog instead of switching tabs.
        /// </summary>
        public void ActivatePresenter(string title)
        {
            SelectComboboxItem(title);

            if (title.Equals("shortcuts"))
            {
                this.Focus();
                SelectKeyboardShortcut();
            }
            else
            {
                ((TabbedPresenter)content).MoveToPresenter(title);
                // Focus is set after the dispatcher reaches ContextIdle, once the new tab is in
                // place, and only if keyboard focus is still inside this presenter.
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(() => { if (IsKeyboardFocusWithin) { EnhancedFocusScope.SetFocusOnActiveElementInScope(GetCurrentPresenter()); } }));
            }
        }

        /// <summary>
        /// Reverse lookup from title to entry; First throws InvalidOperationException when no entry
        /// has that title.
        /// </summary>
        private void SelectComboboxItem(string title)
        {
            var titleKey = presenterInfo.First(item => item.Value.Equals(title)).Key;
            // The handler is detached so this programmatic selection does not activate the
            // presenter a second time.
            pickListSelectionComboBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(pickListSelectionComboBox_SelectionChanged);
            pickListSelectionComboBox.SelectedItem = titleKey;
            pickListSelectionComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(pickListSelectionComboBox_SelectionChanged);
        }

        public PresenterBase GetCurrentPresenter()
        {
            return ((TabbedPresenter)content).CurrentPresenter;
        }

        /// <summary>
        /// A chosen key becomes a quoted name followed by 'KBD; if the converter returns X, the
        /// picked text is "'X'KBD". Cancelling the key dialog cancels the surrounding dialog.
        /// </summary>
        private void SelectKeyboardShortcut()
        {
            SelectSystemEventDialog dialog = new SelectSystemEventDialog();

            if (dialog.ShowDialog() == true)
            {
                TriggerValueConverter converter = new TriggerValueConverter();
                string result = "'" + converter.Convert((System.Windows.Forms.Keys)dialog.SelectedItem, typeof(string), "System", null) + "'KBD";
                OnObjectPicked(result);
            }
            else
            {
                CommonCommands.CancelCommand.Execute(CloseDialogType.Cancel, this);
            }
        }

        private void OnObjectPicked(string s)
        {
            ObjectPicked(s);
        }

        /// <summary>
        /// Find is always available and marks the routed event handled.
        /// </summary>
        private void FindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
            args.Handled = true;
        }

        private void FindCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            searchTextBox.Focus();
            args.Handled = true;
        }
    }
}
