/*
 * Hosts a categorized pick list and turns the user's choice into an `ItemPicked` event. The
 * constructor binds the view model as `DataContext` and registers the pick command.
 * `PickItem_Executed` reads the chosen item back from that view model and raises the event for a
 * listener such as a dialog content provider. The list handler keeps the selected row visible and
 * focused and forwards it to the base presenter. A key preview adds Ctrl+Home and Ctrl+End jumps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Utils;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Interaction logic for CategorizedPickListPresenter.xaml
    /// </summary>
    public partial class CategorizedPickListPresenter : PresenterBase, INotifyItemPicked
    {
        public event EventHandler<ItemPickedEventArgs> ItemPicked;

        /// <summary>
        /// Reads through `DataContext`, so it reflects whatever the view model currently holds
        /// rather than a copy kept by the control.
        /// </summary>
        public ItemInfo SelectedItem
        {
            get { return (DataContext as CategorizedPickListViewModelBase).SelectedItem; }
        }

        public CategorizedPickListPresenter(CategorizedPickListViewModelBase viewModel)
        {
            InitializeComponent();
            // Must come before any binding or command reads the view model, since both
            // `SelectedItem` and `PickItem_Executed` cast `DataContext` back to
            // `CategorizedPickListViewModelBase`.
            DataContext = viewModel;
            // Routes `PickItemCommand` raised inside this control to the two handlers below;
            // marking it handled stops it from bubbling to outer bindings.
            CommandBindings.Add(new CommandBinding(CommonCommands.PickItemCommand, PickItem_Executed, PickItem_CanExecute));
        }

        private void PickItem_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            ItemPickedEventArgs eventArgs = new ItemPickedEventArgs();
            eventArgs.PickedItem = (DataContext as CategorizedPickListViewModelBase).SelectedItem;
            ItemPicked(this, eventArgs);
            args.Handled = true;
        }

        private void PickItem_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // The command is unavailable whenever the presenter is read-only, so no item can be
            // picked in that mode.
            args.CanExecute = !IsInReadOnlyMode;
            args.Handled = true;
        }
        
        private void itemsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Scrolling and focusing here keeps the selected row visible and keyboard-navigable
            // even when the selection was set from code, such as the Ctrl+Home or Ctrl+End
            // handling below.
            this.itemsListBox.ScrollIntoView(this.itemsListBox.SelectedItem);
            this.itemsListBox.Focus();

            // When the list has no selection, the selection notification is skipped entirely
            // instead of being sent with an empty list.
            IList selectedItems = GetSelectedItems();
            if(selectedItems != null)
            {
                OnSelectionChanged(selectedItems);
            }
        }
        
        private IList GetSelectedItems()
        {
            if (this.itemsListBox.SelectedItem == null)
                return null;
                
            // Wraps the single selected entry in a one-element list to match the `IList` shape
            // that `OnSelectionChanged` takes.
            return new List<ItemInfo>() { this.itemsListBox.SelectedItem as ItemInfo };
        }
        
        /// <summary>
        /// Ctrl+End moves the selection of the list to its last item, Ctrl+Home to its first item.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Key events may start on the list itself or on one of its rows, so a row source is
            // walked up to its owning `ListBox`.
            ListBox listBox = e.OriginalSource as ListBox;
            if (listBox == null)
            {
                ListBoxItem lbi = e.OriginalSource as ListBoxItem;
                if (lbi != null)
                    listBox = UIUtils.GetAncestor<ListBox>(lbi);
            }

            if (listBox != null)
            {
                switch (e.Key)
                {
                    case Key.End:
                        // Equality means Ctrl alone; Ctrl+Shift+End does not match. With 10 items
                        // the index becomes 9. On an empty list it becomes -1, which clears the
                        // selection.
                        if (ModifierKeys.Control == Keyboard.Modifiers)
                            listBox.SelectedIndex = listBox.Items.Count - 1;
                        break;
                    case Key.Home:
                        if (ModifierKeys.Control == Keyboard.Modifiers)
                            listBox.SelectedIndex = 0;
                        break;
                }
            }

            // The event is not marked handled, so the base class and the list still process the
            // key after the jump.
            base.OnPreviewKeyDown(e);
        }
    }
}
