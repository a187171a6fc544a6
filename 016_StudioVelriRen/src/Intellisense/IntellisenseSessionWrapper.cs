/*
 * Wraps an editor Intellisense session, forwarding its events, properties and methods, and adds a
 * thread message filter while the session runs. Start starts the inner session and hooks
 * ComponentDispatcher.ThreadFilterMessage; from then on, key-down messages for list navigation and
 * commit keys are marked handled. Dismiss unhooks the filter, and it is reached both from the
 * inner session's Dismissed event and from the filter itself when it sees the inner session
 * already dismissed. Subclasses can change which keys are blocked and how dismissal works.
 */
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Utilities;
using System;
using System.Windows.Interop;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using Key = System.Windows.Input.Key;
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms;

namespace Studio.VelriRen.Intellisense
{
    /// <summary>
    /// wraps a VSX completion session. This is done so we can ignore certain events and replace their behavior
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class IntellisenseSessionWrapper<T> : IIntellisenseSession, IPropertyOwner where T : IIntellisenseSession
    {
        private const int WM_KEYDOWN = 256;

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IIntellisenseSession wrappedSession;

        protected System.Windows.FrameworkElement focusContainerPresenter;

        public IntellisenseSessionWrapper(IIntellisenseSession wrappedSession)
        {
            this.wrappedSession = wrappedSession;
            wrappedSession.Dismissed += new EventHandler(wrappedSession_Dismissed);     
        }

        /// <summary>
        /// Handlers are attached to the inner session, so subscribers such as the completion
        /// handler are called by the inner session's own Dismissed.
        /// </summary>
        public event EventHandler Dismissed { add { wrappedSession.Dismissed += value; } remove { wrappedSession.Dismissed -= value; } }
        public event EventHandler PresenterChanged { add { wrappedSession.PresenterChanged += value; } remove { wrappedSession.PresenterChanged -= value; } }
        public event EventHandler Recalculated { add { wrappedSession.Recalculated += value; } remove { wrappedSession.Recalculated -= value; } }

        public bool IsDismissed { get { return wrappedSession.IsDismissed; } }
        public IIntellisensePresenter Presenter { get { return wrappedSession.Presenter; } }
        public PropertyCollection Properties { get { return ((IPropertyOwner)wrappedSession).Properties; } }
        public Microsoft.VisualStudio.Text.Editor.ITextView TextView { get { return wrappedSession.TextView; } }
        public T WrappedSession { get { return (T) wrappedSession; } }
        /// <summary>
        /// Read through the presenter's session and its selected completion set, so a presenter
        /// must exist.
        /// </summary>
        public CompletionSelectionStatus SelectionStatus { get { return ((ICompletionSession)this.wrappedSession.Presenter.Session).SelectedCompletionSet.SelectionStatus; } }

        public void Collapse()
        {
            wrappedSession.Collapse();
        }
        /// <summary>
        /// Can run more than once: the inner dismiss is skipped once done, and removing a handler
        /// that is not attached does nothing. A new delegate instance still removes the one added,
        /// because delegates with the same target and method are equal.
        /// </summary>
        public virtual void Dismiss() 
        {
            if (!wrappedSession.IsDismissed)
            {
                wrappedSession.Dismiss();
            }
            ComponentDispatcher.ThreadFilterMessage -= new ThreadMessageEventHandler(ComponentDispatcher_ThreadFilterMessage);
        }

        public SnapshotPoint? GetTriggerPoint(ITextSnapshot textSnapshot)
        {
            return wrappedSession.GetTriggerPoint(textSnapshot);
        }

        public ITrackingPoint GetTriggerPoint(ITextBuffer textBuffer)
        {
            return wrappedSession.GetTriggerPoint(textBuffer);
        }

        public bool Match()
        {
            return wrappedSession.Match();
        }

        public void Recalculate()
        {
            wrappedSession.Recalculate();
        }

        public void Start()
        {
            wrappedSession.Start();
            FilterInputEvents();
        }

        /// <summary>
        /// The focus container is the picklist presenter around an enclosing data grid cell, or
        /// else the enclosing tab control; it is looked up only when the session has a presenter,
        /// and is kept for subclasses.
        /// </summary>
        public virtual void FilterInputEvents()
        {
            ComponentDispatcher.ThreadFilterMessage += new ThreadMessageEventHandler(ComponentDispatcher_ThreadFilterMessage);

            if (wrappedSession.Presenter != null)
            {
                var control = UIUtils.GetAncestor<System.Windows.Controls.DataGridCell>((System.Windows.FrameworkElement)this.WrappedSession.TextView);
                if (control != null)
                {
                    this.focusContainerPresenter = UIUtils.GetAncestor<PickListPresenter>(control);
                }
                else
                {
                    this.focusContainerPresenter = UIUtils.GetAncestor<System.Windows.Controls.TabControl>((System.Windows.FrameworkElement)this.WrappedSession.TextView);
                }
            }
        }

        /// <summary>
        /// Called for each thread message while hooked; the wParam of WM_KEYDOWN holds the
        /// virtual-key code, which maps onto Keys.
        /// </summary>
        private void ComponentDispatcher_ThreadFilterMessage(ref System.Windows.Interop.MSG msg, ref bool handled)
        {
            if (msg.message == WM_KEYDOWN)
            {
                Keys key = (Keys)(int)msg.wParam;
                handled = this.ShouldBlockKey(key);
            }

            // Unhooks the filter at the next message once the inner session is dismissed, even if
            // Dismiss was not reached another way.
            if (wrappedSession.IsDismissed)
            {
                this.Dismiss();
            }
        }


        /// <summary>
        /// Returning true marks the key-down handled in the thread filter; Tab, Enter, Escape, Page
        /// Up, Page Down, Home, End and the up and down arrows are blocked, and every other key
        /// passes.
        /// </summary>
        protected virtual bool ShouldBlockKey(Keys key)
        {
            switch (key)
            {
                case Keys.Tab:
                case Keys.Enter:
                case Keys.Escape:
                case Keys.Prior: // page up 
                case Keys.Next: //page down 
                case Keys.End:
                case Keys.Home:
                case Keys.Up:
                case Keys.Down:
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Unsubscribes itself first so it fires only once per wrapper, then runs Dismiss to remove
        /// the message filter.
        /// </summary>
        private void wrappedSession_Dismissed(object sender, EventArgs e)
        {
            this.wrappedSession.Dismissed -= new EventHandler(wrappedSession_Dismissed);
            this.Dismiss();
        }
    }
}
