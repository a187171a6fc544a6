using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using log4net;
using TorriMex.Common.Utils;

namespace TorriMex.Common.ViewModel
{
    /// <summary>
    /// Provides a base class for enumeration views which add sorting, filtering, grouping and current item behavior
    /// on top of an enumeration target
    /// </summary>
    /// <remarks>
    /// Implementors need to review the properties which are supported by the specific view implementation. You can call
    /// properties which are not supported for a specific view implementation; however, doing this will throw an
    /// exception. You can determine which capabilities are present for a specific view instance by using the Can*
    /// properties
    /// </remarks>
    /// <example>
    /// <code>
    /// '
    /// ' Provides a filter that checks to see if the supplied object is an integer value of a supplied value
    /// '
    /// Public Class IntValueFilter : Inherits FilterBase
    ///  Private newValue As Integer
    /// 
    ///  Public Sub New(ByVal newValue As Integer)
    ///    Me.newValue = newValue
    ///  End Sub
    /// 
    ///  Public Overrides Function Accept(ByVal o As Object) As Boolean
    ///      Dim value As Integer
    /// 
    ///      If TypeOf o Is Integer Then
    ///          value = CType(o, Integer)
    ///          Return value.Equals(newValue)
    ///      End If
    /// 
    ///      Return False
    ///  End Function
    /// End Class
    /// 
    /// '
    /// ' Provides a collection view implementation which encapsulates an ArrayList
    /// '
    /// Public Class ArrayListCollectionView : Inherits CollectionViewBase
    /// 
    ///  Private view As ArrayList
    /// 
    ///  Public Sub New(ByVal list As ArrayList)
    ///      MyBase.New()
    /// 
    ///      view = list
    ///  End Sub
    /// 
    ///  Public Overrides ReadOnly Property Count() As Integer
    ///      Get
    ///          ' Returns the number of items in the view
    ///          Return view.Count
    ///      End Get
    ///  End Property
    /// 
    ///  Public Overrides ReadOnly Property CurrentItem() As Object
    ///      Get
    ///          ' Since the ArrayList doesn't support the concept of a current item
    ///          ' we just return null
    ///          Return Nothing
    ///      End Get
    ///  End Property
    /// 
    ///  Public Overrides ReadOnly Property CurrentPosition() As Integer
    ///      Get
    ///          ' Since the ArrayList doesn't support the concept of a current item position
    ///          ' we just return 0
    ///          Return 0
    ///      End Get
    ///  End Property
    /// 
    ///  Public Overrides Function Contains(ByVal item As Object) As Boolean
    ///      Return view.Contains(item)
    ///  End Function
    /// 
    ///  Protected Overrides Sub DoRefresh()
    ///      ' empty method since the ArrayList version does not support refresh logic
    ///  End Sub
    /// 
    ///  Public Overrides Function IndexOf(ByVal item As Object) As Integer
    ///      Return view.IndexOf(item)
    ///  End Function
    /// 
    ///  Public Overrides Function FindIndex(ByVal startIndex As Integer, ByVal count As Integer, ByVal match As Predicate) As Integer
    ///      ' The ArrayList class does not expose a findindex function so if we find something
    ///      ' we'll return that otherwise we'll return -1
    ///      Dim realEnd As Integer = startIndex + Count
    ///      Dim i As Integer
    /// 
    ///      For i = startIndex To realEnd
    ///          If match(view(i)) Then
    ///              ' A match was found, return the index
    ///              Return i
    ///          End If
    ///      Next
    /// 
    ///      Return -1
    ///  End Function
    /// 
    /// 
    ///  Public Overrides Function FindLastIndex(ByVal match As Predicate) As Integer
    ///      ' The ArrayList class does not expose a findlastindex function so if we find something
    ///      ' we'll return that otherwise we'll return -1
    ///      Dim i As Integer
    /// 
    ///      For i = (Count - 1) To 0 Step -1
    ///          If match(view(i)) Then
    ///              ' A match was found, return the index
    ///              Return i
    ///          End If
    ///      Next
    /// 
    ///      Return -1
    ///  End Function
    /// 
    /// 
    ///  Public Overrides Function MoveCurrentToPosition(ByVal position As Integer) As Boolean
    ///      ' The ArrayList doesn't support the concept of a current item so we'll just pretend to
    ///      ' move and return true
    ///      Return True
    ///  End Function
    /// 
    /// 
    ///  Public Overrides ReadOnly Property SourceCollection() As System.Collections.IEnumerable
    ///      Get
    ///          Return view
    ///      End Get
    ///  End Property
    /// End Class
    /// </code>
    /// </example>
    public abstract class CollectionViewBase : IIndexedCollectionView, ICollectionView, IEnumerable, INotifyCollectionChanged, INotifyCollectionChanging, IDisableEvents, INotifyPropertyChanged
    {
        /// <summary>
        /// Views built from the enumerator or filter code below share this one logger.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Implementors should provide a suitable count of items in the view that is exposed
        /// </summary>
        /// <value>The count of items in the collection</value>
        public abstract int Count { get; }
        public abstract object CurrentItem { get; }
        public abstract int CurrentPosition { get; }
        public abstract int IndexOf(object item);
        public abstract int FindIndex(int startIndex, int count, Predicate<object> match);
        public abstract int FindLastIndex(Predicate<object> match);
        public abstract bool MoveCurrentToPosition(int position);

