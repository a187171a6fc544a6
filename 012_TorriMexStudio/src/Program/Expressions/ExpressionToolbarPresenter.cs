/*
 * Builds the toolbar above the expression editor content and connects its search box to the
 * element manager view model. The constructor builds one toolbar of zoom buttons, a word-wrap
 * toggle and a search box, then docks the given content below it. It also binds the find command
 * so that it focuses the search box. The search text is bound to the view model's text filter.
 * Entering the search box ends grid edit mode and commits the edit. Navigation keys send focus
 * back into the content and resume editing. Unloading detaches the two search-box handlers.
 */
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.SearchTextBox;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace TorriMex.Studio.Program.Expressions
{
    public class ExpressionToolbarPresenter : ToolbarPresenter
    {
        /// <summary>
        /// Defaults to true and is bound to the search box's IsEnabled, so setting it false greys
        /// out searching.
        /// </summary>
        public static readonly DependencyProperty IsSearchEnabledProperty =
            DependencyProperty.Register("IsSearchEnabled", typeof(bool), typeof(ExpressionToolbarPresenter), new UIPropertyMetadata(true));
        public ActivatePresenterDelegate ActivatePresenter;
        /// <summary>
        /// Supplies Count, FiltersDictionary, IsEditingItem, DataElementCollection and CommitEdit
        /// to the toolbar and key handling.
        /// </summary>
        private MultipleElementManagerViewModel expressionsViewModel;
        /// <summary>
        /// Created inside GetToolbar, so it stays null until the constructor has built the toolbar.
        /// </summary>
        private SearchTextBoxControl searchControl;

        public ExpressionToolbarPresenter(UIElement e, bool isRCTask, ToolbarButtonInfo[] toolbarButtonInfo, MultipleElementManagerViewModel viewModel)
        {
            // The theme dictionary is merged before GetToolbar runs, so that the style lookups
            // there can search it.
            UIUtils.AddDictionary(this, "pack://application:,,,/TorriMex.Common.Controls;component/Themes/Generic.xaml");
            this.content = e;
            // This must be assigned before GetToolbar, because the search binding captures the
            // view model as its Source when the binding is created.
            this.expressionsViewModel = viewModel;
            ToolBar bar = this.GetToolbar(isRCTask, toolbarButtonInfo);
            this.toolBarTray.ToolBars.Add(bar);
            // The tray has a fixed 27-unit height and copies the toolbar's background so that the
            // two look like one strip.
            this.toolBarTray.Height = 27.0;
            this.toolBarTray.Background = bar.Background;
            this.dockPanel.Children.Add(e);
            // Because the binding is on the presenter, a find command routed from anywhere inside
            // it lands here, and FindCommand_CanExecute always allows it.
            this.CommandBindings.Add(new CommandBinding(MultipleElementsManagerPresenterBase.FindCommand,
                new ExecutedRoutedEventHandler(this.FindCommand_Executed), new CanExecuteRoutedEventHandler(this.FindCommand_CanExecute)));
            this.Unloaded += new RoutedEventHandler(this.ExpressionToolbarPresenter_Unloaded);
        }

        public bool IsSearchEnabled
        {
            get { return (bool)this.GetValue(IsSearchEnabledProperty); }
            set { this.SetValue(IsSearchEnabledProperty, value); }
        }

        private void ExpressionToolbarPresenter_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a handler with a new delegate instance works because delegate equality
            // compares the target and the method.
            this.searchControl.PreviewKeyDown -= new KeyEventHandler(this.searchControl_PreviewKeyDown);
            this.searchControl.PreviewGotKeyboardFocus -= new KeyboardFocusChangedEventHandler(this.searchControl_PreviewGotKeyboardFocus);
        }

        private Image CreateImage(string resourceFile)
        {
            // The file name is resolved under the Resources folder of the studio assembly.
            GreyableImage image = new GreyableImage
            {
                Source = new BitmapImage(new System.Uri("pack://application:,,,/Torrimex.Studio;component/Resources/" + resourceFile)),
                SnapsToDevicePixels = true
            };
            // Nearest-neighbour scaling keeps small bitmap icons crisp instead of blurring them
            // when they are scaled.
            image.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
            return image;
        }

        private void FindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
            args.Handled = true;
        }

        private void FindCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            this.searchControl.Focus();
            args.Handled = true;
        }

        private ToolBar GetToolbar(bool isRCTask, ToolbarButtonInfo[] toolbarButtonInfo)
        {
            // TryFindResource yields a null style if MagicToolBar is missing, whereas the
            // separators use FindResource, which throws in that case.
            ToolBar bar = new ToolBar
            {
                Style = (Style)this.TryFindResource("MagicToolBar"),
                Margin = new Thickness(0.0, 0.0, 8.0, 0.0)
            };
            Binding binding = new Binding("Count")
            {
                Source = this.expressionsViewModel
            };
            // Every generated button sends the same ZoomCommand and differs only by its
            // CommandParameter, the info's CommandID.
            foreach (ToolbarButtonInfo info in toolbarButtonInfo)
            {
                Button dataItem = new Button
                {
                    Content = this.CreateImage(info.ImageName),
                    ToolTip = info.Tooltip,
                    Command = CommonCommands.ZoomCommand,
                    CommandParameter = info.CommandID
                };
                bar.Items.Add(dataItem);
            }

            Separator newItem = new Separator
            {
                Style = (Style)this.FindResource("MagicToolBarSeparator")
            };
            bar.Items.Add(newItem);
            ToggleButton button2 = new ToggleButton
            {
                Content = this.CreateImage("wordwrap.png"),
                ToolTip = TorriMex.Studio.Properties.Resources.WordWrap_s,
                Command = CommonCommands.WrapTextCommand
            };
            // Binding the toggle's own IsChecked as the CommandParameter hands WrapTextCommand the
            // new wrap state on each click.
            Binding binding2 = new Binding("IsChecked")
            {
                RelativeSource = RelativeSource.Self
            };
            button2.SetBinding(ButtonBase.CommandParameterProperty, binding2);
            // The toggle starts in the saved wrap state.
            button2.IsChecked = new System.Nullable<bool>(ExpressionEditorTextWrapState.IsStateSet());
            bar.Items.Add(button2);
            newItem = new Separator
            {
                Style = (Style)this.FindResource("MagicToolBarSeparator")
            };
            bar.Items.Add(newItem);
            this.searchControl = new SearchTextBoxControl();
            this.searchControl.SearchPrompt = TorriMex.Studio.Properties.Resources.Search_s;
            this.searchControl.Height = 20.0;
            this.searchControl.PreviewKeyDown += new KeyEventHandler(this.searchControl_PreviewKeyDown);
            this.searchControl.PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.searchControl_PreviewGotKeyboardFocus);
            // The path indexes FiltersDictionary with the key "Text". The PropertyChanged trigger
            // pushes every keystroke into the filter, so the list filters as the user types.
            Binding binding3 = new Binding("FiltersDictionary[Text].SearchText")
            {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = this.expressionsViewModel
            };
            this.searchControl.SetBinding(SearchTextBoxControl.TextProperty, binding3);
            Binding binding4 = new Binding("IsSearchEnabled")
            {
                Source = this
            };
            // Button.IsEnabledProperty is the shared UIElement.IsEnabled property, so this applies
            // to the search box itself.
            this.searchControl.SetBinding(Button.IsEnabledProperty, binding4);
            bar.Items.Add(this.searchControl);
            // The toolbar width follows the nearest ToolBarTray ancestor's ActualWidth, so the
            // toolbar and its search box stretch across the tray.
            Binding binding5 = new Binding("ActualWidth")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ToolBarTray), 1)
            };
            bar.SetBinding(ToolBar.WidthProperty, binding5);
            return bar;
        }

        /// <summary>
        /// Before the search box takes focus, this turns off always-in-edit mode on the first
        /// DataGrid found under the presenter and commits any pending edit.
        /// </summary>
        private void searchControl_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TorriMex.Common.Controls.DataGrid.DataGrid visualChild = UIUtils.GetVisualChild<TorriMex.Common.Controls.DataGrid.DataGrid>(this);
            if (visualChild != null)
            {
                visualChild.IsAlwaysInEditMode = false;
            }
            CommonCommands.CommitEditCommand.Execute(null, null);
        }

        /// <summary>
        /// Focuses the active element inside the content, then queues ResumeEditCommand at Loaded
        /// priority. Invoke waits for it, and higher-priority pending work such as data binding and
        /// rendering runs before editing resumes.
        /// </summary>
        private void MoveToContent()
        {
            EnhancedFocusScope.SetFocusOnActiveElementInScope(this.content);
            this.Dispatcher.Invoke(DispatcherPriority.Loaded, new Action(delegate
            {
                CommonCommands.ResumeEditCommand.Execute(null, null);
            }));
        }

        private void searchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // By default a commit is needed only if an item is being edited; any key that moves
            // focus clears this.
            bool commitEndEdit_isRequired = this.expressionsViewModel.IsEditingItem;
            // Keys pressed with any modifier skip the switch and go straight to the commit check.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                switch (e.Key)
                {
                    case Key.Escape:
                        // Escape with no items closes the view. With items but a Count of zero,
                        // Escape only reaches the commit check.
                        if (this.expressionsViewModel.DataElementCollection.Items.Count == 0)
                        {
                            CommonCommands.CloseCommand.Execute(null, this);
                            e.Handled = true;
                        }
                        else if (this.expressionsViewModel.Count > 0)
                        {
                            commitEndEdit_isRequired = this.MoveToSelectionList(e);
                        }
                        break;

                    case Key.Return:
                        commitEndEdit_isRequired = this.MoveToSelectionList(e);
                        break;

                    // Tab, Page Up/Down and the arrow keys leave the search box without committing
                    // and without marking the key handled.
                    case Key.Tab:
                    case Key.Prior:
                    case Key.Next:
                    case Key.Up:
                    case Key.Down:
                        this.MoveToContent();
                        commitEndEdit_isRequired = false;
                        break;
                }
            }

            // For example, typing a letter while an item is being edited reaches this check and
            // commits that edit.
            if (commitEndEdit_isRequired)
            {
                this.expressionsViewModel.CommitEdit();
            }
        }

        /// <summary>
        /// Moves focus into the content and marks the key handled so the search box does not also
        /// act on it. It returns false so that the caller skips the commit.
        /// </summary>
        private bool MoveToSelectionList(KeyEventArgs e)
        {
            this.MoveToContent();
            e.Handled = true;
            return false;
        }
    }
}
