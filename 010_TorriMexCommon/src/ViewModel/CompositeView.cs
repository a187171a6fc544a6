/*
 * Presents several inner indexed collection views as one flat sequence, where composite indices
 * run through each inner view in list order. Every change of position goes through
 * MoveCurrentToPosition. It maps a composite index to an inner view and a local index, clears the
 * current item of every other inner view, and raises the changing and changed events itself.
 * Collection changes from inner views are re-raised with their indices shifted into composite
 * terms. An inner view that gains a current item becomes the current view, unless the suppression
 * counter is raised. Editing calls go to the current inner view only when it implements
 * IEditableCollectionView.
 */
namespace TorriMex.Common.ViewModel
{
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

  public class CompositeView : CollectionViewBase, IEditableCollectionView, IEnumerable, IDisposable
    {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Inner views in composite order; ViewModelsReadOnlyList wraps this same list, so Add and
    /// Remove show through it.
    /// </summary>
    private List<IIndexedCollectionView> viewModels;

    /// <summary>
    /// Current index in the total view
    /// </summary>
    private int currentPosition;

    /// <summary>
    /// Current index in the total view that our current view model sees
    /// </summary>
    private int positionInViewModel;

    /// <summary>
    /// Nesting counter raised by each InnerViewEventsSuppresser and lowered on its Dispose; while
    /// above zero, inner CurrentChanged events are dropped, so moves this class makes on inner
    /// views don't feed back into it.
    /// </summary>
    private int ignoreInnerViewsChanges;

    /// <summary>
    /// Index into viewModels of the inner view holding the current item; it starts at 0 and Remove
    /// clamps it to the last remaining view.
    /// </summary>
    protected int CurrentViewModelIndex;

    protected List<IIndexedCollectionView> ViewModels
    {
      get { return viewModels; }
    }

    /// <summary>
    /// Returns the amount of indices this composite view model has
    /// </summary>
    public int ViewModelsCount
    {
      get
      {
        if (viewModels == null)
        {
          return 0;
        }

        return viewModels.Count;
      }
    }

    public IIndexedCollectionView CurrentViewModel
    {
      get
      {
        if (viewModels == null || viewModels.Count <= 0)
        {
          return null;
        }

        return viewModels[CurrentViewModelIndex];
      }

      private set
      {
        // A view not in the list is ignored. A real change first moves the previous view to -1 so
        // that only one inner view holds a current item; the CurrentChanged this raises is ignored
        // by ViewModel_CurrentChanged because the position is -1.
        int newViewModelIndex = value == null ? -1 : viewModels.IndexOf(value);
        if (newViewModelIndex != CurrentViewModelIndex)
        {
          if (newViewModelIndex >= 0 || value == null)
          {
            if (CurrentViewModel != null)
            {
              CurrentViewModel.MoveCurrentToPosition(-1);
            }

            CurrentViewModelIndex = newViewModelIndex;
          }
        }
      }
    }

    private IEditableCollectionView CurrentEditableViewModel
    {
      get
      {
        // Null whenever the current inner view is not editable, which turns every editing member
        // below into a no-op.
        if (viewModels == null || viewModels.Count <= 0 || !(viewModels[CurrentViewModelIndex] is IEditableCollectionView))
        {
          return null;
        }

        return (IEditableCollectionView)viewModels[CurrentViewModelIndex];
      }
    }

    /// <summary>
    /// Summed on every call, e.g. inner views of 3 and 5 items give 8.
    /// </summary>
    public override int Count
    {
      get
      {
        int res = 0;
        foreach (var viewModel in viewModels)
        {
          res += viewModel.Count;
        }

        return res;
      }
    }

    public ReadOnlyCollection<IIndexedCollectionView> ViewModelsReadOnlyList { get; private set; }

    protected bool IsIgnoringInnerViewsEvents
    {
      get
      {
        return ignoreInnerViewsChanges > 0;
      }
    }

