namespace TorriMex.Common.Utils
{
    using System.Windows.Threading;

    /// <summary>
    /// Keeps at most one queued invocation: each BeginInvoke first hands the previous operation, if
    /// still pending or running, to the status handlers.
    /// </summary>
    public class DispatcherSingletonOperation
    {
        DispatcherOperation operation;

        public DispatcherSingletonOperation(System.Delegate action)
        {
            operation = null;
            // Captured at construction, so create the object on the thread whose dispatcher should
            // run the action, or set InvokingDispatcher.
            this.InvokingDispatcher = Dispatcher.CurrentDispatcher;
            this.InvocationPriority = DispatcherPriority.Normal;
            this.ExecutingStatusHandler = DefaultExecutingStatusHandler;
            this.PendingStatusHandler = DefaultPendingStatusHandler;
            Action = action;
        }

        public Dispatcher InvokingDispatcher { get; set; }
        public DispatcherPriority InvocationPriority { get; set; }
        public System.Delegate Action { get; set; }
        /// <summary>
        /// Handler invoked when new request is received and there's a DispatcherOperation with Executing status.
        /// By default aborts that operation.
        /// </summary>
        public System.Action<DispatcherOperation> ExecutingStatusHandler { get; set; }
        /// <summary>
        /// Handler invoked when new request is received and there's a DispatcherOperation with Pending status.
        /// By default aborts that operation.
        /// </summary>
        public System.Action<DispatcherOperation> PendingStatusHandler { get; set; }
        /// <summary>
        /// Returns the DispatcherOperation corresponding to most recent invocation
        /// </summary>
        public DispatcherOperation Operation
        {
            // Null before the first BeginInvoke.
            get { return this.operation; }
        }

        public void BeginInvoke(params object[] actionArgs)
        {
            this.EnsureOperationIsInactive();
            // actionArgs are passed through to the delegate and must match its parameters.
            operation = InvokingDispatcher.BeginInvoke(Action, InvocationPriority, actionArgs);
        }

        private void EnsureOperationIsInactive()
        {
            if (operation != null)
            {
                switch (operation.Status)
                {
                    // Only a pending operation can be aborted, so with the default handler a
                    // running one keeps running and the new call is queued behind it.
                    case DispatcherOperationStatus.Executing:
                        this.ExecutingStatusHandler(this.operation);
                        break;
                    case DispatcherOperationStatus.Pending:
                        this.PendingStatusHandler(this.operation);
                        break;
                }
                // Dropped whatever its status, so completed or aborted operations are simply
                // replaced.
                this.operation = null;
            }
        }

        private void DefaultExecutingStatusHandler(DispatcherOperation operation)
        {
            operation.Abort();
        }

        private void DefaultPendingStatusHandler(DispatcherOperation operation)
        {
            operation.Abort();
        }
    }
}
