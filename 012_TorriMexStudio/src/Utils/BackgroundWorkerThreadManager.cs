/*
 * Wraps a BackgroundWorker so callers supply plain delegates for the work, progress reporting and
 * completion. The constructor wires the worker's events to private callbacks that forward to those
 * delegates. Start runs doWorkDelegate with the stored data on a thread-pool thread. Calling
 * ReportProgress from inside the work raises updateProgressDelegate through the worker's
 * ProgressChanged event.
 */
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Utils
{
    public class BackgroundWorkerThreadManager
    {
        public object data;

        public BackgroundWorkerThreadManager(Object data, DoWorkDelegate doWorkDelegate, UpdateProgressDelegate updateProgressDelegate, WorkerCompletedDelegate workerCompletedDelegate)
        {
            this.data = data;
            this.doWorkDelegate = doWorkDelegate;
            this.workerCompletedDelegate = workerCompletedDelegate;
            this.updateProgressDelegate = updateProgressDelegate;

            worker = new BackgroundWorker();
            // Reporting is switched on so that ReportProgress is accepted; with it off,
            // BackgroundWorker throws on that call.
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += DoWorkCallback;
            worker.RunWorkerCompleted += RunWorkerCompletedCallback;
            worker.ProgressChanged += ProgressChangedCallback;
        }

        public void Start()
        {

            // BackgroundWorker throws if Start is called again while the previous run is still
            // busy.
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Virtual so a subclass can replace the work. The delegate's return value is not stored in
        /// e.Result.
        /// </summary>
        protected virtual void DoWorkCallback(object sender, DoWorkEventArgs e)
        {

            if (doWorkDelegate != null)
            { doWorkDelegate(data); }
        }

        private void RunWorkerCompletedCallback(object sender, RunWorkerCompletedEventArgs e)
        {

            // The completion delegate runs even when the work failed, as callers close their
            // progress bar in it; the failure is then raised instead of being lost.
            if (workerCompletedDelegate != null)
            { workerCompletedDelegate(); }

            if (e.Error != null)
            { throw new InvalidOperationException("The background work failed.", e.Error); }

        }

        /// <summary>
        /// Passes the value given to ReportProgress through as it is, so ReportProgress(10) ends in
        /// updateProgressDelegate(10).
        /// </summary>
        private void ProgressChangedCallback(object sender, ProgressChangedEventArgs e)
        {
            updateProgressDelegate(e.ProgressPercentage);
        }

        /// <summary>
        /// The value reaches the progress delegate unchanged; no running total is kept here.
        /// </summary>
        public void ReportProgress(int incrementValue)
        {
            worker.ReportProgress(incrementValue);
        }

        BackgroundWorker worker;

        public WorkerCompletedDelegate workerCompletedDelegate;
        public DoWorkDelegate doWorkDelegate;
        public UpdateProgressDelegate updateProgressDelegate;

        public delegate object DoWorkDelegate(object data);
        public delegate void UpdateProgressDelegate(int value);
        public delegate void WorkerCompletedDelegate();
    }
}
