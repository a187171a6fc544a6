/*
 * Starts a BackgroundWorker once the window is shown and closes the window when that worker
 * completes. The cancel command only requests cancellation through CancelAsync; the window still
 * waits for RunWorkerCompleted before it closes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Torrimex.iBolt.Common.Controls.Windows
{
    public partial class ProgressWindow : Window
    {
        public static readonly DependencyProperty CancelButtonContentProperty =
            DependencyProperty.Register("CancelButtonContent", typeof (object), typeof (ProgressWindow),
            new UIPropertyMetadata("Cancel"));
        private BackgroundWorker worker;

        public object CancelButtonContent
        {
            get { return GetValue(CancelButtonContentProperty); }
            set { SetValue(CancelButtonContentProperty, value); }
        }

        public ProgressWindow(string title, BackgroundWorker worker)
        {
            InitializeComponent();
            Title = title;
            this.worker = worker;
            worker.RunWorkerCompleted += WorkerOnRunWorkerCompleted; 
            Loaded += OnLoaded;
        }

        private void Cancel_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled when there is no worker or when the worker accepts cancellation requests.
            e.CanExecute = worker == null || worker.WorkerSupportsCancellation;
            e.Handled = true;
        }

        private void Cancel_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (worker != null) worker.CancelAsync();
            e.Handled = true;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Starting here rather than in the constructor means completion cannot close a window
            // that has not been shown yet. Unsubscribing stops a later Loaded event from starting
            // the worker a second time.
            worker.RunWorkerAsync();
            Loaded -= OnLoaded;
        }

        private void WorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            Close();
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            // Detaches the handler so a worker that outlives the window no longer refers to it.
            if (worker != null)
                worker.RunWorkerCompleted -= WorkerOnRunWorkerCompleted;
        }
    }
}
