/*
 * Supplies an OK/Cancel dialog around arbitrary content. It defines the two buttons and decides
 * which commands are enabled. On close it commits or cancels the content's binding group. On first
 * read of `ContentPresenter`, it subscribes to the content's `ItemPicked` event so that picking an
 * item fires the default button through `CallDefaultButtonCommand`. Closing with a result, or
 * disposing, removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.Controls;
using System.Windows.Data;
using System.Windows.Controls;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Forms
{
    public class OKCancelContentProvider : IDialogContentProvider
    {
        public OKCancelContentProvider(string defaultButtonName = null)
        {
            ButtonsData = new List<DialogButtonData>();
            // Cancel sends `CloseDialogType.NoAction` as its parameter. The accept button below
            // uses `AcceptCommand` and takes a custom caption when one is given.
            ButtonsData.Add(new DialogButtonData(2, DockSide.Right, Resources.Cancel_s, CommonCommands.CancelCommand, true, false, false) { CommandParameter = CloseDialogType.NoAction });
            if (defaultButtonName == null)
            {
                defaultButtonName = Resources.Ok_s;
            }
            ButtonsData.Add(new DialogButtonData(1, DockSide.Right, defaultButtonName, CommonCommands.AcceptCommand, false, true, false));
        }

        /// <summary>
        /// Invoked when the content reports an item picked. It must be set by the dialog before the
        /// user can pick anything.
        /// </summary>
        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand
        {
            get;
            set;
        }

        public List<DialogButtonData> ButtonsData
        {
            get;
            set;
        }


        /// <summary>
        /// Hook for derived providers: it gates `AcceptCommand` and also `CloseCommand` in
        /// `CanExecuteCommand`.
        /// </summary>
        protected virtual Boolean CanExecuteAcceptCommand()
        {
            return true;
        }

        Control contentPresenter = null;
        public Control ContentPresenter
        {
            get 
            {
                // Subscription happens lazily on the first read. A presenter assigned after that
                // first read is not subscribed to `ItemPicked`.
                EnsureInitialization();
                return contentPresenter; 
            }

            set
            {
                contentPresenter = value;
            }
        }

        public virtual object Data
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanExecuteCommand(ICommand cmd)
        {
            if (cmd == CommonCommands.AcceptCommand)
            {                
                // Accept is disabled while a PresenterBase content is read-only; other content
                // (a plain view such as Locate Object's) has no read-only mode.
                if (ContentPresenter is PresenterBase && ((PresenterBase)ContentPresenter).IsInReadOnlyMode)
                    return false;

                return CanExecuteAcceptCommand();
            }

            // Close is disabled whenever accepting is disabled; every other command is always
            // enabled.
            return !((cmd == CommonCommands.CloseCommand) && (CanExecuteAcceptCommand() == false));
        }

        public virtual CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            CommandResult result = CommandResult.NotExecuted;

            // Handle CommitEdit in this so edits only get committed if the dialog accepted.
            BindingGroup bindingGroup = ContentPresenter.BindingGroup;
            
            // Close and Cancel discard pending edits. Any other command goes through the commit
            // branch, not only Accept.
            if ((cmd == CommonCommands.CloseCommand) || (cmd == CommonCommands.CancelCommand))
            {
                if (bindingGroup != null)
                    bindingGroup.CancelEdit();

                result = CommandResult.Closed;
            }
            else if ((bindingGroup == null) || (bindingGroup.CommitEdit()))                
            {
                if (OnClose != null)
                    OnClose();

                result = CommandResult.Accepted;
            }

            // Unsubscribes only when the dialog actually closes or accepts.
            if (result != CommandResult.NotExecuted)
                Cleanup();

            return result;
        }

        public Action OnClose
        {
            get;
            set;
        }

        public System.Windows.Size PreferredSize
        { get; set; }

        public System.Windows.Size PreferredMinimumSize
        { get; set; }


        public string Title
        { get; set; }

        public void PrepareToShowDialog()
        {
            // NOP
        }

        private bool initialized = false;
        private void EnsureInitialization()
        {
            if (!initialized)
            {
                // Only content implementing `INotifyItemPicked` can trigger the default button.
                if (this.contentPresenter is INotifyItemPicked)
                {
                    ((INotifyItemPicked)this.contentPresenter).ItemPicked += new EventHandler<ItemPickedEventArgs>(Content_ItemPicked);
                }

                initialized = true;
            }
        }

        private void Cleanup()
        {
            if (this.contentPresenter is INotifyItemPicked)
            {
                ((INotifyItemPicked)this.contentPresenter).ItemPicked -= new EventHandler<ItemPickedEventArgs>(Content_ItemPicked);
            }
        }

        private void Content_ItemPicked(object sender, ItemPickedEventArgs e)
        {
            this.CallDefaultButtonCommand();
        }

        #region IDisposable Members
        public void Dispose()
        {
            Cleanup();
            // The provider disposes its content, so the content must not be reused after this
            // call.
            if (contentPresenter is IDisposable)
            {
                ((IDisposable)contentPresenter).Dispose();
            }
        }
        #endregion
    }
}