        public event EventHandler CurrentChanged;
        public event CurrentChangingEventHandler CurrentChanging;
        public event EventHandler<CollectionChangingEventArgs> CollectionChanging;

        protected abstract void DoRefresh();

        private int refreshDeferCount;
        private bool hasPendingRefreshRequests;

        /// <summary>
        /// Each instance counts as one deferral. Nested defers work: an inner Dispose calls Refresh
        /// while the count is still above zero, which only keeps the request pending, so DoRefresh
        /// runs once, at the outermost Dispose. Dispose each instance exactly once, or the count
        /// drifts.
        /// </summary>
        private class RefreshController : IDisposable
        {
            private CollectionViewBase collectionView;

            public RefreshController(CollectionViewBase collectionView)
            {
                this.collectionView = collectionView;
                collectionView.refreshDeferCount++;
            }
            #region IDisposable Members

            public void Dispose()
            {
                collectionView.refreshDeferCount--;

                if (collectionView.hasPendingRefreshRequests)
                {
                    collectionView.Refresh();
                }
            }
            #endregion
        }

        public CollectionViewBase()
        {
            refreshDeferCount = 0;

        }
        public Dictionary<string, FilterBase> FiltersDictionary { get; private set; }
        
        public int FindIndex(Predicate<object> match)
        {
            return this.FindIndex(0, Count, match);
        }
        public int FindIndex(int startIndex, Predicate<object> match)
        {
            return FindIndex(startIndex, Count - startIndex, match);
        }

        /// <summary>
        /// Each call rebuilds the dictionary from the NextFilter chain. Two filters of the same
        /// kind in one chain make Dictionary.Add throw ArgumentException, and filter types not
        /// listed in AddFilterToDictionary are left out. If the chain yields no entries, First() in
        /// the Filter delegate throws when the filter runs.
        /// </summary>
        public virtual void SetFilter(FilterBase filterBase)
        {
            FiltersDictionary=new Dictionary<string, FilterBase>();

            InitializeDictionary(filterBase);

            Filter = delegate(object x){ return FiltersDictionary.First().Value.Accept(x); };

            if (FiltersDictionary != null)
            {
                foreach (KeyValuePair<string, FilterBase> pair in FiltersDictionary)
                {
                    pair.Value.PropertyChanged += Filter_PropertyChanged;
                }
            }
        }


        /// <summary>
        /// Every item in SourceCollection must be a HierarchyItemView, or the cast throws
        /// InvalidCastException. Flags are cleared before RefreshView so the refreshed view starts
        /// with no item marked modified.
        /// </summary>
        protected virtual void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var item in SourceCollection)
            {
                ((HierarchyItemView)item).IsModified = false;
            }

