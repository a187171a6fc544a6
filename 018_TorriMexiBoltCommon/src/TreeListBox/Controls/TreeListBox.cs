/*
 * Shows a tree of NodeListViewModel nodes in a ListBox by flattening it. The hierarchical
 * collection first given as ItemsSource is copied, and a flat collection replaces it as
 * ItemsSource; in that flat collection each node is followed by the visible descendants of its
 * expanded nodes. OnExpanded and OnCollapsed insert or remove a node's descendant rows. Handlers
 * on the root and nested Children collections keep the rows in step with adds, removes and moves,
 * and rebuild them on replace or reset. Dispose drops those handlers. TreeListScrollBar is a
 * ScrollBar whose template buttons jump its ScrollViewer to the top or bottom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Specialized;

namespace Torrimex.iBolt.Common.TreeListBox.Controls
{
    public class TreeListBox : ListBox, IDisposable
    {
        /// <summary>
        /// The rows actually shown, in display order. The same instance is kept for the control's
        /// lifetime and becomes ItemsSource once built.
        /// </summary>
        private readonly ObservableCollection<NodeListViewModel> _flatItemSource = new ObservableCollection<NodeListViewModel>();
        private ObservableCollection<NodeListViewModel> _hierarchialItemSource;
        private const int NOT_FOUND_INDEX = -1;
        private bool flatItemSourceInitialized = false;
        private bool _disposed;
        private INotifyCollectionChanged _sourceCollection;

        /// <summary>
        /// Flat-list edits run only while the generator has not started or has finished. While
        /// containers are being generated, or after a generator error, the insert, add and remove
        /// helpers return without changing anything.
        /// </summary>
        internal bool ContainersGenerated
        {
            get { return ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated || ItemContainerGenerator.Status == GeneratorStatus.NotStarted; }
        }
        
        /// <summary>
        /// Shows the descendants of an expanded node right after its row. Example: if the level-1
        /// node at row 4 is followed by a level-2 row at 5, its children are already shown and
        /// nothing is inserted; otherwise the children are inserted from row 5 on.
        /// </summary>
        internal void OnExpanded(NodeListViewModel item)
        {
            int index = _flatItemSource.IndexOf(item);
            if (index < 0) //not found in ItemsSource
                return;
            //children are already shown when the next item is on a deeper level
            if (index < _flatItemSource.Count - 1 && _flatItemSource.ElementAt(index + 1).HierarchyLevel > item.HierarchyLevel)
            {
                return;               
            }
            InsertItemRecursively(index++, item, false);
        }

        /// <summary>
        /// Removes the rows of every descendant but keeps the node's own row. A node in the last
        /// row, or followed by a row on its own level, has nothing shown below it.
        /// </summary>
        internal void OnCollapsed(NodeListViewModel item)
        {
            int index = _flatItemSource.IndexOf(item);
            if (index < 0) //not found in ItemsSource
                return;
            if (index == _flatItemSource.Count - 1 || _flatItemSource.ElementAt(index + 1).HierarchyLevel == item.HierarchyLevel) //no children
                return;
            RemoveItemRecursively(item, false);
        }

        /// <summary>
        /// When generation has not started, generates and prepares a container for every item,
        /// starting before the first item and moving forward.
        /// </summary>
        void EnsureGenerated()
        {
            if (ItemContainerGenerator.Status != GeneratorStatus.NotStarted)
                return;

            IItemContainerGenerator generator = this.ItemContainerGenerator;
            using (generator.StartAt(new GeneratorPosition(-1, 0), GeneratorDirection.Forward))
            {
                UIElement element;
                while ((element = generator.GenerateNext() as UIElement) != null)
                {
                    generator.PrepareItemContainer(element);
                }
            }
        }

        private void InitFlatCollection()
        {
            foreach (var item in _hierarchialItemSource)
            {
                AddItemRecursively(item);
            }
            ItemsSource = _flatItemSource;
            // Set only after ItemsSource is assigned. That assignment re-enters
            // OnItemsSourceChanged, and with this flag still false and the hierarchy already set,
            // the nested call changes nothing.
            flatItemSourceInitialized = true;
            SelectedIndex = 0;
        } 

        /// <summary>
        /// Removes rows one at a time from the end, then rebuilds them from the current hierarchy.
        /// ItemsSource stays the same collection throughout.
        /// </summary>
        private void ReInitFlatCollection()
        {
            for (int i = _flatItemSource.Count - 1; i >= 0; i--)
            {
                _flatItemSource.Remove(_flatItemSource[i]);
            }

            foreach (var item in _hierarchialItemSource)
            {
                AddItemRecursively(item);
            }
        }
        
        /// <summary>
        /// Inserts the node (unless addParent is false) and, if it is expanded and its children are
        /// not already the next rows, all its visible descendants. Returns the row just after the
        /// last one inserted, so sibling calls chain. Example: addParent false, expanded node at
        /// row 3 with two collapsed children puts them at rows 4 and 5 and returns 6. Any exception
        /// ends the insertion and returns the index reached.
        /// </summary>
        private int InsertItemRecursively(int index, NodeListViewModel item, bool addParent = true)
        {
            try
            {
                if (!ContainersGenerated)
                    return index;
                if (addParent)
                    _flatItemSource.Insert(index, item);
                index++;
                bool nextItemHasChildren = index - 1 < _flatItemSource.Count - 1 &&
                                           _flatItemSource.ElementAt(index).HierarchyLevel > item.HierarchyLevel;
                if (item.IsExpanded && !nextItemHasChildren)
                {
                    foreach (var child in item.Children)
                    {
                        index = InsertItemRecursively(index, child);
                    }
                }
                return index;
            }
            catch (Exception)
            {

                return index;
            }
            
        }

        /// <summary>
        /// Appends the node, then, depth first, the descendants of expanded nodes, so rows come out
        /// in display order.
        /// </summary>
        private void AddItemRecursively(NodeListViewModel item)
        {
            if (!ContainersGenerated)
                return;
            _flatItemSource.Add(item);
            if (item.IsExpanded)
            {
                foreach (var child in item.Children)
                {
                    AddItemRecursively(child);
                }
            }
        }

        /// <summary>
        /// Walks every descendant, expanded or not. Removing a node that has no row leaves the
        /// collection unchanged.
        /// </summary>
        private void RemoveItemRecursively(NodeListViewModel item, bool deleteParent = true)
        {
            if (!ContainersGenerated)
                return;
            if (item.HasChildren)
            {
                foreach (var child in item.Children)
                {
                    RemoveItemRecursively(child, true);
                }
            }
            if (deleteParent)
                _flatItemSource.Remove(item);
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListBoxItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListBoxItem(this);
        }

        /// <summary>
        /// A new source arriving after the flat list was built first drops the old handlers, the
        /// hierarchy copy and the rows. A non-null source must enumerate NodeListViewModel items:
        /// its roots are copied, it and its nested Children collections are watched, and the flat
        /// list is built.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (_hierarchialItemSource!=null && flatItemSourceInitialized)
            {
                UnRegisterNestedCollectionRecursively(_sourceCollection);
                _sourceCollection = null;
                _hierarchialItemSource = null;
                _flatItemSource.Clear();
                flatItemSourceInitialized = false;
            }
            if (_hierarchialItemSource == null && newValue != null)
            {
                _hierarchialItemSource = new ObservableCollection<NodeListViewModel>(newValue as IEnumerable<NodeListViewModel>);
                var newCollection = newValue as INotifyCollectionChanged;
                if (newCollection != null)
                    RegisterNestedCollectionRecursively(newCollection);
                _sourceCollection = newCollection;
                InitFlatCollection();
                
            }

        }

        /// <summary>
        /// Subscribes to the collection and to the Children collection of each node that has
        /// children, down the whole tree; UnRegisterNestedCollectionRecursively walks the same way
        /// to unsubscribe.
        /// </summary>
        private void RegisterNestedCollectionRecursively(INotifyCollectionChanged collection)
        {
            if (collection == null)
                return;
            collection.CollectionChanged += OnCollectionChanged;
            var items = collection as IEnumerable<NodeListViewModel>;
            if (items != null)
                foreach (var item in items)
                {
                    if (item.HasChildren)
                    {
                        RegisterNestedCollectionRecursively(item.Children);
                    }
                }
        }

        private void UnRegisterNestedCollectionRecursively(INotifyCollectionChanged collection)
        {
            if (collection == null)
                return;
            collection.CollectionChanged -= OnCollectionChanged;
            var items = collection as IEnumerable<NodeListViewModel>;
            if (collection is IEnumerable<NodeListViewModel>)
                foreach (var item in items)
                {
                    if (item.HasChildren)
                    {
                        UnRegisterNestedCollectionRecursively(item.Children);
                    }
                }
        }

        /// <summary>
        /// Counts the rows a node's descendants occupy: one per child, plus the visible descendants
        /// of expanded children. Example: children A (expanded, with two leaf children) and B give
        /// 1 + 2 + 1 = 4.
        /// </summary>
        private int CountExpandedItemRecursive(NodeListViewModel item)
        {
            int count = 0;
            foreach (var child in item.Children)
            {
               count++;
                if (child.IsExpanded)
                    count += CountExpandedItemRecursive(child);
            }
            return count;
        }

        /// <summary>
        /// The sender is the root collection or a nested Children collection. Changes from a sender
        /// that does not enumerate NodeListViewModel items are ignored.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var hierarchialItemSource = sender as IEnumerable<NodeListViewModel>;
            if (hierarchialItemSource == null)
                return;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    InsertNewItem(hierarchialItemSource, e);
                    break;
                // Removes the old item's rows and its descendants' rows and drops the handlers on
                // its Children. For a move, the item is then inserted at its new position.
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Move:
                    {
                        if ((e.OldItems.Count == 1 || e.NewItems[0] is NodeListViewModel))
                        {
                            var oldItem = e.OldItems[0] as NodeListViewModel;
                            if (_flatItemSource.Contains(oldItem))
                                RemoveItemRecursively(oldItem);
                            UnRegisterNestedCollectionRecursively(oldItem.Children);
                            if (e.Action == NotifyCollectionChangedAction.Move)
                                InsertNewItem(hierarchialItemSource, e);
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    // The root collection's current contents become the hierarchy, also when the
                    // change is in a nested Children collection. Every flat row is rebuilt.
                    if (_sourceCollection != null)
                        _hierarchialItemSource = new ObservableCollection<NodeListViewModel>((IEnumerable<NodeListViewModel>)_sourceCollection);
                    ReInitFlatCollection();
                    break;
            }
            
        }

        /// <summary>
        /// Places a new node after the rows of the siblings before it, each sibling taking one row
        /// plus its visible descendants; nested nodes are also offset past the parent's row.
        /// Example: parent at row 5, NewStartingIndex 2, sibling 0 collapsed (1 row), sibling 1
        /// expanded with three visible descendants (4 rows) puts the node at row 5 + 1 + 5 = 11.
        /// </summary>
        private void InsertNewItem(IEnumerable<NodeListViewModel> hierarchialItemSource, NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems.Count == 1 || e.NewItems[0] is NodeListViewModel))
            {
                var item = e.NewItems[0] as NodeListViewModel;
                // Children of a collapsed parent, or of a parent without a row, have no row.
                if (item.Parent != null && (!item.Parent.IsExpanded || _flatItemSource.IndexOf(item.Parent) < 0))
                    return;
                int flatListIndex = 0;
                if (hierarchialItemSource.Any())
                {
                    for (int i = 0; i < e.NewStartingIndex; i++)
                    {
                        var siblingItem = hierarchialItemSource.ElementAt(i);
                        if (siblingItem.IsExpanded)
                            flatListIndex += CountExpandedItemRecursive(siblingItem) + 1;
                        else
                            flatListIndex ++;
                    }
                }

                if (item.Parent != null)
                    flatListIndex = _flatItemSource.IndexOf(item.Parent) + 1 + flatListIndex;
       
                InsertItemRecursively(flatListIndex, item, true);
                RegisterNestedCollectionRecursively(item.Children);
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            // Detaches from the source collections and clears the internal copy of the hierarchy.
            // Calls after the first do nothing.
            UnRegisterNestedCollectionRecursively(_sourceCollection);
            _hierarchialItemSource?.Clear();
            _disposed = true;
        }
    }

    [TemplatePart(Name = "PART_Track", Type = typeof(Track))]
    [TemplatePart(Name = "PART_Top", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Bottom", Type = typeof(Button))]
    public class TreeListScrollBar : ScrollBar
    {
        /// <summary>
        /// Points the default style key at this type, so a theme style written for
        /// TreeListScrollBar applies.
        /// </summary>
        static TreeListScrollBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListScrollBar), new FrameworkPropertyMetadata(typeof(TreeListScrollBar)));
        }
        Track PART_Track = null;
        Button PART_Top = null;
        Button PART_Bottom = null;
        System.Windows.Controls.ScrollViewer scrollViewer = null;
        /// <summary>
        /// Expects the template to contain PART_Top and PART_Bottom buttons. The scroll bar must
        /// sit directly in a Grid whose templated parent is a ScrollViewer, since the buttons and
        /// index properties act on that viewer.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            PART_Track = this.GetTemplateChild("PART_Track") as Track;
            PART_Top = this.GetTemplateChild("PART_Top") as Button;
            PART_Bottom = this.GetTemplateChild("PART_Bottom") as Button;
            scrollViewer = ((System.Windows.Controls.Grid)this.Parent).TemplatedParent as System.Windows.Controls.ScrollViewer;
            PART_Top.Click += PART_Top_Click;
            PART_Bottom.Click += PART_Bottom_Click;
        }

        /// <summary>
        /// Values are truncated to whole numbers. Example: a vertical offset of 12.7 and a viewport
        /// height of 20.4 give a start index of 12 and an end index of 32.
        /// </summary>
        internal int ViewportHeight { get { return (int)scrollViewer.ViewportHeight; } }
        public int VisibleItemsStartIndex { get { return (int)scrollViewer.VerticalOffset; } }
        public int VisibleItemsEndIndex { get { return VisibleItemsStartIndex + ViewportHeight; } }

        void PART_Top_Click(object sender, RoutedEventArgs e)
        {
            scrollViewer.ScrollToTop();
        }

        void PART_Bottom_Click(object sender, RoutedEventArgs e)
        {
            scrollViewer.ScrollToBottom();
        }
    }

}
