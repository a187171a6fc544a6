/*
 * Builds the category and item data behind a categorized pick list. Derived classes supply the raw
 * categories, items and excluded category values. The constructor drops excluded categories and
 * puts the "all" category first, sorting the rest by name. It then groups items per category,
 * drops categories left empty, and selects the requested item. The category and item lists are
 * filled once, in that order, during construction. Afterwards, changing `SelectedCategory` swaps
 * the visible item list and resets the selected item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio;
using com.torrimex.util;

namespace TorriMex.Studio.Forms
{
    public abstract class CategorizedPickListViewModelBase : INotifyPropertyChanged
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Orders items by `Name`, placing null names first. For example, null vs "A" gives -1, and
        /// two nulls give 0.
        /// </summary>
        class ItemComparer : IComparer<ItemInfo>
        {
            public int Compare(ItemInfo x, ItemInfo y)
            {
                if (x.Name == null)
                    return (y.Name == null) ? 0 : -1;
                else if (y.Name == null)
                    return 1;

                return x.Name.CompareTo(y.Name);
            }
        }

        /// <summary>
        /// Same ordering as `ItemComparer`, applied to categories.
        /// </summary>
        class CategoryComparer : IComparer<ItemCategoryInfo>
        {
            public int Compare(ItemCategoryInfo x, ItemCategoryInfo y)
            {
                if (x.Name == null)
                    return (y.Name == null) ? 0 : -1;
                else if (y.Name == null)
                    return 1;

                return x.Name.CompareTo(y.Name);
            }
        }

        private ItemInfo selectedItem = null;
        private ItemCategoryInfo selectedCategory = null;
        /// <summary>
        /// Category values excluded from the list, taken from `GetFilterCategories` before the
        /// category list is built.
        /// </summary>
        private List<int> filterCategories = new List<int>();
        /// <summary>
        /// Maps a category value to its items sorted by name; only categories with at least one
        /// item keep an entry.
        /// </summary>
        private Dictionary<int, List<ItemInfo>> categoryItems = new Dictionary<int, List<ItemInfo>>();
        private List<ItemCategoryInfo> categories = new List<ItemCategoryInfo>();
        /// <summary>
        /// Value of the category that holds every item; it defaults to 1 through the shorter
        /// constructors.
        /// </summary>
        private int categoryAllValue = 1;
        protected TaskFlow taskType = TaskFlow.AnySelectionTable;

        public abstract string Title { get; }
        protected abstract ItemCategoryInfo[] GetCategories();
        protected abstract ItemInfo[] GetItems();
        protected abstract int[] GetFilterCategories();

        /// <summary>
        /// With no selection yet, this falls back to the first item of the current category.
        /// </summary>
        public ItemInfo SelectedItem
        {
            get
            {
                if (selectedItem == null)
                    selectedItem = Items[0];
                return selectedItem;
            }
            set
            {
                selectedItem = value;
            }
        }

        public ItemCategoryInfo SelectedCategory
        {
            get
            {
                if (selectedCategory == null)
                    selectedCategory = Categories[0];
                return selectedCategory;
            }
            set
            {
                selectedCategory = value;
                // A new category always resets the selection to its first item. The `Items`
                // notification lets the view reload the list.
                SelectedItem = GetItemList(selectedCategory.Value)[0];
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Items"));
            }
        }

        public ItemCategoryInfo[] Categories
        {
            get
            {
                // Returns a fresh array, so callers may enumerate it while the backing list is
                // being changed.
                return categories.ToArray();
            }
        }

        public ItemInfo[] Items
        {
            get
            {
                // Reads the `selectedCategory` field directly, not the property. The category must
                // therefore be set before this is read, as the constructor does.
                return GetItemList(selectedCategory.Value);
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public CategorizedPickListViewModelBase(int selectedItemValue) : this(selectedItemValue, 1)
        {
        }

        public CategorizedPickListViewModelBase(int selectedItemValue, int categoryAllValue) : 
            this(selectedItemValue, categoryAllValue, TaskFlow.AnySelectionTable)
        {
        }

        public CategorizedPickListViewModelBase(int selectedItemValue, TaskFlow taskType) : 
            this(selectedItemValue, 1, taskType)
        {

        }

        public CategorizedPickListViewModelBase(int selectedItemValue, int categoryAllValue, TaskFlow taskType)
        {
            this.categoryAllValue = categoryAllValue;
            this.taskType = taskType;

            // Must run before `InitCategories`, because `RemoveFilteredCategories` reads this
            // list.
            filterCategories.AddRange(GetFilterCategories());

            log.DebugFormat("CategorizedPickListViewModelBase Ctor: selectedItemValue=[{0}] categoryAllValue=[{1}] fitlerCategories=[{2}]",
                            selectedItemValue,
                            categoryAllValue,
                            string.Join(",", filterCategories));

            // Categories are built before items, because `InitCategoryItems` walks the finished
            // category list and removes empty ones from it.
            InitCategories();
            InitCategoryItems();

            // Picks the first remaining category (the "all" category after `InitCategories`),
            // which also defaults `SelectedItem` to its first item.
            this.SelectedCategory = Categories[0];
            // An item value not present in the list resolves to index 0, so the first item is
            // selected instead.
            this.SelectedItem = Items[GetItemIndex(selectedItemValue)];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void InitCategories()
        {
            this.categories.AddRange(GetCategories());
            RemoveFilteredCategories();

            // remove unused category classes and sort by name
            ItemCategoryInfo allCategory = null, individualCategory = null;
            // Finds the "all" category (value `categoryAllValue`) and the category with value 0.
            // The loop stops early once both are found.
            foreach (ItemCategoryInfo category in categories)
            {
                if (category.Value == this.categoryAllValue)
                    allCategory = category;
                if (category.Value == 0) //individual category
                    individualCategory = category;
                if (individualCategory != null && allCategory != null)
                    break;
            }

            categories.Remove(allCategory);
            // The value-0 category is dropped for good; only the "all" category is put back, at
            // position 0 after the name sort. Example: [C, all, A, 0] becomes [all, A, C].
            categories.Remove(individualCategory);
            categories.Sort(new CategoryComparer());
            categories.Insert(0, allCategory);
        }

        private void RemoveFilteredCategories()
        {
            List<ItemCategoryInfo> tossedCategories = new List<ItemCategoryInfo>(filterCategories.Count);
            // Iterates the `Categories` copy and removes in a second pass, so the backing list is
            // never changed while being enumerated.
            foreach (ItemCategoryInfo category in Categories)
            {
                if (filterCategories.Contains(category.Value))
                {
                    tossedCategories.Add(category);
                }
            }

            foreach (ItemCategoryInfo category in tossedCategories)
            {
                categories.Remove(category);
            }
        }

        private void InitCategoryItems()
        {
            List<ItemCategoryInfo> tossedCategories = new List<ItemCategoryInfo>();

            categoryItems.Clear();
            foreach (ItemCategoryInfo category in Categories)
            {
                if (!categoryItems.ContainsKey(category.Value))
                {
                    categoryItems.Add(category.Value, new List<ItemInfo>());
                }

                // The "all" category receives every item; other categories receive only items for
                // which `HasCategory` reports that value.
                foreach (ItemInfo item in GetItems())
                {
                    if ((category.Value == categoryAllValue) || (item.HasCategory(category.Value)))
                        categoryItems[category.Value].Add(item);
                }

                // A category with no items is removed from both the map and the category list, so
                // it never appears in the UI and never gets an empty `Items` array.
                if (categoryItems[category.Value].Count <= 0)
                {
                    categoryItems.Remove(category.Value);
                    tossedCategories.Add(category);
                }
                else
                {
                    categoryItems[category.Value].Sort(new ItemComparer());
                }
            }

            foreach (ItemCategoryInfo category in tossedCategories)
            {
                categories.Remove(category);
            }
        }

        /// <summary>
        /// Throws `KeyNotFoundException` for a category value with no entry, for example one
        /// removed because it had no items.
        /// </summary>
        private ItemInfo[] GetItemList(int category)
        {
            return categoryItems[category].ToArray();
        }

        /// <summary>
        /// Linear search over the current category's items. For values [5, 9, 12], searching 9
        /// gives 1 and searching 7 gives 0.
        /// </summary>
        private int GetItemIndex(int itemValue)
        {
            int index = 0;
            bool foundItem = false;
            foreach (ItemInfo item in Items)
            {
                if (item.Value == itemValue)
                {
                    foundItem = true;
                    break;
                }

                ++index;
            }

            if (!foundItem)
                return 0;

            return index;
        }
    }
}
