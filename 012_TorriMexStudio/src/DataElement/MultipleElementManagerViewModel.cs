/*
 * Presents a MultipleElementManager's elements as a hierarchical collection view of lines and
 * group headers, and carries line edits between the grid and the model. Commands such as
 * CreateLine, CreateHeader, LineManipulation, ChangeItemPropertyBySender and the delete methods
 * usually raise BeforeChange, update the view and the manager, then raise AfterChange, so
 * listeners can bracket each mutation. Changes that start in the model come back through the
 * manager's PropertyChanged and Refresh events and its collection's CollectionChanged and
 * PropertyValueChanged events. These either patch single hierarchy items or trigger a full
 * Refresh. The constructor wires these subscriptions and UnregisterEventHandlers removes them, and
 * both need MultipleElementManager to be set. Most capability queries and document persistence
 * calls are passed to the manager, with the current table element as context.
 */
#region Using Directives

using System.Collections.Generic;
using System.Windows.Data;
using System.Collections.Specialized;
using System;
using System.Collections;
using TorriMex.Common.ViewModel;
using System.ComponentModel;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using System.Reflection;
using System.Linq;
using TorriMex.Common;
using log4net;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Forms;
using System.Diagnostics.CodeAnalysis;
using com.torrimex.util;

#endregion

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// A view model on a MultipleElementManager.
    /// </summary>
    public class MultipleElementManagerViewModel : HierarchyView, IMultipleElementManagerViewModel
    {
        #region Private Data Members

        /// <summary>
        /// Counter shared by all instances; each constructor takes its value as _id and then
        /// increments it, so instances are numbered 1, 2, 3… in creation order.
        /// </summary>
        private static int nextId = 1;

        /// <summary>
        /// Instance number used only by ToString, which appears in the debug log messages below.
        /// </summary>
        private int _id;
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the multiple element manager.
        /// </summary>
        /// <value>The multiple element manager.</value>
        public MultipleElementManager MultipleElementManager { get; set; }

        /// <summary>
        /// Reads through to the manager, so it needs MultipleElementManager to be non-null.
        /// </summary>
        public Type DataElementViewModelType
        {
            get { return MultipleElementManager.ElementType; }
        }

        public override string ToString()
        {
            // Produces for example "{MultipleElementManagerViewModel #3}"; a subclass shows its
            // own type name.
            return "{" + GetType().Name + " #" + _id + "}";
        }

        /// <summary>
        /// Rebuilt on every get, so callers receive a fresh snapshot;
        /// PropertyChanged("NonGroupItems") is raised after creates and deletes so bindings read it
        /// again.
        /// </summary>
        public List<ITableElement> NonGroupItems
        {
            get
            {
                List<ITableElement> items = new List<ITableElement>();
                // Keeps only non-null entries that IsGroupPredicate does not classify as group
                // headers; order is whatever GetItemsEnumerator yields.
                IEnumerator<ITableElement> enumerator = GetItemsEnumerator<ITableElement>(_ => _ != null && !IsGroupPredicate(_));
                while (enumerator.MoveNext())
                {
                    items.Add(enumerator.Current);
                }
                return items;
            }
        }

        /// <summary>
        /// Returns the data of the current item followed by the data of every item the hierarchy
        /// enumerator yields after it.
        /// </summary>
        public IList ItemsFromCurrent()
        {
            var itemsFromCurrent = new ArrayList();
            // The predicate x => true accepts every hierarchy item; the walk starts at
            // CurrentItem.
            var enumerator = GetHierarchyEnumerator(x => true, CurrentItem, false);

            // Current is read before the first MoveNext, so the entry the enumerator starts on
            // (the current item) becomes the first element of the list.
            itemsFromCurrent.Add(enumerator.Current.Data);
            while (enumerator.MoveNext())
            {
                itemsFromCurrent.Add(enumerator.Current.Data);
            }
            return itemsFromCurrent;
        }

        #endregion

        #region CtorDtor

        /// <summary>
        /// Used by tests
        /// </summary>
        protected MultipleElementManagerViewModel()
        {
            // The test-only constructor numbers the instance but sets no manager, wires no events
            // and does not refresh; DoRefresh's null check covers this case.
            _id = nextId;
            nextId++;
        }

        /// <summary>
        /// Chains to the builder constructor with a ValidatableHierarchyBuilder that has no filter.
        /// </summary>
        public MultipleElementManagerViewModel(MultipleElementManager mem) : 
                                               this(mem, new ValidatableHierarchyBuilder(mem, null)) { }

        /// <summary>
        /// Same as above, but the builder receives the given filter predicate.
        /// </summary>
        public MultipleElementManagerViewModel(MultipleElementManager mem, Predicate<object> Filter) : 
                                               this(mem, new ValidatableHierarchyBuilder(mem, Filter)){ }

        public MultipleElementManagerViewModel(MultipleElementManager mem, IItemHierarchyBuilder itemHierarchyBuilder) :
                                               base(itemHierarchyBuilder)
        {
            // The id is assigned before anything is logged, so ToString in
            // RegisterCollectionEventHandlers' debug message already shows the right number.
            _id = nextId;
            nextId++;

            // Must be set before RegisterEventHandlers, which dereferences MultipleElementManager
            // and its DataElementCollection.
            MultipleElementManager = mem;
            var cvs = new CollectionViewSource{ Source = mem.EnumerableCollection };

            RegisterEventHandlers();

            // Model-side adds, removes, replaces and resets reach the view through this
            // subscription; UnRegisterDataElementCollectionChangedEvent removes it.
            mem.DataElementCollection.CollectionChanged += DataElementCollection_CollectionChanged;
            // Populates the hierarchy once all subscriptions are in place.
            Refresh();
        }

        #endregion

        #region methods

        /// <summary>
        /// set for observable collection on Data property on HierarchyView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DataElementCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first entry of OldItems/NewItems is used, so each notification is expected
            // to carry a single element; Move is not handled here.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    // A reset rebuilds the whole hierarchy from the model.
                    Refresh();
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Replace swaps the data object on the existing hierarchy item in place
                    // instead of rebuilding the view.
                    FindHierarchyItemByData(e.OldItems[0]).Data = e.NewItems[0];
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Remove(e.OldItems[0]);
                    break;
                case NotifyCollectionChangedAction.Add:
                    // Adds reported without a position (NewStartingIndex == -1) leave the view
                    // unchanged.
                    if (e.NewStartingIndex != -1) //for mutli_table_in_view on group operation
                    {
                        // The new element lands directly after the item at NewStartingIndex - 1.
                        // With NewStartingIndex 0 there is no such item and it goes to the top.
                        var item = e.NewStartingIndex > 0 ? GetItemAt(e.NewStartingIndex - 1) as HierarchyItemView : null;
                        HierarchyItemView parentItem = item;
                        // If the predecessor is an ordinary line, the new element becomes its
                        // sibling; if it is a group header, the header itself is the parent and
                        // the element goes inside it.
                        if (item != null && !IsGroupPredicate(item.Data))
                        {
                            parentItem = item.Parent;
                        }
                        // With no predecessor, or a predecessor without a parent, the element is
                        // inserted under the root.
                        parentItem = parentItem ?? RootItem;

                        // Example: a predecessor line at child index 2 of its group gives position
                        // 3. When the predecessor is the parent header itself, or null, IndexOf
                        // returns -1 and the element becomes child 0.
                        int insertionPos = parentItem.Children.IndexOf(item) + 1;
                        InsertItem(e.NewItems[0],parentItem, insertionPos);
                    }
                    break;
            }

            // Drag-and-drop support depends on the current element, so bindings are told to read
            // it again after any collection change.
            OnPropertyChanged("IsDragAndDropSupported");
        }

        /// <summary>
        /// Reloads the data from the model into the view
        /// </summary>
        protected override void DoRefresh()
        {
            // Skips the base rebuild while no manager is attached, as after the test-only
            // constructor.
            if (MultipleElementManager != null)
                base.DoRefresh();
        }

        /// <summary>
        /// Wires three subscriptions; UnregisterEventHandlers removes the same ones, plus the
        /// CollectionChanged handler added in the constructor.
        /// </summary>
        private void RegisterEventHandlers()
        {
            RegisterCollectionEventHandlers();
            MultipleElementManager.PropertyChanged += multipleElementManager_PropertyChanged;
            MultipleElementManager.Refresh += MultipleElementManager_Refresh;
        }

        /// <summary>
        /// The current item gives the context for deciding whether a zoom candidate may be
        /// selected; it is used only when its hierarchy data is IValidatable.
        /// </summary>
        public bool IsSelectableItem(object item, string zoomPropertyName)
        {
            if (CurrentItem != null)
            {
                var currentTableElement = FindHierarchyItemByData(CurrentItem);
                if (currentTableElement.Data is IValidatable)
                {
                    return MultipleElementManager.IsSelectableItem(item, zoomPropertyName, (IValidatable)currentTableElement.Data);
                }
            }
            // With no current item, or a current item that is not IValidatable, every candidate is
            // selectable.
            return true; //zoom does not depend on the current item
        }

        /// <summary>
        /// Initiates the un-registering of all event handlers registered
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            // Detaches the base handlers, then every subscription this class added on the manager
            // and its collection; it must run while MultipleElementManager still refers to the
            // same manager and collection.
            log.DebugFormat("Unregisterring event handlers of {0}", this);
            base.UnregisterEventHandlers();
            UnregisterCollectionEventHandlers();
            MultipleElementManager.Refresh -= MultipleElementManager_Refresh;
            MultipleElementManager.PropertyChanged -= multipleElementManager_PropertyChanged;
            UnRegisterDataElementCollectionChangedEvent();
        }

        #region event handlers region

        /// <summary>
        /// Forwards to a virtual hook so subclasses can react to more manager property names.
        /// </summary>
        private void multipleElementManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnMultipleElementManagerPropertyChanged(sender, e);
        }

        protected virtual void OnMultipleElementManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A replaced collection needs its handlers re-attached and a full refresh; "PropList"
            // changes are reported through DataChanged, and other names are ignored.
            if (e.PropertyName == "DataElementCollection")
            {
                OnDataElementCollectionPropertyChanged();
            }
            else if (e.PropertyName == "PropList")
            {
                OnDataChanged();
            }
        }

        [SuppressMessage("ReSharper", "CSharpWarnings::CS0612")]
        protected void OnDataElementCollectionPropertyChanged()
        {
            // Copies the manager's rollback setting onto the collection now exposed by the
            // manager, then subscribes to its value changes and rebuilds the view from it.
            MultipleElementManager.DataElementCollection.SupportRollback = MultipleElementManager.SupportRollback;
            RegisterCollectionEventHandlers();
            Refresh();
        }

        private void RegisterCollectionEventHandlers()
        {
            log.DebugFormat("RegisterCollectionEventHandlers on {0}", this);
            // Each call adds one more subscription, so every call needs a matching
            // UnregisterCollectionEventHandlers on the same collection, or the handler runs more
            // than once per change.
            MultipleElementManager.DataElementCollection.PropertyValueChanged += multipleElementManager_HandlePropertyChanged;
        }

        private void MultipleElementManager_Refresh() //if there is changes on MultipleElementManager , refresh all the rows
        {
            // A Refresh raised by the manager rebuilds every row of the view.
            Refresh();
        }

        protected virtual void UnregisterCollectionEventHandlers()
        {
            log.DebugFormat("UnregisterCollectionEventHandlers on {0}", this);
            // Removes only the PropertyValueChanged subscription; the CollectionChanged one is
            // removed separately by UnRegisterDataElementCollectionChangedEvent.
            MultipleElementManager.DataElementCollection.PropertyValueChanged -= multipleElementManager_HandlePropertyChanged;
        }

        public void UnRegisterDataElementCollectionChangedEvent(){
            // Public so callers can stop model collection notifications on their own,
            // independently of the other handlers.
            MultipleElementManager.DataElementCollection.CollectionChanged -= DataElementCollection_CollectionChanged;
        }


        /// <summary>
        /// gets notfied from the underlying model
        /// then updates the zoom
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void multipleElementManager_HandlePropertyChanged(Object sender, PropertyValueEventArgs e)
        {
            // Forwards to a protected method so derived classes can invoke the same handling
            // directly.
            MultipleElementManagerOnHandlePropertyChanged(sender, e);
        }

        protected void MultipleElementManagerOnHandlePropertyChanged(Object sender, PropertyValueEventArgs e)
        {
            // RefreshGuiOnly notifications only redraw the row of e.Sender, which must be an
            // ITableElement or the cast throws. Other notifications go through ChangeItemProperty,
            // which applies the change to the current table element and refreshes the whole view.
            if (e.RefreshGuiOnly)
            {
                RefreshGuiItemBySender((ITableElement)e.Sender);
            }
            else
            {
                ChangeItemProperty(e.PropertyName, e.NewValue, e.OldValue);
            }
        }

        #endregion

        #endregion

        #region IMultipleElementManagerViewModel Members

        public virtual bool CanEditItem(object item)
        {
            // The item must be an ITableElement, or the cast throws InvalidCastException.
            return MultipleElementManager.CanEditItem((ITableElement)item);
        }

        public override void EditItem(object item)
        {
            // Relies on base.EditItem having made CurrentEditItem a HierarchyItemView; only after
            // that can the manager be told which data object is being edited.
            base.EditItem(item);
            MultipleElementManager.BeginEdit(((HierarchyItemView)CurrentEditItem).Data);
        }

        public override void CommitEdit()
        {
            if (CurrentEditItem != null)
            {
                // The modification check runs before EndEdit, while the edit session is still open
                // in the manager, and it marks the row as modified.
                if (MultipleElementManager.HasBeenModified(((HierarchyItemView)CurrentEditItem).Data))
                {
                    ((HierarchyItemView)CurrentEditItem).IsModified = true;
                }
                MultipleElementManager.EndEdit(((HierarchyItemView)CurrentEditItem).Data);
            }
            // The base commit runs even when no item was being edited.
            base.CommitEdit();
        }

        public override void CancelEdit()
        {
            // The manager is reset before the base cancel, so the model drops its pending changes
            // before the view leaves edit mode.
            MultipleElementManager.Reset();
            base.CancelEdit();
        }

        public virtual ValidationResultPresenter ValidateFieldData(Object item, string fieldName, Object newValue)
        {
            // Only IExtendedValidatableObject items can be validated; any other item type throws
            // ArgumentException, and a null item throws NullReferenceException when its type is
            // read for the message.
            var validatableItem = item as IExtendedValidatableObject;
            if (validatableItem != null)
            {
                return validatableItem.Validate(newValue, fieldName);
            }

            throw new ArgumentException("Don't know how to validate object of type " + item.GetType());
        }

        public Object CreateHeader(InsertLocation insertLocation)
        {
            object newHeader;

            // BeforeChange(Add) carries an empty list because the header does not exist yet.
            OnBeforeAddingItems();

            newHeader = MultipleElementManager.CreateGroupHeaderLine(insertLocation, CurrentTableElement);
            // Unlike CreateLine, the new header is not inserted into the view piece by piece; the
            // whole hierarchy is rebuilt from the model.
            Refresh();

            OnAfterAddingItems(new List<Object> { newHeader });

            return newHeader;
        }

        /// <summary>
        /// This function Move the current item up and down by one . It is step by step action
        /// <returns>ISN of the index that was moved to , if the index was not moved to 0 ( text mode)</returns>
        /// </summary>
        public int LineManipulation(Studio.LineManipulation.LineManipulationDataDescription lineManipulationDataDescription)
        {
            ITableElement orgItem = lineManipulationDataDescription.OrgDestinationItem;
            // Example: an OrgDestinationItem with Isn 17 gives isn 17, while a null item or an
            // item with Isn 0 gives 0. The value is captured before the model call because the
            // manager uses it afterwards to find where to park.
            int isn = orgItem == null ? 0 : orgItem.Isn; // Save current ISN for use later on, for final setup of current cell

            OnBeforeLineManipulation();
            MoveCurrentTo(null);  // remove focus from the grid!!!
            // The model performs the move; the view still shows the old order until Refresh.
            MultipleElementManager.LineManipulation(lineManipulationDataDescription);
            // With isn 0 the view is neither refreshed nor repositioned and no AfterChange(Move)
            // is raised, although BeforeChange(Move) already was.
            if (isn != 0)
            {
                Refresh();

                // As last step, move the current cell to the last item that it was selected when it was moved by the current cell.
                orgItem = MultipleElementManager.GetItemToBeParkAfterLineManipulation(orgItem, isn);

                // Makes the item chosen by the manager current, then reports it in
                // AfterChange(Move).
                MoveCurrentTo(orgItem);
                OnAfterLineManipulation(orgItem);

            }
            return isn;
        }



        /// <summary>
        /// create new line
        /// <paramref name="operationArgs">could be null if operationArgs == true the after and before chanage wont be called form singeCmd</paramref>
        /// </summary>
        public ITableElement CreateLine(InsertLocation insertLocation, object operationArgs = null)
        {
            // Captured before anything moves the current position; it decides whether a current
            // item must be chosen first.
            var wasEmpty = (CurrentItem == null);

            OnBeforeAddingItems();

            if (wasEmpty)
            {
                // On a empty task we may call this function when there is no current item. Create item anyway.
                if (insertLocation == InsertLocation.AfterCurrentItem)
                {
                    // On an empty selection, After inserts relative to the last item and Before
                    // relative to the first item.
                    MoveCurrentToLast();
                }
                else
                {
                    MoveCurrentToFirst();
                }
            }

            ITableElement currentItem = CurrentTableElement;
            HierarchyItemView currentHierItem = CurrentHierarchyItem;
            HierarchyItemView parentItem = currentHierItem;
            
            // As in the CollectionChanged Add branch, a normal line shares its parent with the new
            // line, while a group header becomes the parent itself.
            if (currentItem != null && !IsGroupPredicate(currentItem))
            {
                parentItem = currentHierItem.Parent;
            }
            parentItem = parentItem ?? RootItem;

            if (insertLocation == InsertLocation.BeforeCurrentItem)
            {
                // EventsDisabler suppresses notifications while the position is cleared;
                // currentItem and currentHierItem were captured above and are still used
                // afterwards.
                using (EventsDisabler())
                {
                    // Position -1 places the view before its first item, so no row is current
                    // while the model creates the line.
                    MoveCurrentToPosition(-1);
                }
            }
            // The model may return null, in which case nothing is inserted into the view, but
            // AfterChange and the NonGroupItems notification are still raised.
            var newLine = MultipleElementManager.CreateLine(insertLocation, currentItem);

            if (newLine != null)
            {
                // When the current hierarchy item is a group header that is also parentItem, it is
                // not among its own children, so IndexOf returns -1.
                int insertionPos = parentItem.Children.IndexOf(currentHierItem);
                if (insertionPos == -1 && insertLocation == InsertLocation.BeforeCurrentItem)
                {
                    //we're inserting before first hierarchy item (e.g. a group). 
                    //after that group, the first line of the previous block should be inserted (not at its end)
                    parentItem = FindNextGroup(parentItem, bSearchBackwards: true) ?? RootItem;
                    insertionPos = parentItem.Children.IndexOf(currentHierItem);
                    if(insertionPos == -1) // if we are in root, and the parentItem children didn't change, 
                    {                      // then there is no previous group.
                        // Switching to After turns -1 into position 0, which is the first child of
                        // parentItem.
                        insertLocation = InsertLocation.AfterCurrentItem;
                    }
                }

                int pos = insertionPos;
                if (insertLocation == InsertLocation.AfterCurrentItem)
                {
                    // Example: a current line at child index 4 gives insertion position 5 for
                    // After, but 4 for Before. A current group header with index -1 gives position
                    // 0, so the line becomes the group's first child.
                    pos++; //if the new line is after current line we need it to be added after the current line only if it is not grouped after it (*) which usually is not recommneded if we are in group view 
                }
                InsertItem(newLine, parentItem, pos);
            }

            List<Object> newItems = new List<Object> { newLine };
            bool suppressAfterChange = false;
            // A non-null operationArgs must be a boxed bool, or the cast throws; true suppresses
            // AfterChange, null or false raises it.
            if (operationArgs != null) suppressAfterChange = (bool)operationArgs;
              if (suppressAfterChange == false)  // (*)
                OnAfterAddingItems(newItems);
            // The snapshot property changes after every call, whether or not a line was created.
            OnPropertyChanged("NonGroupItems");
            return newLine;
        }

        private void ClearFilters()
        {
            // A null FiltersDictionary means no filters are installed, so there is nothing to
            // clear.
            if (FiltersDictionary != null)
            {
                foreach (FilterBase filter in FiltersDictionary.Values)
                {
                    filter.ClearFilter();
                }
            }
        }

        /// <summary>
        /// change line , then focus on the line
        /// </summary>
        public void ChangeItemProperty(string property, object newValue, object oldValue)
        {
            // Always targets the current table element; use ChangeItemPropertyBySender to change
            // another row.
            ChangeItemPropertyBySender(CurrentTableElement, property, newValue, oldValue);
        }

        /// <summary>
        /// change item where <paramref name="sender"/> is item to be changed
        /// </summary>
        public void ChangeItemPropertyBySender(ITableElement sender, string property, object newValue, object oldValue)
        {
            // BeforeChange(Replace) carries an empty list because the row affected is known only
            // after the model call.
            OnBeforeUpdateLine();
            MoveCurrentTo(null);  // remove focus from the grid!!!

            // The manager applies the change and returns the item that should become current
            // afterwards.
            var parkingItem = MultipleElementManager.ChangeItemProperty(sender, property, newValue, oldValue);
            // The whole view is rebuilt from the model before the returned item can be located in
            // it.
            Refresh();

            MoveCurrentTo(parkingItem);  // reset current position to any item (mainly to the first), this will cause wrong setting the current item, 
            //we set focus on it using using FocusChanger inside MultipleElementManagerView  
            OnAfterUpdateLine(CurrentTableElement);
        }
        /// <summary>
        /// refresh changed item where <paramref name="sender"/> is the data of changed Item
        /// </summary>
        public void RefreshGuiItemBySender(ITableElement sender)
        {
            object itemChangedToKeepAsCurrent = null;
            // Reading sender.Isn here means a null sender throws before anything else happens.
            log.DebugFormat("Start Refresh Gui Item: {0}", sender.Isn.ToString());
            // Only changes to the current row are wrapped in Before/After events and temporarily
            // clear the current position; changes to other rows are applied without notifications.
            if (sender == CurrentTableElement)
            {
                itemChangedToKeepAsCurrent = CurrentTableElement;
                OnBeforeUpdateLine();
                MoveCurrentTo(null); // remove focus from the grid!!!
            }
            // Finds the hierarchy item by the same data object and sets that object as its Data.
            FindHierarchyItemByData(sender).Data = sender;

            if (itemChangedToKeepAsCurrent != null)
            {
                // Restores the current position to the same element once its row has been updated.
                MoveCurrentTo(itemChangedToKeepAsCurrent);  // reset current position back to the changed item
                OnAfterUpdateLine(itemChangedToKeepAsCurrent);
            }
            log.DebugFormat("End Refresh Gui Item: {0}", sender.Isn.ToString());
        }

        /// <summary>
        /// inline command that deletes the items from the collection
        /// </summary>
        public void DeleteLineRange(List<ITableElement> itemsToBeDelete) 
        {
            log.InfoFormat("Deleting range if items , count : {0} )", itemsToBeDelete.Count);

            // Copies the elements into an object list, which is the type the event helpers and
            // RemoveRange take.
            var removedItems = new List<object>(itemsToBeDelete.Cast<object>());
            OnBeforeRemovingItems(removedItems);
            // The view drops the rows first, then the model deletes the elements, and AfterChange
            // follows both.
            RemoveRange(removedItems);
            // Range deletes always pass null operation arguments to the model.
            MultipleElementManager.DeleteLineRange(itemsToBeDelete, null);
            OnAfterRemovingItems(removedItems);
            OnPropertyChanged("NonGroupItems");
        }

        /// <summary>
        /// used in single command - delete the line at the given index by remote command
        /// </summary>
        public void DeleteLineAt(int lineIndex)
        {
            // The index is a view position; the entry there must be a HierarchyItemView, or the
            // `as` gives null and reading .Data throws.
            var itemToDelete = GetItemAt(lineIndex) as HierarchyItemView;
            DeleteLine(itemToDelete.Data as ITableElement, null);
        }

        /// <summary>
        /// used in single command - delete current line by remote command and from the scroll window
        /// </summary>
        public void DeleteLine(Object operationArgs)
        {
            // Deletes the current table element and passes operationArgs on to the model
            // unchanged.
            DeleteLine(CurrentTableElement, operationArgs);
        }

        private void DeleteLine(ITableElement itemToDelete, System.Object operationArgs)
        {
            // The index is taken before the removal and is used only for the log message.
            var indexOfItemToDelete = IndexOf(itemToDelete);

            log.InfoFormat("Deleting current item: {0} (position {1})", itemToDelete, indexOfItemToDelete);

            var removedItems = new List<object>();
            removedItems.Add(itemToDelete);
            OnBeforeRemovingItems(removedItems);
            // As in DeleteLineRange, the row leaves the view before the model deletes the element.
            Remove(itemToDelete); //remove it from the view
            MultipleElementManager.DeleteLine(itemToDelete, operationArgs); //delete it from the model
            OnAfterRemovingItems(removedItems);
            OnPropertyChanged("NonGroupItems");
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised before a mutation of the view and model (Add, Replace, Remove or Move) with the
        /// items known so far, often an empty list.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> BeforeChange;

        /// <summary>
        /// Raised after the mutation with the items that were added, updated, moved or removed.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> AfterChange;

        /// <summary>
        /// Raised only when the manager reports a change to its "PropList" property.
        /// </summary>
        public event EventHandler DataChanged;

        protected void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Adding starts with an empty changeset because the new items do not exist yet.
        /// </summary>
        private void OnBeforeAddingItems()
        {
            RaiseChangeEvent(BeforeChange, NotifyCollectionChangedAction.Add, new List<Object>());
        }

        private void OnAfterAddingItems(List<Object> addedItems)
        {
            RaiseChangeEvent(AfterChange, NotifyCollectionChangedAction.Add, addedItems);
        }

		private void OnBeforeUpdateLine()
		{
			RaiseChangeEvent(BeforeChange, NotifyCollectionChangedAction.Replace, new List<Object>());
		}

		/// <summary>
		/// A single null element, such as a missing current item, becomes a one-element changeset
		/// that holds null.
		/// </summary>
		private void OnAfterUpdateLine(params Object[] updatedItems)
		{
			RaiseChangeEvent(AfterChange, NotifyCollectionChangedAction.Replace, updatedItems);
		}

        private void OnBeforeRemovingItems(List<Object> itemsToBeRemoved)
        {
            // Removals list their items before the removal, while they still exist.
            RaiseChangeEvent(BeforeChange, NotifyCollectionChangedAction.Remove, itemsToBeRemoved);
        }

        private void OnAfterRemovingItems(List<Object> removedItems)
        {
            RaiseChangeEvent(AfterChange, NotifyCollectionChangedAction.Remove, removedItems);
        }

        private void OnBeforeLineManipulation()
        {
            RaiseChangeEvent(BeforeChange, NotifyCollectionChangedAction.Move, new List<Object>());
        }

        private void OnAfterLineManipulation(params Object[] updatedItems)
        {
            RaiseChangeEvent(AfterChange, NotifyCollectionChangedAction.Move, updatedItems);
        }

        /// <summary>
        /// Handles the params callers (OnAfterUpdateLine, OnAfterLineManipulation) by copying the
        /// array into a list. Calls passing a List&lt;Object&gt; bind to the IList overload below
        /// instead.
        /// </summary>
        private void RaiseChangeEvent(EventHandler<CollectionChangeEventArgs> eventDelegate, 
                                      NotifyCollectionChangedAction action, params Object[] items)
        {
            List<Object> changingItems = new List<Object>();
            changingItems.AddRange(items);
            RaiseChangeEvent(eventDelegate, action, changingItems);
        }

        private void RaiseChangeEvent(EventHandler<CollectionChangeEventArgs> eventDelegate,
                              NotifyCollectionChangedAction action, IList<Object> changingItems)
        {
            // With no subscribers nothing is raised, and no event args are allocated.
            if (eventDelegate != null)
            {
                // CollectionChangeEventArgs throws for a null changeset unless the action is
                // Reset; every call here passes a list.
                eventDelegate(this, new CollectionChangeEventArgs(action, changingItems));
            }
        }
        #endregion

        #region ICollectionView members
        /// <summary>
        /// These ICollectionView members only forward to HierarchyView unchanged.
        /// </summary>
        public override bool MoveCurrentTo(object obj)
        {
            return base.MoveCurrentTo(obj);
        }

        public override bool MoveCurrentToPosition(int position)
        {
            return base.MoveCurrentToPosition(position);
        }

        public override bool MoveCurrentToPrevious()
        {
            return base.MoveCurrentToPrevious();
        }
        public override int IndexOf(object item)
        {
            return base.IndexOf(item);
        }
        public override object CurrentItem
        {
            get { return base.CurrentItem; }
        }
        public override int Count
        {
            get { return base.Count; }
        }
        public override void SetFilter(FilterBase filterBase)
        {
            base.SetFilter(filterBase);
        }
        public override void RefreshView()
        {
            base.RefreshView();
        }
        public override HierarchyItemView GetItemByDisplayIdx(int displayIdx)
        {
            return base.GetItemByDisplayIdx(displayIdx);
        }
        public override int CurrentPosition
        {
            get
            {
                return base.CurrentPosition;
            }
        }

        /// <summary>
        /// Gets the current data item in the view.
        /// </summary>
        public virtual ITableElement CurrentTableElement{
            // Null when there is no current item or when its data is not an ITableElement, such as
            // a non-table entry.
            get { return CurrentDataItem as ITableElement; }
        }
        #endregion

        #region IMultipleElementManagerViewModel members

        public virtual bool CanDeleteCurrentLine()
        {
            // Like the following Can… and Support… queries, this asks the manager using the
            // current element as context, which may be null.
            return MultipleElementManager.CanDeleteLine(CurrentTableElement);
        }

        public virtual bool CanCreateHeaderLineAfterCurrentLine()
        {
            return MultipleElementManager.CanCreateHeaderLine(CurrentTableElement);
        }


        public virtual bool CanCreateLineAfterCurrentLine()
        {
            return MultipleElementManager.CanCreateLine(CurrentTableElement);
        }
        public virtual bool SupportJumpToRow()
        {
            return MultipleElementManager.SupportJumpToRow();
        }

        public virtual bool SupportLineManipulation(LineManipulationType lineManipulationType)
        {
            return MultipleElementManager.SupportLineManipulation(lineManipulationType, CurrentTableElement);
        }

        internal virtual bool SupportMultiSelection()
        {
            return MultipleElementManager.SupportMultiSelection();
        }

        public virtual ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType, ref ITableElement currentItem, ElementReferenceBase from, ElementReferenceBase to, int totalItemsCount)
        {
            return MultipleElementManager.CheckLineManipulationData(lineManipulationType, ref currentItem, from, to, totalItemsCount);
        }

        public virtual bool CanCreateHeaderLineBeforeCurrentLine()
        {
            return MultipleElementManager.CanCreateHeaderLineBefore(CurrentTableElement);
        }

        public virtual bool CanCreateLineBeforeCurrentLine()
        {
            // This fallback applies only when there is no current element and a filter is
            // installed; otherwise the current element is used directly.
            if(CurrentTableElement == null && Filter != null)
            {
                // if filter is not null, the current line may be filtered, and therefore, the multipleElementManager behaves
                // as if it was empty, so it cannot provide valid information on whether a line can be inserted before
                // so instead, we take the first line in the collection and check if a line can be created BEFORE it
                IEnumerator enu = SourceCollection.GetEnumerator();
                if (enu.MoveNext())
                {
                    // The source collection holds HierarchyItemView entries, so the first entry's
                    // data is the first line of the collection.
                    ITableElement line = ((HierarchyItemView)enu.Current).Data as ITableElement;
                    return MultipleElementManager.CanCreateLineBefore(line);
                }
            }
            // Also reached when the source collection is empty, in which case the manager receives
            // a null current element.
            return MultipleElementManager.CanCreateLineBefore(CurrentTableElement);
        }

        public virtual Boolean CanExecuteChecker()
        {
            return MultipleElementManager.CanExecuteChecker(CurrentTableElement);
        }

        #endregion

        #region IPersistDocData members

        public virtual Boolean IsDocDataDirty()
        {
            // The IPersistDocData members pass straight through to the manager, which owns the
            // document state.
            return MultipleElementManager.IsDocDataDirty();
        }


        public virtual void ReloadDocData(Boolean isClosing)
        {
            MultipleElementManager.ReloadDocData(isClosing);
        }


        public virtual void SaveDocData(out Int32 saveCanceled)
        {
            // saveCanceled is set by the manager and returned to the caller unchanged.
            MultipleElementManager.SaveDocData(out saveCanceled);
        }


        public virtual void MarkAsDirty()
        {
            MultipleElementManager.MarkAsDirty();
        }

        #endregion

        #region Hierarchy members
        protected override void RegisterHierarchyItemEventHandlers(HierarchyItemView hierarchyItem)
        {
            // PropertyChanging is subscribed only for hierarchy items that implement
            // INotifyPropertyChanging; the unregister method below removes it the same way.
            base.RegisterHierarchyItemEventHandlers(hierarchyItem);
            if (hierarchyItem is INotifyPropertyChanging)
            {
                (hierarchyItem as INotifyPropertyChanging).PropertyChanging += MultipleElementManagerViewModel_PropertyChanging;
            }
        }

        protected override void UnregisterHierarchyItemEventHandlers(HierarchyItemView hierarchyItem)
        {
            base.UnregisterHierarchyItemEventHandlers(hierarchyItem);
            if (hierarchyItem is INotifyPropertyChanging)
            {
                (hierarchyItem as INotifyPropertyChanging).PropertyChanging -= MultipleElementManagerViewModel_PropertyChanging;
            }
            // The hierarchy item's own handlers are detached after this view model's handlers.
            hierarchyItem.UnregisterEventHandlers();
        }

        void MultipleElementManagerViewModel_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // A LineType change is bracketed: this raises BeforeChange(Replace), and
            // HandleItemPropertyChange raises the matching AfterChange once the value has changed.
            if (e.PropertyName == "LineType")
            {
                OnBeforeUpdateLine();
            }
        }

        protected override void HandleItemPropertyChange(HierarchyItemView changedItem, PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;
            // LineType changes end here and skip the base handling; every other property goes to
            // the base class.
            if (propertyName == "LineType")
            {
                OnAfterUpdateLine(changedItem.Data);
                return;
            }
            base.HandleItemPropertyChange(changedItem, e);
        }

        #endregion

        #region IMultipleElementManagerViewModel Members


        bool IMultipleElementManagerViewModel.CanDoLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem)
        {
            // Without an explicit destination item, the current table element is used.
            return MultipleElementManager.CanDoLineManipulation(lineManipulationType, destinationItem ?? CurrentTableElement);
        }

        /// <summary>
        /// These explicit interface members call the manager directly, so overrides of the public
        /// virtual SupportJumpToRow, SupportLineManipulation or SupportMultiSelection are not seen
        /// by callers that go through IMultipleElementManagerViewModel.
        /// </summary>
        bool IMultipleElementManagerViewModel.SupportJumpToRow()
        {
            return MultipleElementManager.SupportJumpToRow();
        }

        bool IMultipleElementManagerViewModel.SupportLineManipulation(LineManipulationType lineManipulationType)
        {
            return MultipleElementManager.SupportLineManipulation(lineManipulationType, CurrentTableElement);
        }

        bool IMultipleElementManagerViewModel.SupportMultiSelection()
        {
            return MultipleElementManager.SupportMultiSelection();
        }

        ITableElement IMultipleElementManagerViewModel.CalcCurrentItemAfterLineManipulation(LineManipulationType lineManipulationType,
                                                                                            ITableElement dropOnCurrentItem, 
                                                                                            IList oneRangeItem)
        {
            return MultipleElementManager.CalcCurrentItemAfterLineManipulation(lineManipulationType, dropOnCurrentItem, oneRangeItem);
        }
        #endregion

        #region IFormatterStudio Members

        /// <summary>
        /// Evaluated against the current element; bindings read it again because CollectionChanged
        /// handling raises PropertyChanged for it.
        /// </summary>
        public bool IsDragAndDropSupported
        {
            //shows Drag handle column if swapping is supported at all (to avoid GUI inconsistency)
            //When the user actually tries to move lines, if swapping etc is not supported for the movement he wants - he will get a message in our standard warning dialog
            get { return SupportLineManipulation(LineManipulationType.Moving); }
        }

        public bool IsMultiSelectionSuppored
        {
            // Uses the internal virtual SupportMultiSelection, so subclass overrides of it apply
            // here.
            get { return SupportMultiSelection(); }
        }

        public string Format
        {
            // The manager's DllObjectType rendered with ToString.
            get { return MultipleElementManager.DllObjectType.ToString(); }
        }

        public void ExecuteChecker(ICheckerResultNode currentResultsNode, IList selectedItems, List<NavigationHintBase> navigationHints)
        {
            // Each selected entry must be an ITableElement, or the foreach cast throws.
            foreach (ITableElement item in selectedItems)
            {
                //we send a new list since the callee could remove elements from it, and we don't want this to affect other calls
                MultipleElementManager.ExecuteChecker(currentResultsNode, item, new List<NavigationHintBase>(navigationHints));
            }
        }

        public ValidationResult OrderAndCheckRange(ref int fromIndex, ref int toIndex, ref ITableElement CurrentItem,
                                                   LineManipulationType lineManipulationType, ref int newHeaderIsn, int totalItemsCount)
        {
            // The ref values are handed to the manager, and whatever it writes back reaches the
            // caller.
            return MultipleElementManager.OrderAndCheckRange(ref fromIndex, ref toIndex, ref CurrentItem, lineManipulationType, ref newHeaderIsn, totalItemsCount);
        }

        public DataElementCollection DataElementCollection
        {
            get { return MultipleElementManager.DataElementCollection; }
        }

        public ElementReferenceBase GetElementReference(ITableElement item)
        {
            return MultipleElementManager.GetElementReference(item);
        }

        public ITableElement InitializeSelectedItem()
        {
            // Takes the first element of the collection, ignoring any view filter; returns null
            // for an empty collection.
            if (DataElementCollection.Items.Count > 0)
            {
                return DataElementCollection[0];
            }
            return null;
        }
        /// <summary>
        /// In case of multiple element managers in one view e.g. studio features
        /// we need to go over all element managers to find which one has row with the selected Row id.
        /// Then we restore the selections of it.
        /// </summary>
        public object FindItemByDisplayIndex(int displayIndex)
        {
            // Walks the hierarchy from the root and stops at the first item whose DisplayIndex
            // matches.
            HierarchyItemView newSelectedItem = RootItem.TraverseUntil(item => item.DisplayIndex == displayIndex);
            if (newSelectedItem != null)
            {
                // A match is returned only if it passes the current filter (when one is installed)
                // and can be selected.
                if ((Filter == null || Filter(newSelectedItem)) && newSelectedItem.CanBeSelected) return newSelectedItem.Data;

                newSelectedItem = null;
            }
            // Every path that reaches this line has newSelectedItem null, so the result is null
            // whenever the match is missing, filtered out or not selectable.
            return newSelectedItem == null ? null : newSelectedItem.Data;
        }

        #endregion

        /// <summary>
        /// Calls UnregisterEventHandlers through a CollectionViewBase reference;
        /// MultipleElementManager must still be set when this runs.
        /// </summary>
        public void Dispose()
        {
            ((CollectionViewBase)this).UnregisterEventHandlers();
        }
    }

    /// <summary>
    /// CollectionChangeEventArgs class
    /// </summary>
    public class CollectionChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Gives an empty changeset instead of null, so actions other than Reset are accepted.
        /// </summary>
        public CollectionChangeEventArgs(NotifyCollectionChangedAction action) :
            this(action, new List<Object>())
        { }

        public CollectionChangeEventArgs(NotifyCollectionChangedAction action, IList<Object> changeset)
        {
            this.Action = action;
            // Only Reset may carry no changeset; any other action with null throws
            // ArgumentException.
            if (changeset == null)
            {
                if (action != NotifyCollectionChangedAction.Reset)
                {
                    throw new ArgumentException("Changeset must not be null");
                }
                Changeset = null;
            }
            else
            {
                // ReadOnlyCollection wraps the given list without copying it, so later changes to
                // that list would show through in Changeset.
                Changeset = new System.Collections.ObjectModel.ReadOnlyCollection<Object>(changeset);
            }
        }

        /// <summary>
        /// Which kind of mutation the event reports: Add, Replace, Remove or Move in this file.
        /// </summary>
        public NotifyCollectionChangedAction Action { get; private set; }

        /// <summary>
        /// Null only for a Reset created with a null changeset.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Object> Changeset { get; private set; }
    }
}