            RefreshView();
        }

        /// <summary>
        /// Base does nothing; subclasses supply the filter-driven refresh.
        /// </summary>
        public virtual void RefreshView()
        {
            //to be overriden by inheriting class
        }

        /// <summary>
        /// Nesting counter: each DisableEvents must be matched by one EnableEvents, and events fire
        /// only when it is back at exactly zero.
        /// </summary>
        private int disableEventsCount
        {
            get;
            set;
        }

        public bool CanRaiseEvents
        {
            get { return disableEventsCount == 0; }
        }

        public void EnableEvents()
        {
            disableEventsCount--;
        }

        public void DisableEvents()
        {
            disableEventsCount++;
        }

        public virtual void UnregisterEventHandlers()
        {
            if (FiltersDictionary != null)
            {
                foreach (KeyValuePair<string, FilterBase> pair in FiltersDictionary)
                {
                    pair.Value.PropertyChanged -= Filter_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Indicates if the collection view supports filtering
        /// </summary>
        /// <value>true if the collection view supports filtering, false otherwise.</value>
        public virtual bool CanFilter { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Indicates if the collection view supports grouping
        /// </summary>
        /// <value>true if the collection view supports grouping, false otherwise.</value>
        public virtual bool CanGroup { get { return false; } }

        /// <summary>
        /// Indicates if the collection view supports sorting
        /// </summary>
        /// <value>true if the collection view supports sorting, false otherwise.</value>
        public virtual bool CanSort { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Checks to see if the view contains the specified item
        /// </summary>
        /// <param name="item">The item to check to locate in the view</param>
        /// <returns>true if the item is in the collection, false otherwise.</returns>
        public virtual bool Contains(object item) { throw new NotSupportedException(); }

        /// <summary>
        /// Provides the locale for the current view
        /// </summary>
        /// <value>The <see cref="CultureInfo"/> value corresponding to the current view's locale</value>
        public virtual CultureInfo Culture { get; set; }

        /// <summary>
        /// Defers refreshes until the returned IDisposable object is disposed
        /// </summary>
        public virtual IDisposable DeferRefresh()
        {
            // Use in a using block, so the deferral always ends and any refresh requested
            // meanwhile runs.
            return new RefreshController(this);
        }

        /// <summary>
        /// Provides a predicate which can control the inclusion of items in the current view
        /// </summary>
        /// <value>The <see cref="Predicate"/> delegate which controls item inclusion</value>
        public virtual Predicate<object> Filter { get; set; }

        /// <summary>
        /// Provides a collection of GroupDescription objects describing how the groups of this view are grouped
        /// </summary>
        /// <value>The ObservableCollection which contains GroupDescription objects</value>
        public virtual ObservableCollection<GroupDescription> GroupDescriptions { get { return null; } }

        /// <summary>
        /// Provides a read-only collection of groups based on the GroupDescription objects contained within the GroupDescriptions collection.
        /// </summary>
        /// <value>The ObservableReadOnlyCollection which contains the collection of groups</value>
        public virtual ReadOnlyObservableCollection<object> Groups { get { return null; } }

        /// <summary>
        /// Returns true if the current item position falls after the last item in the view
        /// </summary>
        /// <value>true if the current position falls after the last item in the view, false otherwise</value>
        public virtual bool IsCurrentAfterLast { get { return CurrentPosition >= Count; } }

        /// <summary>
        /// Returns true if the current item position falls before the first item in the view
        /// </summary>
        /// <value>true if the current position falls before the first item in the view, false otherwise</value>
        public virtual bool IsCurrentBeforeFirst { get { return CurrentPosition < 0; } }

        /// <summary>
        /// Indicates if there are any items in the collection view
        /// </summary>
        /// <value>true if there are any items in the view, false otherwise</value>
        public virtual bool IsEmpty { get { return Count == 0; } }

        /// <summary>
        /// Moves the current item position to the supplied item
        /// </summary>
        /// <param name="item">The item to move the current position to</param>
        /// <returns>true if the move succeeded, false otherwise</returns>
        public virtual bool MoveCurrentTo(object item)
        {
            // A null item maps to position -1, the same index IndexOf uses for "not found". If the
            // view already sits there, the result reports whether the current item is non-null.
            log.Debug(string.Format("Moving current to the position of item:{0}", item));

            // If we're not located on the item then
            // move to it
            int itemIndex = item == null ? -1 : IndexOf(item);
            if (itemIndex != CurrentPosition)
            { 
                return MoveCurrentToPosition(itemIndex);
            }

            // We're already on the item
            return CurrentItem != null;            
        }

        /// <summary>
        /// Attempts to move the current item position to the first item in the view
        /// </summary>
        /// <returns>true if the move succeeded, false otherwise</returns>
        public virtual bool MoveCurrentToFirst()
        {
            log.Debug("Moving current to first");
            // The Count check keeps an empty view from being asked for position 0.
            return Count > 0 && MoveCurrentToPosition(0);
        }

        /// <summary>
        /// Attempts to move the current item position to the last item in the view
        /// </summary>
        /// <returns>true if the move succeeded, false otherwise</returns>
        public virtual bool MoveCurrentToLast()
        {
            log.Debug("Moving current to last");
            return Count > 0 && MoveCurrentToPosition(Count - 1);
        }

        /// <summary>
        /// Attempts to move the current item position to the next item in the view
        /// </summary>
        /// <returns>true if the move succeeded, false otherwise</returns>
        public virtual bool MoveCurrentToNext()
        {
            log.Debug("Moving current to next");
            // Position Count itself is allowed, so the view can step to after-last. Example: Count
            // 3 at position 2 asks for 3.
            return CurrentPosition < Count && MoveCurrentToPosition(CurrentPosition + 1);
        }

        /// <summary>
        /// Attempts to move the current item position to the previous item in the view
        /// </summary>
        /// <returns>true if the move succeeded, false otherwise</returns>
        public virtual bool MoveCurrentToPrevious()
        {
            // Position -1 is allowed, so the view can step to before-first.
            return CurrentPosition > -1 && MoveCurrentToPosition(CurrentPosition - 1);
        }

        /// <summary>
        /// Refreshes or reprocesses the view
        /// </summary>
        public void Refresh()
        {
            // Example: with one DeferRefresh open the count is 1, so Refresh only sets the pending
            // flag. Disposing the deferral brings the count to 0 and calls this again, which runs
            // DoRefresh and clears the flag.
            if (refreshDeferCount == 0)
            {
                DoRefresh();
                hasPendingRefreshRequests = false;
            }
            else
            {
                hasPendingRefreshRequests = true;
            }
        }

        /// <summary>
        /// Provides a collection of SortDescription objects describing the sorting criteria for the collection view
        /// </summary>
        /// <value>The SortDescriptionCollection which describes the sorting criteria</value>
        public virtual SortDescriptionCollection SortDescriptions { get { return null; } }

        /// <summary>
        /// Gets an enumerator to the underlying collection
        /// </summary>
        /// <returns>An IEnumerator</returns>
        public virtual IEnumerator GetEnumerator() { throw new NotSupportedException(); }

        protected virtual void OnCurrentChanged()
        {
            if (CanRaiseEvents && CurrentChanged != null)
            {
                CurrentChanged(this, new EventArgs());
            }
        }

        protected virtual void OnCurrentChanging()
        {
            if (CanRaiseEvents)
            {
                // The args are created non-cancelable, so handlers cannot veto a change raised
                // through this overload.
                CurrentChangingEventArgs e = new CurrentChangingEventArgs(false);
                OnCurrentChanging(e);
            }
        }

        protected virtual void OnCurrentChanging(CurrentChangingEventArgs args)
        {
            if (CanRaiseEvents && this.CurrentChanging != null)
            {
                CurrentChanging(this, args);
            }
        }
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (CanRaiseEvents && CollectionChanged != null)
            {
                CollectionChanged(this, args);
            }
        }
        protected virtual void OnCollectionChanging(CollectionChangingEventArgs args)
        {
            if (CanRaiseEvents && CollectionChanging != null)
            {
                CollectionChanging(this, args);
            }
        }


        protected IDisposable EventsDisabler()
        {
            return new EventsSuppresser(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Unlike the collection and currency events, this one is not suppressed by DisableEvents.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public abstract IEnumerable SourceCollection { get; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void InitializeDictionary(FilterBase filter)
        {
            FilterBase curFilter = filter;

            while (curFilter != null)
            {
                AddFilterToDictionary(curFilter);

                curFilter = curFilter.NextFilter;
            }
        }
        
        /// <summary>
        /// Keys are fixed per filter type, so a view holds at most one filter of each kind.
        /// </summary>
        private void AddFilterToDictionary(FilterBase filter)
        {
            if (filter is SelectableItemFilter)
            {
                FiltersDictionary.Add("Selectable", filter);
            }
            else if (filter is HeaderFilter)
            {
                FiltersDictionary.Add("Header", filter);
            }
            else if (filter is CriteriaFilter)
            {
                FiltersDictionary.Add("Criteria", filter);
            }
            else if (filter is TextFilter)
            {
                FiltersDictionary.Add("Text", filter);
            }
        }
    }
}
