using log4net;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Utils;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Task = TorriMex.Studio.Program.Task;

namespace Studio.VSIntegration.Expressions
{
    /// <summary>
    /// Represents the view of the Expression Auditor/browser.
    /// </summary>
    internal class ExpressionEditorView : ObservableObject, IDisposable
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private DispatcherTimer deferredPropertiesUpdateTimer;

        /// <summary>
        /// Gets/sets a value indicating whether the ToWideMode action should be ignored.
        /// This is needed in order to ignore any ToWideMode actions that arrive immediately
        /// after WideMode is closed (for example when double-clicking to close it).
        /// </summary>
        /// <value>
        /// <c>true</c> if the ToWideMode should be ignored; otherwise, <c>false</c>.
        /// </value>
        internal bool IgnoreToWideModeAction { get; set; }

        /// <summary>
        /// This timer is used to ignore any OpenWideMode actions resulting from a
        /// double-click on the item. It is automatically reset after <see cref="TimeSpan"/>.
        /// </summary>
        private DispatcherTimer closeWideModeTimer;

        /// <summary>
        /// An <see cref="ExpressionEditorView"/> instance
        /// </summary>
        /// <param name="itemsView"></param>
        /// <param name="task"></param>
        public ExpressionEditorView(IMultipleElementManagerViewModel itemsView, Task task)
        {
            // Init must run before the event subscriptions below. ItemsView_CurrentChanged stops
            // and starts deferredPropertiesUpdateTimer, so a current-item change with no timers
            // would throw.
            Init();
            isInWideMode = false;
            ItemsView = itemsView;

            // CurrentChanging detaches the handler from the outgoing item and CurrentChanged
            // attaches it to the incoming one. Together they keep only the current item hooked up.
            ItemsView.CurrentChanging += ItemsView_CurrentChanging;
            ItemsView.CurrentChanged += ItemsView_CurrentChanged;

            this.task = task;
        }

        /// <summary>
        /// Gets the current item in the expression collection view.
        /// </summary>
        public ExpressionItemView CurrentExpressionView
        {
            get { return (ExpressionItemView)ItemsView.CurrentItem; }
        }

        /// <summary>
        /// Gets the index of the current item.
        /// </summary>
        public int CurrentItemIndex
        {
            get { return ItemsView.CurrentPosition; }
        }

        /// <summary>
        /// Gets the text associated with the formatted rich text box.
        /// </summary>
        public string ExpressionRichText
        {
            get
            {
                // The preview follows whichever text is being shown, so switching modes changes
                // this value.
                string expressionText = IsInWideMode ? WideModeText : InlineText;

                // Empty or null text returns String.Empty without calling into the native wrapper.
                if (String.IsNullOrEmpty(expressionText))
                {
                    return String.Empty;
                }

                IntPtr unmarshalledExpression = MarshalObject.MarshalStringUni(expressionText);
                try
                {
                    return MarshalObject.UnmarshalAndFreeUnicode(
                        StudioDllWrapper.Instance.GetRtfFromText(((ElementManager)task).Handle, unmarshalledExpression));
                }
                finally
                {
                    Marshal.FreeCoTaskMem(unmarshalledExpression);
                }
            }
        }

        private bool isInWideMode;
        private string wideModeText;
        private Task task;

