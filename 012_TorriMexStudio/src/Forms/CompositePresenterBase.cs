using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using com.torrimex.controls;
using log4net;
using log4net.Core;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using UIUtils = TorriMex.Common.Controls.UIUtils;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// A presenter that contains several PresenterBase objects. It exposes methods for extending the list of inner presenters
    /// and navigating through them.
    /// </summary>
    /// <remarks>
    /// For example: TabPresenter is a CompositePresenterBase containing several TabPagePresenters.
    /// Each PresenterInfo contains a title and a presenter that may be created lazily. This allows the CompositePresenterBase to be presented
    /// when no presenters exist and during navigation create presenters as needed by the navigation experience.
    /// 
    /// Moving between presenters is done using the methods: MoveToPresenter() and MoveToPresenterOf().
    /// </remarks>
    public class CompositePresenterBase : PresenterBase, IPersistDocData, IDisposable
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Represents a single item within the collection. The PresenterInfo is created before the actual presenter so that
        /// the title is available (for example in CompositView.TitleCollection) during lazy creation of the presenter.
        /// </summary>
        public class PresenterInfo : INotifyPropertyChanged
        {            
            private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            private IPresenter presenter;
            //A free context that is associated with the presenter as a whole.
            public object Context;
            private Visibility visibility;

            /// <summary>
            /// The title of the PresenterInfo. It is displayed in the Navigator view in CompositeView.
            /// </summary>
            public object Title { get; set; }

            /// <summary>
            /// A presenter factory that can be used by CreatePresenter. May be null when presenter is not null.
            /// </summary>
            public IPresenterFactory CompositePresenterFactory { get; set; }

            /// <summary>
            /// Gets/Sets the presenter. May be null at this point (e.g. lazy creation).
            /// The CreatePresenter() method will create the presenter using the CompositePresenterFactory.
            /// </summary>
			public IPresenter Presenter
			{
				get { return presenter; }
				set
				{
				    // Assigning the same instance again does nothing, so the focus scope is not
				    // reset and no PropertyChanged is raised.
				    if (value != presenter)
					{
					    presenter = value;
                        // The content is cast to UIElement, so every presenter's content must be a
                        // UIElement. Making it its own focus scope lets ActivateCurrentPresenter
                        // return focus to the element last focused inside it.
                        if (presenter != null)
                        {
                            ((UIElement)presenter.PresenterContent).SetValue(EnhancedFocusScope.IsEnhancedFocusScopeProperty, true);
                        }
                        OnPropertyChanged("Presenter");
				    }
				}
			}

            /// <summary>
            /// Null while the presenter is still to be created lazily, and also when its content is
            /// not a PresenterBase.
            /// </summary>
            public PresenterBase PresenterContent
            {
                get
                {
                    if (Presenter == null)
                    {
                        return null;
                    }
                    return Presenter.PresenterContent as PresenterBase;
                }
            }

            public Visibility Visibility
            {
                get
                {
                    return visibility;
                }
                set
                {
                    visibility = value;
                    OnPropertyChanged("Visibility");
                }
            }

            #region Loading/Unloading
            /// <summary>
            /// Creates a presenter if the Presenter property still doesn't have a presenter instance.
            /// </summary>
            public void CreatePresenterIfNeeded()
            {
                // This is the only creation path that tolerates a missing factory. CreatePresenter
                // itself needs CompositePresenterFactory to be set.
                if (Presenter == null && CompositePresenterFactory != null)
                {
                    CreatePresenter();
                }
            }
            /// <summary>
            /// Creates a presenter and assigns it to the Presenter property.
            /// </summary>
            public void CreatePresenter()
            {
                log.InfoFormat("Creating new presenter using factory  {0} ", CompositePresenterFactory);
                Presenter = CompositePresenterFactory.CreatePresenter();
                // A newly created presenter gets the read-only mode applied at once, before it is
                // ever shown.
                if ((PresenterBase)Presenter.RealPresenter != null)
                {
                    ((PresenterBase)Presenter.RealPresenter).ApplyReadOnlyMode();
                }
            }

            /// <summary>
            /// Clear only detaches the content's event handlers. The Presenter reference is kept
            /// and nothing is disposed.
            /// </summary>
            public void Clear()
            {
                if (Presenter != null)
                {
                    PresenterContent.UnregisterEventHandlers();
                }
            }
            #endregion

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion
        }

        /// <summary>
        /// Backing store of PresenterInfos.
        /// </summary>
        protected ObservableCollection<PresenterInfo> presenters;
        private  IPresenter oldPresenter;

        /// <summary>
        /// Raised when the current item of the presenters view is about to change.
        /// </summary>
        public event EventHandler<CurrentChangingEventArgs> CurrentChanging;

        /// <summary>
        /// Raised after the current presenter has changed.
        /// </summary>
        public event EventHandler CurrentPresenterChanged;

        /// <summary>
        /// A view on the collection of PresenterInfos. Used for moving between the presenters 
        /// (managing the current item).
        /// </summary>
        protected ListCollectionView PresentersView { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CompositePresenterBase()
        {
            presenters = new ObservableCollection<PresenterInfo>();
            // The view tracks the current item over the collection. Its handlers are attached here
            // so that the first time an item becomes current, its presenter is created lazily.
            PresentersView = new ListCollectionView(presenters);
            RegisterEventHandlers();
        }
        
        private void RegisterEventHandlers()
        {
            PresentersView.CurrentChanging += presentersView_CurrentChanging;
            PresentersView.CurrentChanged +=  presentersView_CurrentChanged;
        }

        /// <summary>
        /// After this runs, PresentersView and presenters are null and CurrentPresenter returns
        /// null. The null check makes a second call do nothing.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            if (PresentersView != null)
            {
                PresentersView.CurrentChanging -= presentersView_CurrentChanging;
                PresentersView.CurrentChanged -= presentersView_CurrentChanged;
                base.UnregisterEventHandlers();
                foreach (PresenterInfo presenterInfo in presenters)
                {
                    if (presenterInfo.Presenter != null)
                    {
                        presenterInfo.PresenterContent.UnregisterEventHandlers();
                    }
                }
                PresentersView = null;
                presenters = null;
            }
        }        

        /// <summary>
        /// Returns the selected items of the current presenter.
        /// </summary>
		public override IList SelectedItems
        {
            get
            {
                if (CurrentPresenter == null)
                {
                    // A new empty list is returned rather than null, so callers can always
                    // enumerate the result.
                    return new List<object>();
                }
				return CurrentPresenter.SelectedItems;
            }
        }

        /// <summary>
        /// Called when the interior presenter inside the collection is about to be changed.
        /// Called by the PresentersView.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void presentersView_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            log.DebugLogMethod(sender, e);
            log.DebugFormat("this = {0}", this);
            // Outside handlers see the change first, with the same event args, before the current
            // presenter is asked to deactivate.
            if (CurrentChanging != null)
            {
                CurrentChanging(this, e);
            }
            // The outgoing presenter is remembered so CurrentChanged can commit its edit or move
            // back to it.
            oldPresenter  = CurrentPresenter;            
            //Before changing to a new presenter we need to deactivate the current one.
            if (CurrentPresenter != null)
            {
                log.DebugFormat("Trying to deactivate presenter {0}", CurrentPresenter);
                // The current presenter is asked to deactivate only while this composite has
                // keyboard focus. Without focus the move always goes ahead.
                if (HasKeyboardFocus && !CurrentPresenter.Deactivate())
                {
                    log.InfoFormat("Failed deactivating presenter {0} --> Preventing focus shift.", CurrentPresenter);
                    e.Cancel = true;
                    // Cancelling keeps the current item unchanged. Derived views use
                    // CancelControlSelection to put their own selection (for example a tab header)
                    // back.
                    CancelControlSelection();
                }
            }            
        }

        /// <summary>
        /// Called when attempting to shift presenter failed and the move should be canceled.
        /// Derived classes may override this to implement the way to cancel shifting control selection.
        /// </summary>
        protected virtual void CancelControlSelection()
        {            
        }

        void presentersView_CurrentChanged(object sender, EventArgs e)
        {
            log.DebugLogMethod(sender, e);
            // The newly current item may have no presenter yet. It must exist before
            // CurrentPresenter is read below.
            CreateCurrentPresnterIfNeeded();            
            if (CurrentPresenter != null)
            {
                bool oldPresenterCanCommitEdit = true;
                //When the previous presenter was a list we should commit editing before we deactivate it.
                if (oldPresenter is ItemsPresenter)
                {
                    // The commit runs at once, but its result is only acted on inside the deferred
                    // call, and only when this composite has focus.
                    oldPresenterCanCommitEdit = ((ItemsPresenter) oldPresenter).CommitEdit();
                }
                //execute activation \ event after the current presenter was loaded 
                //since activation/event need all the presenter controls to set properly or for multi selection
                UIUtils.EnsureInvocationAfterLoad(CurrentPresenter, () =>
                                                                    {
                                                                        if (HasKeyboardFocus)
                                                                        {
                                                                            // A failed commit can only come from an
                                                                            // ItemsPresenter, so oldPresenter is never null on
                                                                            // that path. When activation fails and there was no
                                                                            // previous presenter, the new one is kept.
                                                                            if (!oldPresenterCanCommitEdit ||
                                                                                (!ActivateCurrentPresenter(true) &&
                                                                                 oldPresenter != null))
                                                                            {
                                                                                //Failed activating the new presenter --> Returing to the last presenter.
                                                                                //When both cannot be activated we bail out.
                                                                                log.DebugFormat(
                                                                                    "Failed moving to presenter {0}. Moving back to previous presenter.",
                                                                                    CurrentPresenter);
                                                                                // Moving back raises CurrentChanging and
                                                                                // CurrentChanged again, with the two presenters'
                                                                                // roles swapped. OnCurrentChanged below still runs
                                                                                // for this attempt.
                                                                                MoveToPresenter(oldPresenter.RealPresenter as PresenterBase);
                                                                            }                                                                                
                                                                        }
                                                                        OnCurrentChanged();
                                                                        if (SelectedItems != null)
                                                                        {
                                                                            OnSelectionChanged(SelectedItems);
                                                                        }
                                                                    });
            }
        }

        protected virtual void OnCurrentChanged()
        {
            if (CurrentPresenterChanged != null)
            {
                CurrentPresenterChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Creates the curent presenter if it requires to be created.
        /// </summary>
        public void CreateCurrentPresnterIfNeeded()
        {
            var info = (PresenterInfo) PresentersView.CurrentItem;
            // An item without a presenter is expected to have a factory by the time it becomes
            // current. Otherwise PresenterContent is null on the next line.
            if (info != null && info.Presenter == null)
            {
                info.CreatePresenterIfNeeded();
                // DataChanged events of lazily created presenters are hooked here. A nested
                // composite's current changes are raised again as this composite's
                // CurrentPresenterChanged.
                info.PresenterContent.PresenterDataChanged += CompositePresenterBase_PresenterDataChanged;
                if (info.Presenter.PresenterContent is CompositePresenterBase)
                {
                    ((CompositePresenterBase) info.Presenter.PresenterContent).CurrentPresenterChanged +=
                        PresenterInfo_CurrentChanged;
                }
            }
        }

        private void PresenterInfo_CurrentChanged(object sender, EventArgs e)
        {
            OnCurrentChanged();
        }

        /// <summary>
        /// Gets the current presenter based on the PresentersView's current item.
        /// </summary>
        public PresenterBase CurrentPresenter
        {
            get
            {
                if (PresentersView == null)
                {
                    return null;
                }

                if (PresentersView.CurrentItem == null)
                {   //May be nothing in the collection.
                    return null;
                }
                // Null while the current item's presenter has not been created yet.
                return ((PresenterInfo) PresentersView.CurrentItem).PresenterContent;
            }
        }

        /// <summary>
        /// Gets the IPresenter which is latest ancestor of the given element.
        /// For example: A currency editor inside a textbox within a DataView.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private IPresenter GetContainingPresenter(FrameworkElement element)
        {
            return UIUtils.GetAncestor<FrameworkElement>(element, v => v is IPresenter) as IPresenter;        
        }

        /// <summary>
        /// Moves to the presenter which contains the given element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool MoveToPresenterOf(FrameworkElement element)
        {
            // The element itself may be the presenter, in which case no ancestor lookup is needed.
            IPresenter presenter = element is IPresenter ? (IPresenter) element : GetContainingPresenter(element);
            if (presenter == null)
            {
                return false;
            }

            if (presenter == this)
            {                
                return true;
            }

            //Find the top level presenter - where a parent presenter is a CompositePresenterBase        
            IPresenter presenterParent = GetContainingPresenter((FrameworkElement) presenter);
            while (presenterParent != null && !(presenterParent is CompositePresenterBase))
            {
                presenter = presenterParent;
                presenterParent = GetContainingPresenter((FrameworkElement) presenter);
            } 

            if (presenterParent == null)
            {   
                return false;
            }
            var compPresenter = presenterParent as CompositePresenterBase;
            // The composite is then brought into view inside its own parent, recursively. The
            // result is true only if the chain reaches this composite; moves already made along
            // the way are not undone.
            if (!compPresenter.MoveToPresenter(presenter))
            {
                return false;
            }
            if (compPresenter == this)
            {                
                return true;
            }
            return MoveToPresenterOf(compPresenter);
        }

        /// <summary>
        /// Moves the active presenter to the collection item associated with the given presenter.
        /// </summary>
        /// <param name="presenter">The presenter belonging to the desired collection item.</param>
        public bool MoveToPresenter(IPresenter presenter)
        {
            log.DebugLogMethod(presenter);
            // Matches by reference against info.Presenter, not against its content.
            return MoveToPresenter(info => info.Presenter == presenter);
        }

        /// <summary>
        /// Moves to the presenter that matches the given title.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool MoveToPresenter(Object title)
        {
            // title must be non-null. It is compared with Equals against each info's title.
            return MoveToPresenter(info => title.Equals(info.Title));
        }

        /// <summary>
        /// Changes the active presenter to the first item which matches the predicate.
        /// </summary>
        /// <param name="match">The predicate selecting the desired collection item.</param>
        public bool MoveToPresenter(Predicate<PresenterInfo> match)
        {
            // The first match in collection order wins, and collapsed items are still eligible.
            PresenterInfo presenter = presenters.FirstOrDefault(x => match(x));
            if (presenter == null)
            {
                log.DebugFormat("Could not find presenter info within {0}, based on given predicate.", this);
                return false;
            }

            // Moving to the item that is already current raises no CurrentChanging or
            // CurrentChanged, so no deactivation or activation runs.
            if (!PresentersView.MoveCurrentTo(presenter))
            {
                log.DebugFormat("Failed moving to presenter {0} within {1}", presenter.Presenter, this);
                return false;
            }
            // A missing keyboard focus is only logged. The move still reports success.
            if (!presenter.PresenterContent.HasKeyboardFocus)
            {
                log.DebugFormat(
                    "Successfully moved to presenter {0}, but presenter did not get keyboard focus.", presenter.Presenter);
            }
            return true;
        }

        /// <summary>
        /// Creates (if required) a presenter info with the given title
        /// </summary>
        /// <param name="title"></param>
        /// <param name="factory"></param>
        public void SetPresenter(object title, IPresenterFactory factory)
        {
            // Infos with a null title are never matched here, so a new info is added for them.
            PresenterInfo presenterInfo = presenters.FirstOrDefault(info => info.Title != null && info.Title.Equals(title));
            if (presenterInfo == null)
            {
                presenterInfo = AddPresenter(title, null);
            }
            else
            {
                if (presenterInfo.Presenter != null)
                {
                    presenterInfo.PresenterContent.PresenterDataChanged -= CompositePresenterBase_PresenterDataChanged;
                }
                // The old presenter loses its handlers but is not disposed here.
                presenterInfo.Clear();
            }
            presenterInfo.CompositePresenterFactory = factory;
            //If this item is currently selected call Create in order to create the presenter.
            if (PresentersView.CurrentItem == presenterInfo)
            {
                presenterInfo.CreatePresenter();
                presenterInfo.PresenterContent.PresenterDataChanged += CompositePresenterBase_PresenterDataChanged;
            }
            else
            {   //This effectively clears the presenter, so that the next time it is selected the Setup will take place.            
                // Setting it to null makes CreateCurrentPresnterIfNeeded rebuild it and subscribe
                // to it the next time this item becomes current.
                presenterInfo.Presenter = null;
            }
        }

        /// <summary>
        /// Adds a presenter to the list wrapped in a presenter info.
        /// </summary>
        /// <param name="title">The title that will be given to the info</param>
        /// <param name="newPresenter">The new presenter of the info</param>
        public virtual PresenterInfo AddPresenter(object title, IPresenter newPresenter, int index = -1)
        {
            // Assigning Presenter in the initializer runs its setter, which marks the content as a
            // focus scope.
            var info = new PresenterInfo
                          {
                              Title =  title,
                              Presenter = newPresenter,
                              Visibility = Visibility.Visible
                          };
            
            // Any index other than -1 goes to Insert and must be between 0 and Count, or Insert
            // throws ArgumentOutOfRangeException.
            if (index == -1)
            {
                presenters.Add(info);
            }
            else
            {
                presenters.Insert(index, info);
            }

            var presenter = newPresenter as PresenterBase;
            if (presenter != null)
            {
                // Only a PresenterBase passed in directly is subscribed here. Lazily created
                // presenters are subscribed when they are created.
                presenter.PresenterDataChanged += CompositePresenterBase_PresenterDataChanged;
            }
            return info;
        }

        void CompositePresenterBase_PresenterDataChanged(object sender, DataChangeEventArgs e)
        {
            OnPresenterDataChanged(e);
        }


        /// <summary>
        /// Returns the presenter whom's title are equal to the given title, null if doesn't exists.
        /// </summary>
        /// <param name="title">Presenter title</param>
        public virtual PresenterBase GetPresenter(object title)
        {
            // When both titles are null, the info matches. An info with a null title never matches
            // a non-null title.
            PresenterInfo presenterInfo = presenters.FirstOrDefault(
                info => info.Title != null || title != null ? info.Title != null ? info.Title.Equals(title) : false : true);
            if (presenterInfo == null) return null;
            return presenterInfo.PresenterContent;
        }

        /// <summary>
        /// Logs a request to move keyboard focus to the current presenter.
        /// </summary>
        protected void MoveFocusToCurrentPresenter()
        {
            log.DebugFormat("Moving focus to current presenter {0}", CurrentPresenter);
        }

        /// <summary>
        /// Removes all PresenterInfos and clear all actual presenters.
        /// </summary>
        public virtual void ClearPresenters()
        {
            // Each presenter is unregistered and, if disposable, disposed before the list is
            // emptied.
            ForEachPresenter(p =>
            	{
					if (p.Presenter is PresenterBase)
					{
						((PresenterBase)p.Presenter).UnregisterEventHandlers();
					}
					if (p.Presenter is IDisposable)
					{
						((IDisposable)p.Presenter).Dispose();
					}
            	});
            presenters.Clear();
        }

        /// <summary>
        /// Remove a presenter from the collection tab pages.
        /// </summary>
        public virtual void RemovePresenter(PresenterBase presenterToRemove)
        {
            var presenter = presenters.FirstOrDefault(pi => pi.Presenter == presenterToRemove);
            if (presenter != null)
            {
                presenters.Remove(presenter);
            }
            
            // After the removal, the first remaining item is made current, whatever was current
            // before.
            if (presenters.Count > 0)
            {
                //Move to the first presenter in the list.
                MoveToPresenter(info => info == presenters[0]);
            }

            if (presenter != null)
            {
                presenter.Clear();
            }
            // This runs even when no info held presenterToRemove, so it must be non-null.
            presenterToRemove.PresenterDataChanged -= CompositePresenterBase_PresenterDataChanged;
        }

        public void ShowPresenter(PresenterBase presenter)
        {
            // The presenter is expected to belong to this collection. Both the info, which the
            // navigator shows, and the element itself are made visible.
            var presenterInfo = presenters.FirstOrDefault(pi => pi.Presenter == presenter);
            log.LogMessage(Level.Debug, "Showing presenter {0}.", presenter);
            presenterInfo.Visibility = Visibility.Visible;
            presenter.Visibility = Visibility.Visible;
            
            //Invalidate the current item to refresh the visibility of the current presenter.
            if (presenters.Count > 0)
            {
                //Move to the first visible presenter in the list.
                MoveToPresenter(presenters.FirstOrDefault(p => p.Visibility == Visibility.Visible).PresenterContent);
            }
        }

        public void HidePresenter(PresenterBase presenter)
        {
            var presenterInfo = presenters.FirstOrDefault(pi => pi.Presenter == presenter);
            log.LogMessage(Level.Debug, "Hiding presenter {0}.", presenter);
            presenterInfo.Visibility = Visibility.Collapsed;
            presenter.Visibility = Visibility.Collapsed;
            if (!presenters.Any(p => p.Visibility == Visibility.Visible))
            {
                return;
            }

            //Invalidate the current item to refresh the visibility of the current presenter.
            if (presenters.Count > 0)
            {
                //Move to the first visible presenter in the list.                
                MoveToPresenter(presenters.FirstOrDefault(p => p.Visibility == Visibility.Visible).PresenterContent);
            }
        }

        #region IEditPresenter Members

        public override bool CommitCurrentEdit()
        {
            if (CurrentPresenter != null)
            {
                return CurrentPresenter.CommitCurrentEdit();
            }

            return base.CommitCurrentEdit();
        }

        public override bool BeginEditOnCurrentEdit()
        {
            if (CurrentPresenter != null)
            {
                return CurrentPresenter.BeginEditOnCurrentEdit();
            }

            return base.BeginEditOnCurrentEdit();
        }

        public override bool IsEditing
        {
            get
            {
                if (CurrentPresenter == null)
                {
                    return false;
                }

                return CurrentPresenter.IsEditing;
            }            
        }
        #endregion

        /// <summary>
        /// Activates the current presenter - calls current sub presenter's ActivateCurrentPresenter() method.
        /// </summary>
        /// <param name="refreshSelectedItem"> True - presenter should refresh its selected item prior to becoming active</param>
        /// <returns></returns>
        protected virtual bool ActivateCurrentPresenter(bool refreshSelectedItem)
        {
            log.Debug("Activating the current presenter");
            if (CurrentPresenter == null)
            {
                log.Debug("Current presenter is null -- nothing to activate");
                return true;
            }

            // The selected item is refreshed only on navigation. Activate passes false.
            if(refreshSelectedItem)
                CurrentPresenter.RefreshSelectedItemBeforeActivate();
            bool res = CurrentPresenter.Activate();
            if (res)
            {
                log.Debug("Presenter was successfully activated.");
                if (IsKeyboardFocusWithin)
                {
                    log.Debug("Focus is within composite's area -- setting focus on active presenter");
                    // Invoke waits while the dispatcher first runs queued work at Render priority
                    // or above. This way focus is set once the content has been laid out.
                    Dispatcher.Invoke(new Action(() =>
                                                     {
                                                         // This restores the element last focused inside the
                                                         // presenter's focus scope. If that fails, the
                                                         // presenter itself gets focus.
                                                         if (!EnhancedFocusScope.SetFocusOnActiveElementInScope(
                                                             CurrentPresenter))
                                                         {
                                                             log.Debug("Failed restoring focus");
                                                             CurrentPresenter.Focus();
                                                         }
                                                     }), DispatcherPriority.Render);
                    return res;
                }
            }
            else
            {
                log.DebugFormat("Failed activating the presenter {0}", CurrentPresenter);
            }
            return res;
        }

        /// <summary>
        /// Activates the current presenter contained within this presenter.
        /// </summary>        
        public override bool Activate()
        {
            if (!base.Activate())
            {
                return false;
            }
            
            using (LoggingExtensions.Indent())
            {
                // The inner result is ignored. The composite reports active even if its current
                // presenter refuses.
                ActivateCurrentPresenter(false);
            }

            return true;
        }        

        /// <summary>
        /// Deactivates the current presenter - calls current sub presenter's Deactivate() method.
        /// </summary>        
        public override bool Deactivate()
        {
            using (LoggingExtensions.Indent())
            {
                if (CurrentPresenter != null)
                {
                    // If the current presenter refuses, the composite stays active and reports
                    // false.
                    if (!CurrentPresenter.Deactivate())
                        return false;
                }
            }

            IsActive = false; // Set IsActive directly to avoid Activate/Deactivate cycles
            return true;
        }

        /// <summary>
        /// Returns the all presenters that exist in the internal collection.
        /// </summary>
        public IEnumerable<PresenterBase> ExistingPresenters
        {
            // Only presenters already created are included. Lazily pending ones are skipped by
            // every forwarding member below.
            get { return presenters.Where(p => p.PresenterContent != null).Select(p => p.PresenterContent); }
        }

        public override void Update(object dataObject)
        {
            //Transfer the call to all the existing presenters 
            //rather than only the current one because we need them the be updated
            //because of expressions elsewhere.            
            foreach (PresenterBase presenter in ExistingPresenters)
            {
                // Update reaches only visible presenters, while Refresh goes to every existing
                // one.
                if (presenter != null && presenter.Visibility == Visibility.Visible)
                {
                    presenter.Update(dataObject);
                }
            }
        }

        /// <summary>
        /// Refreshes the display of the selected item of this presenter
        /// by forwarding the call to all the existing presenters in the presenter.
        /// </summary>
        public override void Refresh()
        {
            foreach (PresenterBase presenter in ExistingPresenters)
            {
                presenter.Refresh();
            }
        }

        /// <summary>
        /// This presenter blindly forwards the command to the current presenter
        /// </summary>
        /// <returns></returns>
        public override bool CanExec(CommandType command, IUIContext context)
        {
            if (CurrentPresenter != null)
            {
                log.LogMessage(Level.Finer, "Forwarding CanExec to presenter {0}.", CurrentPresenter);
                return CurrentPresenter.CanExec(command, context);
            }
            else
            {
                log.LogMessage(Level.Finer, "CurrentPresenter is null --> calling base.CanExec().");
                return base.CanExec(command, context);
            }
        }

        /// <summary>
        /// This presenter blindly forwards the command to the current presenter
        /// </summary>
        /// <param name="command"></param>
        public override void HandleCommand(CommandType command)
        {
            if (CurrentPresenter != null)
            {
                log.LogMessage(Level.Finer, "Forwarding HandleCommand to presenter {0}.", CurrentPresenter);
                CurrentPresenter.HandleCommand(command);
            }
            else
            {
                base.HandleCommand(command);
            }
        }

        /// <summary>
        /// This presenter blindly forwards IsCommandVisible to the current presenter
        /// </summary>
        /// <param name="command"></param>
        public override bool IsCommandVisible(CommandType command)
        {
            if (CurrentPresenter != null)
            {
                log.LogMessage(Level.Finer, "Forwarding IsCommandVisible to presenter {0}.", CurrentPresenter);
                return CurrentPresenter.IsCommandVisible(command);
            }
            else
            {
                log.LogMessage(Level.Finer, "CurrentPresenter is null --> calling base.IsCommandVisible()");
                return base.IsCommandVisible(command);
            }
        }

        #region IPersistDocData Members

        public override bool IsDocDataDirty()
        {
            // Presenters not yet created are never counted as dirty.
            foreach (PresenterBase p in ExistingPresenters)
            {
                if (p.IsDocDataDirty())
                {
                    return true;
                }
            }
            return false;
        }

        public override void ReloadDocData(bool isClosing)
        {
            foreach (PresenterBase presenter in ExistingPresenters)
            {
                presenter.ReloadDocData(isClosing);
            }
        }

        public override void SaveDocData(out int saveCanceled)
        {
            saveCanceled = 0;
            foreach (PresenterBase p in ExistingPresenters)
            {
                // The first presenter that cancels decides; saveCanceled is 0 when none cancels
                // or none exist.
                p.SaveDocData(out int presenterSaveCanceled);
                if (saveCanceled == 0)
                    saveCanceled = presenterSaveCanceled;
            }
        }

        protected void ForEachPresenter(Action<PresenterInfo> action)
        {
            foreach (PresenterInfo presenterInfo in presenters)
            {
                action(presenterInfo);
            }
        }
        #endregion

        public override void RefreshDisplayBindings(DataChangeEventArgs e)
        {
            ForEachPresenter(presenters =>
            	{
					if (presenters.Presenter != null)
					{
						presenters.PresenterContent.RefreshDisplayBindings(e);
					}
            	});
        }

        public override void OnClosing()
        {
            if (presenters == null)
            {
                return;
            }
            ForEachPresenter(p =>
            	{
					if (p.PresenterContent != null)
					{
						p.PresenterContent.OnClosing();
						p.PresenterContent.PresenterDataChanged -= CompositePresenterBase_PresenterDataChanged;
						//Dispose the presenter if it is disposable.
						if (p.Presenter is IDisposable)
						{
							((IDisposable)p.Presenter).Dispose();
						}
					}
            	});

            // The collection is empty afterwards. Dispose calls OnClosing, so a later call finds
            // nothing left to close.
            presenters.Clear();
        }

        public override IPresenter RealPresenter
        {
            get
            {
                // Goes through nested composites to the innermost current presenter. It is null
                // when nothing is current.
                if (CurrentPresenter == null)
                {
                    return null;
                }
                return CurrentPresenter.RealPresenter;
            }
        }

        public override void ApplyReadOnlyMode()
        {
			ForEachPresenter(p =>
				{
					if (p.PresenterContent != null)
					{
						p.PresenterContent.ApplyReadOnlyMode();
					}
				});
        }

		public virtual void Dispose()
		{
			//This ensures that all presenters and this one get disposed if they should be.
			OnClosing();
		}

        public override bool ClearBindings()
        {
            if (CurrentPresenter == null)
            {
                return base.ClearBindings();
            }
            return CurrentPresenter.ClearBindings();
        }
    }
}