    public CompositeView()
    {
      viewModels = new List<IIndexedCollectionView>();
      ViewModelsReadOnlyList = new ReadOnlyCollection<IIndexedCollectionView>(viewModels);
      CurrentViewModelIndex = 0;
      // -1 means no current item.
      currentPosition = -1;
    }

    /// <summary>
    /// Duplicates are ignored. The new view is appended, so its items take composite indices after
    /// all existing ones, and a Reset is raised instead of an Add event.
    /// </summary>
    public virtual void Add(IIndexedCollectionView viewModel)
    {
      if (viewModels.Contains(viewModel))
      {
        return;
      }

      viewModels.Add(viewModel);
      RegisterViewEvents(viewModel);
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Removal shifts the composite indices of all later views, hence the Reset. The current view
    /// index is clamped so it stays valid, e.g. removing the current last view of three leaves
    /// index 1.
    /// </summary>
    public void Remove(IIndexedCollectionView viewModel)
    {
      int index = viewModels.IndexOf(viewModel);
      if (index >= 0)
      {
        viewModels.RemoveAt(index);
        if (CurrentViewModelIndex >= viewModels.Count)
        {
          CurrentViewModelIndex = Math.Max(0, viewModels.Count - 1);
        }

        UnregisterViewEvents(viewModel);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
      }
    }

    /// <summary>
    /// Returns the first view in list order that contains the item, or null.
    /// </summary>
    public IIndexedCollectionView GetViewModel(object item)
    {
      foreach (var viewModel in viewModels)
      {
        if (viewModel.Contains(item))
        {
          return viewModel;
        }
      }

      return null;
    }

    public IIndexedCollectionView GetLastViewModel()
    {
      IIndexedCollectionView res = null;
      if (viewModels.Count > 0)
      {
        res = viewModels[viewModels.Count - 1];
      }

      return res;
    }

    /// <summary>
    /// The offset accumulates the counts of earlier views, e.g. with views of 3 and 5 items, an
    /// item at local index 2 of the second view gives 3 + 2 = 5. The first view containing the item
    /// wins.
    /// </summary>
    public override int IndexOf(object element)
    {
      int offset = 0;
      foreach (IIndexedCollectionView viewModel in viewModels)
      {
        int index = viewModel.IndexOf(element);
        if (index >= 0)
        {
          return offset + index;
        }

        offset += viewModel.Count;
      }

      return -1;
    }

    /// <summary>
    /// The composite start is converted to a view and local index, and res is rebased to that
    /// view's first composite index. Each view is then searched for what remains of count, and a
    /// hit is added as a local index. With views of 3 and 5 items, startIndex 1 and count 4: view 0
    /// is searched from 1 for 2 items; on a miss, view 1 is searched from 0 for 2 items with res 3,
    /// and a hit at 1 returns 4.
    /// </summary>
    public override int FindIndex(int startIndex, int count, Predicate<object> match)
    {
      int res = startIndex;
      int viewModelCount;
      // Works on a copy of the list taken before searching.
      IIndexedCollectionView[] viewModelsArray = ViewModelsReadOnlyList.ToArray();
      // A start index at or past Count finds no view and throws.
      if (!CompositeIndexToViewIndex(startIndex, out viewModelCount, out startIndex))
      {
        throw new ArgumentOutOfRangeException("startIndex");
      }

      res -= startIndex;
      for (; viewModelCount < viewModelsArray.Length && count > 0; ++viewModelCount)
      {
        IIndexedCollectionView viewModel = viewModelsArray[viewModelCount];
        var remaining = Math.Min(viewModel.Count - startIndex, count);
        int found = viewModel.FindIndex(startIndex, remaining, match);
        if (found >= 0)
        {
          res += found;
          return res;
        }

        // Second time round, we are searching from the beginning of the view
        startIndex = 0;
        count -= remaining;
        res += viewModel.Count;
      }

      return -1;
    }

    public override int FindLastIndex(Predicate<object> match)
    {
      return 0;
    }

    /// <summary>
    /// Counts through the items of each inner view's SourceCollection in order and returns null for
    /// an index that is never reached, including negative ones.
    /// </summary>
    public object GetItemAt(int requestedIndex)
    {
      int offset = 0;
      foreach (var viewModel in viewModels)
      {
        foreach (object item in viewModel.SourceCollection)
        {
          if (offset == requestedIndex)
          {
            return item;
          }

          offset++;
        }
      }

      return null;
    }

    public bool IsLastViewModel()
    {
      return CurrentViewModelIndex == ViewModelsCount - 1;
    }

    public bool IsLastViewModel(IIndexedCollectionView viewModel)
    {
      return ViewModelsCount > 0 && viewModels[ViewModelsCount - 1].Equals(viewModel);
    }

    /// <summary>
    /// Moves to the composite start of the next view. If that view is empty, the start maps to a
    /// later view, or equals Count at the end so no inner item becomes current and the result is
    /// false.
    /// </summary>
    public bool MoveToNextViewModel()
    {
      return (CurrentViewModelIndex + 1 < ViewModelsCount) && MoveCurrentToPosition(GetViewModelStartIndex(viewModels[CurrentViewModelIndex + 1]));
    }

    public bool MoveToPreviousViewModel()
    {
      return (CurrentViewModelIndex > 0) && MoveCurrentToPosition(GetViewModelStartIndex(viewModels[CurrentViewModelIndex - 1]));
    }

    /// <summary>
    /// Compares by reference. With counts 3, 0 and 5 the starts are 0, 3 and 3; an unknown view
    /// gives -1.
    /// </summary>
    protected int GetViewModelStartIndex(IIndexedCollectionView viewModel)
    {
      int viewModelsOffset = 0;
      foreach (var vm in viewModels)
      {
        if (vm == viewModel)
        {
          return viewModelsOffset;
        }

        viewModelsOffset += vm.Count;
      }

      return -1;
    }

    /// <summary>
    /// Subtracts each view's count until the index fits, e.g. counts 3, 0, 5 and index 4 give view
    /// 2, local 1. Returns false for an index at or past Count, with viewModelIndex equal to
    /// ViewModelsCount. An index of -1 maps to view 0, local -1, when any view exists.
    /// </summary>
    protected bool CompositeIndexToViewIndex(int compositeIndex, out int viewModelIndex, out int itemIndexInView)
    {
      viewModelIndex = 0;
      itemIndexInView = compositeIndex;
      while (viewModelIndex < ViewModelsCount)
      {
        int numItemsInView = viewModels[viewModelIndex].Count;
        if (itemIndexInView < numItemsInView)
        {
          return true;
        }

        itemIndexInView -= numItemsInView;
        ++viewModelIndex;
      }

      return false;
    }

    /// <summary>
    /// Accepts local indices up to Count inclusive so an end position can be shifted; anything else
    /// gives -1.
    /// </summary>
    protected int ViewIndexToCompositeIndex(IIndexedCollectionView viewModel, int viewIntrinsicIndex)
    {
      if (viewIntrinsicIndex < 0 || viewIntrinsicIndex > viewModel.Count)
      {
        return -1;
      }

      return GetViewModelStartIndex(viewModel) + viewIntrinsicIndex;
    }

    /// <summary>
    /// Each view is cast to T, so a view of another type throws InvalidCastException.
    /// </summary>
    protected void ForEachView<T>(Action<T> callback)
      where T : IIndexedCollectionView
    {
      foreach (var view in viewModels)
      {
        T t = (T)view;
        callback(t);
      }
    }

    protected virtual void RegisterViewEvents(IIndexedCollectionView viewModel)
    {
      // CollectionChanging is subscribed only for views that raise it; the other two events are
      // required of every inner view.
      if (viewModel is INotifyCollectionChanging)
      {
        ((INotifyCollectionChanging)viewModel).CollectionChanging += ViewModel_CollectionChanging;
      }

      viewModel.CollectionChanged += ViewModel_CollectionChanged;
      viewModel.CurrentChanged += ViewModel_CurrentChanged;
    }

    protected virtual void UnregisterViewEvents(IIndexedCollectionView viewModel)
    {
      if (viewModel is INotifyCollectionChanging)
      {
        ((INotifyCollectionChanging)viewModel).CollectionChanging -= ViewModel_CollectionChanging;
      }

      viewModel.CollectionChanged -= ViewModel_CollectionChanged;
      viewModel.CurrentChanged -= ViewModel_CurrentChanged;
    }

    /// <summary>
    /// Also makes inner CollectionViewBase views drop their own handlers; the views themselves stay
    /// in the list.
    /// </summary>
    public override void UnregisterEventHandlers()
    {
      base.UnregisterEventHandlers();

      // We will unregister from viewModels
      foreach (var viewModel in ViewModelsReadOnlyList)
      {
        UnregisterViewEvents(viewModel);
        if (viewModel is CollectionViewBase)
        {
          ((CollectionViewBase)viewModel).UnregisterEventHandlers();
        }
      }
    }

    /// <summary>
    /// Indices are shifted by the sender's composite start, computed from the counts at the time of
    /// the event, e.g. an Add at local 0 in a view after a 3-item view is re-raised at 3. Actions
    /// not listed pass through with the original args.
    /// </summary>
    protected void ViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
    {
      NotifyCollectionChangedEventArgs newArgs = args;
      IIndexedCollectionView vm = (IIndexedCollectionView)sender;

      switch (args.Action)
      {
        case NotifyCollectionChangedAction.Add:
        newArgs = new NotifyCollectionChangedEventArgs(
                args.Action,
                args.NewItems,
                ViewIndexToCompositeIndex(vm, args.NewStartingIndex));
        break;

        case NotifyCollectionChangedAction.Move:
        newArgs = new NotifyCollectionChangedEventArgs(
                args.Action,
                args.NewItems,
                ViewIndexToCompositeIndex(vm, args.NewStartingIndex),
                ViewIndexToCompositeIndex(vm, args.OldStartingIndex));
        break;

        case NotifyCollectionChangedAction.Remove:
        newArgs = new NotifyCollectionChangedEventArgs(
                args.Action,
                args.OldItems,
                ViewIndexToCompositeIndex(vm, args.OldStartingIndex));
        break;

        case NotifyCollectionChangedAction.Replace:
        newArgs = new NotifyCollectionChangedEventArgs(
                args.Action,
                args.NewItems,
                args.OldItems,
                ViewIndexToCompositeIndex(vm, args.NewStartingIndex));
        break;

        case NotifyCollectionChangedAction.Reset:
        newArgs = new NotifyCollectionChangedEventArgs(args.Action);
        break;
      }

      OnCollectionChanged(newArgs);
    }

    /// <summary>
    /// Passed on unchanged; its indices are not translated.
    /// </summary>
    protected void ViewModel_CollectionChanging(object sender, CollectionChangingEventArgs args)
    {
      OnCollectionChanging(args);
    }

    /// <summary>
    /// A view moving to -1 is ignored, so only a view gaining a current item, outside this class's
    /// own moves, becomes current and has the composite position recomputed.
    /// </summary>
    private void ViewModel_CurrentChanged(object sender, EventArgs e)
    {
      if (IsIgnoringInnerViewsEvents)
      {
        return;
      }

      if (((IIndexedCollectionView)sender).CurrentPosition >= 0)
      {
        CurrentViewModel = (IIndexedCollectionView)sender;
        RecalculateCurrentPosition();
      }
    }

    /// <summary>
    /// Runs inside the base class's EventsDisabler scope. The new position is the current item's
    /// composite index. With no current item but an earlier position it goes past the end to Count;
    /// otherwise it goes to -1.
    /// </summary>
    protected void RecalculateCurrentPosition()
    {
      using (EventsDisabler())
      {
        int position = -1;
        if (CurrentItem != null)
        {
          position = IndexOf(CurrentItem);
        }
        else if (currentPosition > -1)
        {
          position = Count;
        }

        // The reason behind MoveCurrentToPosition rather than
        // simply setting the currentPosition is to insure all
        // the events and invariants (e.g. IsCurrentAfterLast == false)
        // are checked properly
        MoveCurrentToPosition(position);
      }
    }

    /// <summary>
    /// Meant for a using block; nested scopes work because the counter only returns to zero when
    /// the outermost one is disposed.
    /// </summary>
    protected IDisposable IgnoreInnerViewEvents()
    {
      return new InnerViewEventsSuppresser(this);
    }

    private class InnerViewEventsSuppresser : IDisposable
    {
      private CompositeView view;

      public InnerViewEventsSuppresser(CompositeView view)
      {
        this.view = view;
        view.ignoreInnerViewsChanges++;
      }

      public void Dispose()
      {
        // Never lowers the counter below zero.
        if (view.ignoreInnerViewsChanges > 0)
        {
          view.ignoreInnerViewsChanges--;
        }
      }
    }

    public override bool CanFilter
    {
      get
      {
        return false;
      }
    }

    public override bool CanGroup
    {
      get
      {
        return false;
      }
    }

    public override bool CanSort
    {
      get
      {
        return false;
      }
    }

    public override bool Contains(object item)
    {
      for (int i = 0; i < ViewModelsCount; i++)
      {
        if (viewModels[i].Contains(item))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Reads and writes the first inner view only; with no views the list indexer throws.
    /// </summary>
    public override CultureInfo Culture
    {
      get
      {
        return viewModels[0].Culture;
      }

      set
      {
        viewModels[0].Culture = value;
      }
    }

    public override object CurrentItem
    {
      get
      {
        if (CurrentViewModel == null)
        {
          return null;
        }

        return CurrentViewModel.CurrentItem;
      }
    }

    public override int CurrentPosition
    {
      get
      {
        return currentPosition;
      }
    }

    /// <summary>
    /// Defers only the current inner view, and fails when there are no views.
    /// </summary>
    public override IDisposable DeferRefresh()
    {
      return CurrentViewModel.DeferRefresh();
    }

    public override ObservableCollection<GroupDescription> GroupDescriptions
    {
      get
      {
        return viewModels[0].GroupDescriptions;
      }
    }

    public override ReadOnlyObservableCollection<object> Groups
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// True when there are no views.
    /// </summary>
    public override bool IsEmpty
    {
      get
      {
        for (int i = 0; i < ViewModelsCount; i++)
        {
          if (!viewModels[i].IsEmpty)
          {
            return false;
          }
        }

        return true;
      }
    }

    /// <summary>
    /// Valid positions run from -1 to Count inclusive, e.g. -1 through 8 for 8 items. The using
    /// scope keeps the inner moves below from re-entering through ViewModel_CurrentChanged.
    /// </summary>
    public override bool MoveCurrentToPosition(int position)
    {
      log.Debug($"Moving current to position {position}");
      using (IgnoreInnerViewEvents())
      {
        int count = Count;
        if (position < -1 || position > count)
        {
          throw new ArgumentOutOfRangeException();
        }

        // Same in-range position, and the inner view still agrees: nothing changes and no events
        // are raised.
        if (position != -1 &&
            position != count &&
            currentPosition == position &&
            positionInViewModel == CurrentViewModel.CurrentPosition)
        {
          return true;
        }

        int viewModelIndex;
        int itemIndexInView;
        // The result is ignored. Position Count yields viewModelIndex equal to ViewModelsCount, so
        // no inner view is moved below.
        CompositeIndexToViewIndex(position, out viewModelIndex, out itemIndexInView);

        var currentChangingArgs = new CurrentChangingEventArgs(true);
        // Raised before any inner view is touched, so a cancel leaves all state unchanged.
        OnCurrentChanging(currentChangingArgs);
        if (currentChangingArgs.Cancel)
        {
          return false;
        }

        // Clears every other view so that only the target view holds a current item.
        for (int i = 0; i < ViewModelsCount; i++)
        {
          if (i != viewModelIndex)
          {
            viewModels[i].MoveCurrentToPosition(-1);
          }
        }

        bool res = false;
        // Stored even if the inner move then fails.
        currentPosition = position;

        // If the whole view is empty, we may be called with position -1
        if (viewModelIndex < ViewModelsCount)
        {
          CurrentViewModelIndex = viewModelIndex;
          // For position Count this is skipped and res stays false.
          res = viewModels[viewModelIndex].MoveCurrentToPosition(itemIndexInView);
          positionInViewModel = itemIndexInView;
        }

        OnCurrentChanged();
        return res;
      }
    }

    /// <summary>
    /// Refreshes each inner view in list order.
    /// </summary>
    protected override void DoRefresh()
    {
      for (int i = 0; i < ViewModelsCount; i++)
      {
        viewModels[i].Refresh();
      }
    }

    public override SortDescriptionCollection SortDescriptions
    {
      get
      {
        return viewModels[0].SortDescriptions;
      }
    }

    public override IEnumerable SourceCollection
    {
      get
      {
        // Enumerating the source gives the composite enumeration itself.
        return this;
      }
    }

    public override IEnumerator GetEnumerator()
    {
      // Enumerates a copy of the view list taken at the time of the call.
      return new CompositeEnumerator(ViewModelsReadOnlyList.ToArray());
    }

    #region IEditableCollectionView

    public object AddNew()
    {
      throw new NotSupportedException();
    }

    public virtual bool CanAddNew
    {
      get { return false; }
    }

    /// <summary>
    /// Reported true even when the current view is not editable; the calls then do nothing.
    /// </summary>
    public virtual bool CanCancelEdit
    {
      get { return true; }
    }

    public virtual bool CanRemove
    {
      get { return true; }
    }

    public virtual void CancelEdit()
    {
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.CancelEdit();
      }
    }

    public virtual void CancelNew()
    {
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.CancelNew();
      }
    }

    public virtual void CommitEdit()
    {
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.CommitEdit();
      }
    }