        /// <summary>
        /// Gets a value indicating whether the wide mode textbox is open.
        /// </summary>
        public bool IsInWideMode
        {
            get
            {
                return isInWideMode;
            }
            private set
            {
                // Notifications are raised only on a real change. ExpressionRichText is included
                // because its text source depends on the mode.
                if (isInWideMode != value)
                {
                    isInWideMode = value;
                    OnPropertyChanged("IsInWideMode");
                    OnPropertyChanged("ExpressionRichText");
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to a collection view of <see cref="ExpressionItemView"/>
        /// </summary>
        public IMultipleElementManagerViewModel ItemsView { get; private set; }

        /// <summary>
        /// Gets or sets the item that is in edit mode in wide mode.
        /// It should be null if we are not in edit mode in wide mode.
        /// </summary>
        public object WideModeItem { get; private set; }

        /// <summary>
        /// Gets or sets the wide mode text.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object representing the wide mode text.
        /// </value>
        public string WideModeText
        {
            get
            {
                return this.wideModeText;
            }
            set
            {
                // Only a real change marks the expression as being modified, which hides the error
                // indicator. The notifications are raised even for an unchanged value, so
                // assigning the same text still refreshes the bindings.
                if (wideModeText != value)
                {
                    wideModeText = value;
                    IsBeingModified = true;
                }

                OnPropertyChanged("WideModeText");
                OnPropertyChanged("ExpressionRichText");
                OnPropertyChanged("ExecutionMode");
            }
        }

        /// <summary>
        /// Gets or sets the text in the normal mode textbox
        /// </summary>
        private string InlineText
        {
            get
            {
                return (CurrentExpressionView != null ? CurrentExpressionView.PlainExpressionText : String.Empty);
            }
            set
            {
                if (CurrentExpressionView != null)
                {
                    CurrentExpressionView.PlainExpressionText = value;
                }
            }
        }

        public string ExecutionMode
        {
            get
            {
                if (CurrentExpressionView == null)
                {
                    return "";
                }
                return CurrentExpressionView.ExecutionMode;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the error indicator should be displayed
        /// </summary>
        public bool DisplayErrorIndicator
        {
            get
            {
                // The error indicator stays hidden while text is being typed, even if the item
                // reports an error.
                return !IsBeingModified &&
                       CurrentExpressionView != null &&
                       CurrentExpressionView.DisplayErrorIndicator;
            }
        }

        public string ExpressionError
        {
            // With no current item this returns a single space rather than an empty string.
            get { return CurrentExpressionView != null ? CurrentExpressionView.ExpressionError : " "; }
        }

        private bool isBeingModified;

        /// <summary>
        /// Gets a value indicating whether the expression is currently being modified
        /// and an autocomplete session is in progress.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the expression is currently being modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsBeingModified
        {
            get
            {
                return isBeingModified;
            }
            set
            {
                // There is no equality check, so every assignment re-raises DisplayErrorIndicator.
                isBeingModified = value;
                OnPropertyChanged("DisplayErrorIndicator");
            }
        }

        /// <summary>
        /// This pushes the wide-mode text into the item inside an edit session but stays in wide
        /// mode. It assumes a current item exists whenever wide mode is open.
        /// </summary>
        public void AcceptWideModeChanges()
        {
            if (IsInWideMode)
            {
                CurrentExpressionView.BeginEdit();
                InlineText = WideModeText;
                CurrentExpressionView.EndEdit();
            }
        }

        /// <summary>
        /// Closes the wide mode. The ExpressionText is updated with the WideModeText.
        /// </summary>
        public void CloseWideMode(bool acceptChanges)
        {
            if (IsInWideMode)
            {
                if (acceptChanges)
                {
                    ItemsView.EditItem(CurrentExpressionView);
                    // The item's error message is cleared only when the accepted text differs from
                    // what the item already holds. The comparison must happen before InlineText is
                    // overwritten.
                    if (!InlineText.Equals(WideModeText))
                    {
                        CurrentExpressionView.ClearErrorMessage();
                    }
                    InlineText = WideModeText;
                    WideModeText = null;
                }
                IsInWideMode = false;
                // The flag blocks OpenWideMode until closeWideModeTimer fires (20 ms, at
                // ContextIdle). A second click of a double-click therefore can't reopen the editor
                // that was just closed.
                IgnoreToWideModeAction = true;
                closeWideModeTimer.Start();
            }
        }

        /// <summary>
        /// Dispose of resources
        /// </summary>
        public void Dispose()
        {
            // Dispose detaches the handlers and nulls both timers, so a later Init creates fresh
            // timers and attaches the handlers again.
            ItemsView.CurrentChanging -= ItemsView_CurrentChanging;
            ItemsView.CurrentChanged -= ItemsView_CurrentChanged;
            if (CurrentExpressionView != null)
            {
                CurrentExpressionView.PropertyChanged -= CurrentExpression_PropertyChanged;
            }

            deferredPropertiesUpdateTimer.Stop();
            deferredPropertiesUpdateTimer = null;

            closeWideModeTimer.Stop();
            closeWideModeTimer = null;
        }

        /// <summary>
        /// Creates the timers used for deferred updates
        /// </summary>
        public void Init()
        {
            // Both timers are created together, so checking one of them guards against recreating
            // both on repeated calls.
            if (deferredPropertiesUpdateTimer == null)
            {
                // The 20 ms interval at ContextIdle priority means the notifications run once the
                // UI is idle. Restarting the timer on each change collapses a burst of changes
                // into one update.
                deferredPropertiesUpdateTimer = new DispatcherTimer(
                    TimeSpan.FromMilliseconds(20),
                    DispatcherPriority.ContextIdle,
                    UpdateDeferredProperties,
                    Dispatcher.CurrentDispatcher);

                closeWideModeTimer = new DispatcherTimer(
                    TimeSpan.FromMilliseconds(20),
                    DispatcherPriority.ContextIdle,
                    ResetCloseWideModeFlag,
                    Dispatcher.CurrentDispatcher);

                // A later Init (on the next Loaded) attaches again what Dispose detached. In the
                // constructor ItemsView is not set yet; the constructor attaches them itself.
                if (ItemsView != null)
                {
                    ItemsView.CurrentChanging += ItemsView_CurrentChanging;
                    ItemsView.CurrentChanged += ItemsView_CurrentChanged;
                    if (CurrentExpressionView != null)
                    {
                        CurrentExpressionView.PropertyChanged += CurrentExpression_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the expression in wide mode
        /// </summary>
        /// <param name="fromTextChange">
        /// A value indicating if this method is called in response to a 
        /// free text change or only because wide mode is opened.
        /// </param>
        internal void OpenWideMode(bool fromTextChange)
        {
            // This is ignored while wide mode is already open or during the suppression window
            // after closing.
            if (!IsInWideMode && !IgnoreToWideModeAction)
            {
                // This assignment may set IsBeingModified to true. The later assignment from
                // fromTextChange must come after it so that it wins.
                WideModeText = InlineText;
                WideModeItem = CurrentExpressionView;
                OnPropertyChanged("WideModeText");
                IsInWideMode = true;
                IsBeingModified = fromTextChange;
                if (fromTextChange)
                {
                    // Autocomplete is started only after the wide-mode notifications above have
                    // been raised.
                    Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Input, new Action(() =>
                    {
                        CommonCommands.StartAutocompleteSession.Execute(null, null);
                    }));
                }
            }
        }

        private void CurrentExpression_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DisplayErrorIndicator":
                    OnPropertyChanged("DisplayErrorIndicator");
                    return;

                case "ExecutionMode":
                    OnPropertyChanged("ExecutionMode");
                    return;

                case "ExpressionError":
                    OnPropertyChanged("ExpressionError");
                    return;
            }
            // This property name is resolved at runtime from a lambda, so it can't be a case label
            // in the switch above.
            if (e.PropertyName.Equals(ExpressionItemView.PlainText_PropertyName))
            {
                OnPropertyChanged("ExpressionRichText");

                if (IsInWideMode)
                {
                    // In wide mode the item's new text overwrites the wide-mode text. If the two
                    // differ, the expression is marked as being modified.
                    UpdateWideModeText();
                }
            }
        }

        private void ItemsView_CurrentChanged(object sender, EventArgs e)
        {
            // Stopping before restarting makes the interval count from the latest change.
            deferredPropertiesUpdateTimer.Stop();

            if (CurrentExpressionView != null)
            {
                CurrentExpressionView.PropertyChanged += CurrentExpression_PropertyChanged;
            }

            OnPropertyChanged("InlineText");

            deferredPropertiesUpdateTimer.Start();
        }

        private void ItemsView_CurrentChanging(object sender, System.ComponentModel.CurrentChangingEventArgs e)
        {
            if (CurrentExpressionView != null)
            {
                CurrentExpressionView.PropertyChanged -= CurrentExpression_PropertyChanged;
            }
        }

        private void UpdateDeferredProperties(object timer, EventArgs args)
        {
            // DispatcherTimer repeats, so it is stopped here to fire once per start.
            deferredPropertiesUpdateTimer.Stop();

            OnPropertyChanged("CurrentItemIndex");
            OnPropertyChanged("ExpressionRichText");
        }

        private void ResetCloseWideModeFlag(object timer, EventArgs args)
        {
            // This is stopped so that it acts as a one-shot timer, ending the suppression window
            // once.
            closeWideModeTimer.Stop();
            IgnoreToWideModeAction = false;
        }

        private void UpdateWideModeText()
        {
            WideModeText = InlineText;
        }
    }
}
