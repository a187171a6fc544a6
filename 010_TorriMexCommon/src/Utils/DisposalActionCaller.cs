namespace TorriMex.Common.Utils
{
    using System;

    /// <summary>
    /// Invokes an Action or Lambda at the end of scope
    /// </summary>
    public class DisposalActionCaller : IDisposable
    {
        #region Properties

        private Action DisposalAction { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a disposable action (Action or Lamda) to invoke at the end of scope
        /// </summary>
        /// <param name="disposalAction"></param>
        public DisposalActionCaller(Action disposalAction)
        {
            this.DisposalAction = disposalAction;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Invokes the action at the end of scope.
        /// </summary>
        public void Dispose()
        {
            // Runs the action on every Dispose call, not just the first; AutoResetFlag relies on
            // this so that each Dispose undoes one Set.
            this.DisposalAction();
        }

        #endregion        
    }
}
