/*
 * Decides when the presenter's grid is put into edit mode, using small trigger objects that watch
 * the owner and start DataGrid.BeginEditCommand after a short dispatcher-timer delay. AttachTo
 * creates the timer and then waits for the owner to load before the subclass subscribes to its
 * events. Each event restarts the one timer. When the timer fires, the base class checks the
 * disable flag, the multi-selection, and the focus scope before sending the command. Detach stops
 * the timer and undoes every subscription, and it also runs on its own when the outermost
 * enclosing TabControl, or the owner if there is none, unloads. DisableTemporarily suspends edit
 * starts during a block of work and then rearms the timer.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using log4net;
using log4net.Core;
using TorriMex.Common;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Forms
{
	public partial class ItemsPresenter
	{
		#region Nested Types

		/// <summary>
		/// Rearms the timer on every current-item change and every row edit ending, so the row that
		/// becomes current goes back into edit mode. This requires Owner.ItemsControl to be a
		/// DataGrid.
		/// </summary>
		private class AlwaysBeginEditTrigger : BeginEditTriggerBase
		{
			/// <summary>
			/// Counts current-item changes since editing last went through the base checks.
			/// lastKnownChangeCount holds the count from the last postponement, so a tick with no
			/// new change goes on to begin editing.
			/// </summary>
			private int consecutiveCurrentChangedCount;
			private int lastKnownChangeCount;

			protected override void AttachToOwner()
			{
				Owner.ItemsControl.Items.CurrentChanged += Items_CurrentChanged;
				((DataGrid)Owner.ItemsControl).RowEditEnding += ItemsControl_RowEditEnding;
			}

			protected override void DetachFromOwner()
			{
				Owner.ItemsControl.Items.CurrentChanged -= Items_CurrentChanged;
				((DataGrid)Owner.ItemsControl).RowEditEnding -= ItemsControl_RowEditEnding;
			}

			protected override bool ExecuteBeginEditCommand()
			{
				// While KeyboardStateHelper.AnyKeyPressed is true and the current item has moved
				// since the last tick, editing is put off rather than started. For example,
				// holding an arrow key through 6 changes reschedules at 100 ms, and 3 changes
				// reschedules at 20 ms.
				if (KeyboardStateHelper.AnyKeyPressed() && lastKnownChangeCount < consecutiveCurrentChangedCount)
				{
					lastKnownChangeCount = consecutiveCurrentChangedCount;

					if (consecutiveCurrentChangedCount > 5)
					{
						StartBeginEditTimer(KeyUpWaitDuration);
					}
					else
					{
						StartBeginEditTimer(DefaultDelayToBeginEdit);
					}

					return false;
				}
				else
				{
					// Both counters are cleared once no key is held or no new change has arrived,
					// so the next burst of navigation starts counting from zero.
					lastKnownChangeCount = 0;
					consecutiveCurrentChangedCount = 0;
					return base.ExecuteBeginEditCommand();
				}
			}

			private void Items_CurrentChanged(object sender, EventArgs e)
			{
				consecutiveCurrentChangedCount++;
				StartBeginEditTimer();
			}

			private void ItemsControl_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
			{
				StartBeginEditTimer();
			}
		}

		/// <summary>
		/// Rearms the timer only when the view model raises AfterChange with an Add action. Edits,
		/// removals, and navigation never start editing.
		/// </summary>
		private class BeginEditOnNewItemTrigger : BeginEditTriggerBase
		{
			protected override void AttachToOwner()
			{
				Owner.MultipleElementManagerViewModel.AfterChange += OwnerViewModel_AfterChange;
			}

			protected override void DetachFromOwner()
			{
				Owner.MultipleElementManagerViewModel.AfterChange -= OwnerViewModel_AfterChange;
			}

			private void OwnerViewModel_AfterChange(object sender, CollectionChangeEventArgs e)
			{
				if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
				{
					StartBeginEditTimer();
				}
			}
		}

		private abstract class BeginEditTriggerBase
		{
			#region Constants

			protected static readonly TimeSpan DefaultDelayToBeginEdit = TimeSpan.FromMilliseconds(20);
			protected static readonly TimeSpan KeyUpWaitDuration = TimeSpan.FromMilliseconds(100);

			#endregion

			#region Members

			/// <summary>
			/// While this flag is set, StartBeginEditTimer and the tick do nothing.
			/// DisableTemporarily sets it for the life of the disposable it returns.
			/// </summary>
			private readonly AutoResetFlag disabled = new AutoResetFlag();

			private DispatcherTimer beginEditTimer;
			private bool isAttached;
			private FrameworkElement lifeCycleController;

			private RoutedEventHandler ownerLoadedHandler;

			#endregion

			#region Properties

			protected abstract void AttachToOwner();

			protected abstract void DetachFromOwner();

			protected ItemsPresenter Owner
			{
				get;
				private set;
			}

			#endregion

			#region Methods

			public void AttachTo(ItemsPresenter owner)
			{
				Owner = owner;

				// The timer is created on every AttachTo, before any event can call
				// StartBeginEditTimer. Input priority lets it run only after queued input has been
				// processed.
				beginEditTimer = new DispatcherTimer(DefaultDelayToBeginEdit, DispatcherPriority.Input, BeginEditTimer_Tick, Owner.Dispatcher);

				// Subscribing waits until the owner is loaded. The guard stops a second AttachTo
				// from queuing another load callback while one is pending or already attached.
				if (!isAttached && ownerLoadedHandler == null)
				{
					ownerLoadedHandler = UIUtils.EnsureInvocationAfterLoad(owner, () =>
					{
						AttachToOwner();
						isAttached = true;

						// Unloading the outermost TabControl ancestor detaches the trigger. This
						// means switching tabs inside it does not.
						lifeCycleController = GetLifeCycleControllingElement(Owner);
						lifeCycleController.Unloaded += Owner_Unloaded;
					});
				}
			}

			public void Detach()
			{
				beginEditTimer.Stop();
				// Cancels a load callback that has not run yet, so detaching before load cannot
				// attach later.
				UIUtils.CancelLoadedEventHandling(Owner, ref ownerLoadedHandler);

				if (isAttached)
				{
					DetachFromOwner();

					lifeCycleController.Unloaded -= Owner_Unloaded;
					lifeCycleController = null;
					isAttached = false;
				}

				Owner = null;
			}

			/// <summary>
			/// Disposing the result disposes the token from disabled.Set() and calls
			/// StartBeginEditTimer, so one edit attempt follows the suspended work.
			/// </summary>
			public virtual IDisposable DisableTemporarily()
			{
				return new JointDisposables(
					disabled.Set(),
					new DisposalActionCaller(StartBeginEditTimer)
				);
			}

			protected virtual bool ExecuteBeginEditCommand()
			{
				// Resets the interval so a 100 ms postponement does not carry over into later
				// default starts.
				beginEditTimer.Interval = DefaultDelayToBeginEdit;

				if (disabled.IsSet)
				{
					return false;
				}

				ItemsPresenter.log.Debug(@"Owner : " + Owner);

				if (Owner != null)
				{
					if (Owner.SelectedItemsForMultiSelection != null)
					{
						//if multiple rows are selected, do not enter edit mode.
						if (Owner.SelectedItemsForMultiSelection.Count > 1)
							return false;
						//If edit item is NOT current item, do not enter edit mode.
						else if (Owner.SelectedItemsForMultiSelection.Count == 1 && Owner.SelectedItemsForMultiSelection[0] != ((IHierarchyView)Owner.MultipleElementManagerViewModel).CurrentDataItem)
							return false;
					}

					//If the control that is about to enter edit mode
					//doesn't reside in the same focus scope as the control that had focus
					// edit mode should not be started (see issue #846891).
					DependencyObject currentScope = FocusManager.GetFocusScope(Owner);
					// With no keyboard focus, the scope is null, which never matches the owner's
					// scope, so editing is refused.
					DependencyObject keyboardFocusedElementScope = Keyboard.FocusedElement == null ? null : FocusManager.GetFocusScope((DependencyObject)Keyboard.FocusedElement);
					if (currentScope != keyboardFocusedElementScope)
					{
						return false;
					}

					if (DataGrid.BeginEditCommand.CanExecute(null, null))
					{
						DataGrid.BeginEditCommand.Execute(null, null);
					}

					// Reports whether the owner actually entered edit mode. It is false when the
					// command could not run or was vetoed by the owner's
					// BeginEditCommand_CanExecute.
					return Owner.IsEditing;
				}
				else
				{
					return false;
				}
			}

			protected void StartBeginEditTimer()
			{
				StartBeginEditTimer(DefaultDelayToBeginEdit);
			}

			protected void StartBeginEditTimer(TimeSpan interval)
			{
				// Stopping first restarts the countdown, so a burst of calls within the interval
				// gives a single tick after the last one.
				beginEditTimer.Stop();

				if (!disabled.IsSet)
				{
					beginEditTimer.Interval = interval;
					beginEditTimer.Start();
				}
			}

			private void BeginEditTimer_Tick(object sender, EventArgs args)
			{
				// The tick is one-shot. The timer runs again only when StartBeginEditTimer is
				// called.
				beginEditTimer.Stop();

				if (!disabled.IsSet)
				{
					ExecuteBeginEditCommand();
				}
			}

			/// <summary>
			/// Climbs recursively through nested TabControls and returns the outermost one, or the
			/// element itself when it has no TabControl ancestor.
			/// </summary>
			private FrameworkElement GetLifeCycleControllingElement(FrameworkElement element)
			{
				TabControl tabControl = UIUtils.GetAncestor<TabControl>(element);
				if (tabControl == null)
				{
					return element;
				}
				else
				{
					return GetLifeCycleControllingElement(tabControl);
				}
			}

			// None xaml event handlers

			private void Owner_Unloaded(object sender, RoutedEventArgs e)
			{
				Detach();
			}
			#endregion

		}
		#endregion
	}
}
