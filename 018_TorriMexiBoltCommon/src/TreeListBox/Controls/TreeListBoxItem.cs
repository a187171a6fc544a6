/*
 * A list box item that shows one tree node and reports that node's expand and collapse changes to
 * its owning TreeListBox. Whenever the data context changes, it moves its Expanded and Collapsed
 * subscriptions from the old view model to the new one. It also listens to the list box's
 * container generator. Once the list box reports its containers generated, it replays the node's
 * current state one time and then detaches. Arrow, multiply and divide keys change expansion
 * through the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torrimex.iBolt.Common.TreeListBox.Controls;

namespace Torrimex.iBolt.Common.TreeListBox.Controls
{
    #region Classes
    /// <summary>
    /// Represents an item in a <see cref="TreeListBox"/>.
    /// </summary>
    public class TreeListBoxItem : ListBoxItem
    {
        /////////////////////////////////////////////////////////////////////
        #region Construction and Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListBoxItem"/> class.
        /// </summary>
        public TreeListBoxItem(TreeListBox parent)
        {
            // The parent is stored before subscribing, because the data-context handler uses it to
            // reach the container generator.
            this.TreeListBox = parent;
            DataContextChanged += TreeListBoxItem_DataContextChanged;
        }
        #endregion
        /////////////////////////////////////////////////////////////////////
        #region Properties

        public TreeListBox TreeListBox { get; set; }
        /// <summary>
        /// Gets the <see cref="NodeListViewModel"/> of the item.
        /// </summary>
        public NodeListViewModel ItemVM 
        {
            get
            {
                // Yields null when the data context is missing or is not a NodeListViewModel.
                var itemVM = this.DataContext as NodeListViewModel;
                if (itemVM == null)
                {
                    return null;
                }
                return itemVM;
            }
        }

        #endregion
        /////////////////////////////////////////////////////////////////////
        #region Methods
        /// <summary>
        /// Implements the keyboard expand and collapse logic.
        /// </summary>
        /// <param name="e">The key state.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Left and Right set the expansion flag directly, while Multiply and Divide expand or
            // collapse the whole subtree through the view model; other keys are left alone.
            switch (e.Key)
            {
                case Key.Left:
                    this.ItemVM.IsExpanded = false;
                    break;
                case Key.Right:
                    this.ItemVM.IsExpanded = true;
                    break;
                case Key.Multiply:
                    this.ItemVM.ExpandAllRecursively();
                    break;
                case Key.Divide:
                    this.ItemVM.CollapseAllRecursively();
                    break;
            }
            // The base handler runs for every key, including the four above, because the event is
            // not marked handled here.
            base.OnPreviewKeyDown(e);
        }

        private void TreeListBoxItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Old handlers are removed first, so a reused container stops reporting for the model
            // it no longer shows. Removing a StatusChanged handler that has already detached
            // itself has no effect.
            var oldItemVM = e.OldValue as NodeListViewModel;
            if(oldItemVM != null)
            {
                oldItemVM.Expanded -= this.OnExpanded;
                oldItemVM.Collapsed -= this.OnCollapsed;
                this.TreeListBox.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
            }

            var newItemVM = e.NewValue as NodeListViewModel;
            if(newItemVM != null)
            {
                newItemVM.Expanded += this.OnExpanded;
                newItemVM.Collapsed += this.OnCollapsed;
                // Reporting the initial state waits for container generation to finish;
                // ItemContainerGenerator_StatusChanged handles it.
                this.TreeListBox.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
            }
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            // Status changes before generation completes are ignored, and the subscription stays
            // in place.
            if (this.TreeListBox.ContainersGenerated)
            {
                if (ItemVM != null)
                {
                    if (ItemVM.IsExpanded)
                    {
                        OnExpanded();
                    }
                    else
                    {
                        OnCollapsed();
                    }
                }
                // Detaching after the first completed generation means the state is replayed once
                // per data-context assignment; later changes arrive through Expanded and
                // Collapsed.
                this.TreeListBox.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
            }
        }

        private void OnExpanded()
        {
            // Passes this item's current view model to the owning TreeListBox.
            this.TreeListBox.OnExpanded(ItemVM);
        }

        private void OnCollapsed()
        {
            this.TreeListBox.OnCollapsed(ItemVM);
        }
        #endregion
    }

    #endregion
}
