/*
 * Adapts a selection presenter for use as a dialog's content, and turns its selection and pick
 * events into a dialog result. The constructor subscribes to the presenter's events and builds the
 * Cancel, Select and optional Create buttons. The first item of each new selection is kept as the
 * dialog Data. An item pick invokes the dialog's default-button callback, and the Accept command
 * is routed to the pick command. Disposal unsubscribes from the presenter first, then disposes it
 * and releases it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Properties;
using System.Windows.Input;

namespace TorriMex.Studio.Forms
{
    public class SelectionDialogContentProvider : IDialogContentProvider, IDisposable
    {
        bool disposed = false;
        object selectedItem = null;
        Size preferredSize;

        public SelectionDialogContentProvider(INotifyNewSelection selectionContentPresenter)
            : this(selectionContentPresenter, false)
        {
        }

        public SelectionDialogContentProvider(INotifyNewSelection selectionContentPresenter, bool addCreateButton)
        {
            // The presenter is expected to be a PresenterBase control, because the read-only
            // checks and command checks below cast it to PresenterBase.
            ContentPresenter = selectionContentPresenter as Control;
            RegisterEventHandlers();

            ButtonsData = new List<DialogButtonData>();

            // The three buttons receive distinct values counting down from int.MaxValue - 1.
            // Cancel and Select dock right, and Create docks left.
            ButtonsData.Add(new DialogButtonData(int.MaxValue - 1, DockSide.Right, Studio.Properties.Resources.Cancel_s, 
                CommonCommands.CancelCommand, true, false, false));

            ButtonsData.Add(new DialogButtonData(int.MaxValue - 2, DockSide.Right, Studio.Properties.Resources.Select_s, 
                CommonCommands.PickItemCommand, false, true, false) {IsCommandBound = true});

            // Create is offered only when requested and the presenter is not in read-only mode.
            if (addCreateButton && !((PresenterBase)ContentPresenter).IsInReadOnlyMode)
                ButtonsData.Add(new DialogButtonData(int.MaxValue - 3, DockSide.Left, 
                    Studio.Properties.Resources.Create_s, CommonCommands.CreateItemCommand, false, false, false));

            Title = "Unset title";
        }

        ~SelectionDialogContentProvider()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs the dialog's default-button callback when the presenter reports a pick. Nothing
        /// happens if the dialog has not set that callback.
        /// </summary>
        void ContentPresenter_ItemPicked(object sender, ItemPickedEventArgs e)
        {
            if (CallDefaultButtonCommand != null)
            {
                CallDefaultButtonCommand();
            }
        }

        void ContentPresenter_SelectionChanged(object sender, NewSelectionEventArgs e)
        {
            // Only the first item is kept. An empty or null selection leaves the previously
            // selected item in place.
            if ((e.NewSelection != null) && (e.NewSelection.Count > 0))
            {
                selectedItem = e.NewSelection[0];
            }
        }

        #region IDialogContentProvider Members

        public List<DialogButtonData> ButtonsData { get; set; }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public Control ContentPresenter { get; private set; }

        public object Data
        {
            get { return selectedItem; }
        }

        public virtual Size PreferredSize
        {
            get
            {
                // A PickListWithDescription reports its own size. A
                // MultipleElementsManagerPresenterBase replaces the stored size on each read,
                // which discards any value set earlier. Other presenters return the stored size.
                if (ContentPresenter is PickListWithDescription)
                {
                    return ((PickListWithDescription)ContentPresenter).PreferredSize;
                }
                else
                {
                    if (ContentPresenter is MultipleElementsManagerPresenterBase)
                    {
                        preferredSize = ((MultipleElementsManagerPresenterBase)ContentPresenter).GetPrefferedSize();
                    }
                }
                return preferredSize;
            }
            set
            {
                preferredSize = value;
            }
        }

        public Size PreferredMinimumSize { get; set; }

        public virtual string Title { get; set; }

        /// <summary>
        /// In read-only mode only the pick command is refused, and every other command stays
        /// enabled.
        /// </summary>
        public virtual bool CanExecuteCommand(ICommand cmd)
        {
            if (((PresenterBase)ContentPresenter).IsInReadOnlyMode && (cmd == CommonCommands.PickItemCommand))
            {
                return false;
            }
            return true;
        }

        public virtual CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            // close button clicked
            if (cmd == CommonCommands.CloseCommand || cmd == CommonCommands.CancelCommand)
            {
                return CommandResult.Cancel;
            }
            else if (cmd == CommonCommands.PickItemCommand)
            {
                return CommandResult.Ok;
            }
            else if (cmd == CommonCommands.CreateItemCommand)
            {
                return CommandResult.Custom;
            }

            return CommandResult.Custom;
        }

        public void PrepareToShowDialog()
        {
            // Accept is bound on the presenter so that it runs the pick command, and it can
            // execute exactly when picking can.
            ContentPresenter.CommandBindings.Add(new CommandBinding(CommonCommands.AcceptCommand, AcceptCommand_Executed, AcceptCommand_CanExecute));
        }

        private void AcceptCommand_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            CommonCommands.PickItemCommand.Execute(null, null);
        }

        private void AcceptCommand_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = CommonCommands.PickItemCommand.CanExecute(null, null);
            args.Handled = true;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Handlers are removed before the
        /// presenter is disposed and set to null, because UnregisterEventHandlers casts
        /// ContentPresenter.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                UnregisterEventHandlers();
                if (disposing)
                {
                    DisposeManagedResources();
                }
                DisposeUnmanagedResources();
                if (ContentPresenter is IDisposable)
                {
                    ((IDisposable)ContentPresenter).Dispose();
                }
                ContentPresenter = null;
                this.disposed = true;
            }

        }

        protected virtual void DisposeManagedResources()
        {

        }

        protected virtual void DisposeUnmanagedResources()
        {

        }

        #endregion

        #region Evnet handlers registration

        /// <summary>
        /// Reverses RegisterEventHandlers and also lets a MultipleElementsManagerPresenterBase
        /// remove its own handlers.
        /// </summary>
        protected virtual void UnregisterEventHandlers()
        {
            ((INotifyNewSelection)ContentPresenter).NewSelection -= new NewSelectionEventHandler(ContentPresenter_SelectionChanged);
            UnregisterPickList();
            if (ContentPresenter is MultipleElementsManagerPresenterBase)
            {
                ((MultipleElementsManagerPresenterBase)ContentPresenter).UnregisterEventHandlers();
            }
        }

        public void UnregisterPickList()
        {
            if (ContentPresenter is INotifyItemPicked)
                ((INotifyItemPicked)ContentPresenter).ItemPicked -= new EventHandler<ItemPickedEventArgs>(ContentPresenter_ItemPicked);
            
        }

        /// <summary>
        /// NewSelection is always subscribed. ItemPicked is subscribed only when the presenter
        /// implements INotifyItemPicked.
        /// </summary>
        void RegisterEventHandlers()
        {
            ((INotifyNewSelection)ContentPresenter).NewSelection += new NewSelectionEventHandler(ContentPresenter_SelectionChanged);

            if (ContentPresenter is INotifyItemPicked)
                ((INotifyItemPicked)ContentPresenter).ItemPicked += new EventHandler<ItemPickedEventArgs>(ContentPresenter_ItemPicked);
            
        }

        #endregion
    }
}
