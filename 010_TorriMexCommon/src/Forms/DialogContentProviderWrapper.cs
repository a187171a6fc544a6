/*
 * Passes every IDialogContentProvider member straight through to a provider given at construction,
 * so a subclass can override only the virtual members whose behaviour it wants to change and keep
 * the rest. Getters and setters both reach the wrapped instance, so values set through the wrapper
 * land in the wrapped provider. Disposing the wrapper also disposes the wrapped provider when it
 * implements IDisposable.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Forms
{
    public abstract class DialogContentProviderWrapper : IDialogContentProvider
    {
        /// <summary>
        /// The constructor takes any provider without a null check, and every member reads this
        /// field.
        /// </summary>
        IDialogContentProvider wrappedProvider;

        protected DialogContentProviderWrapper(IDialogContentProvider wrappedProvider)
            {
            this.wrappedProvider = wrappedProvider;
        }

        public virtual List<DialogButtonData> ButtonsData {
            get{return wrappedProvider.ButtonsData;}
            set {wrappedProvider.ButtonsData = value;}
        }

        /// <summary>
        /// Unlike the other members this one is not virtual, so subclasses cannot change how the
        /// default-button callback is stored.
        /// </summary>
        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand {
            get { return wrappedProvider.CallDefaultButtonCommand; }
            set { wrappedProvider.CallDefaultButtonCommand = value; }
        }

        public virtual System.Windows.Controls.Control ContentPresenter {
            get {return wrappedProvider.ContentPresenter;}
        }

        public virtual object Data {
           get {return wrappedProvider.Data;}
        }

        public virtual Size PreferredSize {
           get { return wrappedProvider.PreferredSize; }
				set {wrappedProvider.PreferredSize = value;}
        }
        public virtual Size PreferredMinimumSize {
           get { return wrappedProvider.PreferredMinimumSize; }
				set { wrappedProvider.PreferredMinimumSize = value; }
			}

        public virtual string Title {
            get{ return wrappedProvider.Title;}
        }

        public virtual bool CanExecuteCommand(ICommand cmd) {
            return wrappedProvider.CanExecuteCommand(cmd);
        }

        /// <summary>
        /// Ownership of the wrapped provider passes to the wrapper; a provider that does not
        /// implement IDisposable is left alone.
        /// </summary>
        public virtual void Dispose() {
            if (wrappedProvider is System.IDisposable)
                ((System.IDisposable)wrappedProvider).Dispose();
        }

        public virtual CommandResult ExecuteCommand(DialogWindow d, ICommand cmd) {
            return wrappedProvider.ExecuteCommand(d, cmd);
        }

        public virtual void PrepareToShowDialog() {
            wrappedProvider.PrepareToShowDialog();
        }
    }
}
