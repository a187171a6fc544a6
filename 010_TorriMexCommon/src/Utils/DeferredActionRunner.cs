namespace TorriMex.Common.Utils
{
    using System;
    using System.Windows.Threading;

    public class DeferredActionRunner
    {
        private DispatcherPriority initialPriority;
        private DispatcherPriority nextPriority;
        private Dispatcher dispatcher;

        /// <summary>
        /// Constructs a DeferredActionRunner whose first action will be invoked at the specified priority.
        /// Subsequent actions will be invoked at Normal priority until all pending deferred actions complete. 
        /// </summary>
        /// <param name="dispatcher">Dispatcher used to invoke the specified action.</param>
        /// <param name="initialPriority">Priority for invoking the first action.</param>
        public DeferredActionRunner(Dispatcher dispatcher, DispatcherPriority initialPriority)
        {
            // Later actions run at Normal, so the first one has to be below Normal for it to be
            // the deferred one.
            if (initialPriority >= DispatcherPriority.Normal)
                throw new ArgumentException(
                    "InitialPriority must be less than DispatcherPriority.Normal",
                    "initialPriority");

            this.dispatcher = dispatcher;
            this.initialPriority = initialPriority;
            nextPriority = initialPriority;
        }

        /// <summary>
        /// Invokes first deferred action at specified priority, followed by subsequent deferred actions at normal priority,
        /// until all the deferred actions have completed
        /// </summary>
        /// <param name="action">The action to invoke.</param>
        public void RunAction(Action action)
        {
            var invokingPriority = nextPriority;
            // Further calls go at Normal until the first operation completes. E.g. with
            // Background: the first call runs at Background, the next two at Normal, then
            // Background again once the first is done.
            nextPriority = DispatcherPriority.Normal;
            var operation = dispatcher.BeginInvoke(invokingPriority, action);
            // Only the operation queued at the initial priority resets the state. Because Normal
            // outranks it, actions queued after the first may run before it.
            if (invokingPriority == initialPriority)
                operation.Completed += operation_Completed;
        }

        private void operation_Completed(object sender, EventArgs e)
        {
            nextPriority = initialPriority;
        }
    }
}
