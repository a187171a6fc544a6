using System.ComponentModel;
using System.Threading;

using com.torrimex.win32;

using TorriMex.Studio.Bridge;


namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// This class is responsible for managing 'Unmanaged' thread execution. 
    /// In addition to a regular BackgroundWorkerThreadManager functionality, it also responsible for
    /// 'Unmanaged' Studio DLL thread pre-initialization, that must be carried out on the same thread before any other actions.
    /// </summary>
    class BackgroundWorkerThreadManagerUnmanaged : BackgroundWorkerThreadManager
    {
        public BackgroundWorkerThreadManagerUnmanaged(object data, DoWorkDelegate doWorkDelegate, UpdateProgressDelegate updateProgressDelegate, WorkerCompletedDelegate workerCompletedDelegate)
            : base(data, doWorkDelegate, updateProgressDelegate, workerCompletedDelegate)
        { }

        /// <summary>
        /// Runs on the worker thread itself, so the native per-thread setup lands on the thread
        /// that executes the work.
        /// </summary>
        protected override void DoWorkCallback(object sender, DoWorkEventArgs e)
        {
            // Studio DLL C-Thread must be initialize first before any other operation.
            StudioDllWrapper.Instance.StudioDllInitThread();
            // Must follow the init call; reversing these two lines would run the work on a thread
            // that is not yet initialized.
            base.DoWorkCallback(sender, e);
        }
    }
}