    public virtual void CommitNew()
    {
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.CommitNew();
      }
    }

    public virtual object CurrentAddItem
    {
      get
      {
        if (CurrentEditableViewModel != null)
        {
          return CurrentEditableViewModel.CurrentAddItem;
        }

        return null;
      }
    }

    public virtual object CurrentEditItem
    {
      get
      {
        if (CurrentEditableViewModel != null)
        {
          return CurrentEditableViewModel.CurrentEditItem;
        }

        return null;
      }
    }

    public virtual void EditItem(object item)
    {
      log.Debug($"Edit item: {item}");
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.EditItem(item);
      }
    }

    public virtual bool IsAddingNew
    {
      get
      {
        return CurrentEditableViewModel != null && CurrentEditableViewModel.IsAddingNew;
      }
    }

    public virtual bool IsEditingItem
    {
      get
      {
        return CurrentEditableViewModel != null && CurrentEditableViewModel.IsEditingItem;
      }
    }

    public virtual NewItemPlaceholderPosition NewItemPlaceholderPosition
    {
      get
      {
        if (CurrentEditableViewModel != null)
        {
          return CurrentEditableViewModel.NewItemPlaceholderPosition;
        }

        return NewItemPlaceholderPosition.None;
      }

      set
      {
        if (CurrentEditableViewModel != null)
        {
          CurrentEditableViewModel.NewItemPlaceholderPosition = value;
        }
      }
    }

    /// <summary>
    /// Acts on the current inner view only, even when the item lies in another view.
    /// </summary>
    public virtual void Remove(object item)
    {
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.Remove(item);
      }
    }

    /// <summary>
    /// The index is passed unchanged, so the current inner view treats it as its own local index,
    /// not a composite one.
    /// </summary>
    public virtual void RemoveAt(int index)
    {
      if (CurrentEditableViewModel != null)
      {
        CurrentEditableViewModel.RemoveAt(index);
      }
    }

    #endregion

    /// <summary>
    /// Disposes inner views that implement IDisposable; they remain in the list and stay
    /// subscribed.
    /// </summary>
    public void Dispose()
    {
      foreach (IIndexedCollectionView viewModel in viewModels)
      {
        if (viewModel is IDisposable)
        {
          ((IDisposable)viewModel).Dispose();
        }
      }
    }
  }
}
