using System;
using System.Runtime.InteropServices;
using System.Windows;
using com.torrimex.util;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.ProgressBar
{
    /// <summary>
    /// Shows the progress dialog of a long engine operation (export, import, cabinet, migration)
    /// that runs on a worker thread. From its creation until UnRegisterProgressbarCallbacks, the
    /// engine reports through two callbacks: the number of steps, then each step with its message.
    /// ShowProgressBar blocks until CloseProgressbar is called, usually when the worker completes.
    /// </summary>
    public class ProgressBarManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ProgressBarManager));

        private readonly ProgressScreenPresenter presenter;
        private DialogWindow dialogWindow;
        private bool closed;

        /// <summary>
        /// Keeps the delegates alive while the engine holds their function pointers.
        /// </summary>
        private Delegate[] delegateArray_PreventGarbageCollation;

        public ProgressBarManager(string title, bool canCancel)
        {
            presenter = new ProgressScreenPresenter(canCancel) { Title = title };
            RegisterProgressbarCallbacks();
        }

        public void SetProgressbarHeader(string header)
        {
            presenter.ProgressbarHeader = header;
        }

        public void SetProgressBarIsIndeterminate(bool isIndeterminate)
        {
            presenter.IsIndeterminate = isIndeterminate;
        }

        /// <summary>
        /// Shows the dialog modally. An operation that already ended shows nothing.
        /// </summary>
        public void ShowProgressBar()
        {
            if (closed)
            {
                return;
            }
            dialogWindow = new DialogWindow(presenter, (IntPtr)ProjectManager.VsMainWindow, false, WindowStyle.None);
            dialogWindow.ShowDialog();
        }

        public void CloseProgressbar()
        {
            RunOnDialogThread(() =>
            {
                closed = true;
                if (dialogWindow != null)
                {
                    dialogWindow.Close();
                }
            });
        }

        public void UnRegisterProgressbarCallbacks()
        {
            StudioDllWrapper.Instance.UnRegisterCallbacks(CallbackType.PROGRESS_BAR_CALLBACK);
        }

        private void RegisterProgressbarCallbacks()
        {
            // The order is the one the engine reads them in.
            Delegate[] delegateArray = { new StudioDllWrapper.SetProgressBarMaximumValueCallback(SetProgressBarMaximumValue),
                                         new StudioDllWrapper.UpdateProgressBarCallback(UpdateProgressBar) };
            delegateArray_PreventGarbageCollation = delegateArray;
            IntPtr pDelegatesArray = CustomMarshal.DelegatesToIntPtr(delegateArray.Length, delegateArray);
            try
            {
                StudioDllWrapper.Instance.RegisterCallbacks(CallbackType.PROGRESS_BAR_CALLBACK, delegateArray.Length, pDelegatesArray);
            }
            finally
            {
                Marshal.FreeHGlobal(pDelegatesArray);
            }
        }

        private void SetProgressBarMaximumValue(int maximum)
        {
            RunOnDialogThread(() =>
            {
                presenter.CurrentValue = 0;
                presenter.MaximumValue = maximum;
            });
        }

        /// <summary>
        /// Advances the bar; a step that carries a message shows it as the bar's text.
        /// </summary>
        private void UpdateProgressBar(int incrementValue, IntPtr messageInfo)
        {
            string text = null;
            if (messageInfo != IntPtr.Zero)
            {
                var info = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfo, typeof(StudioDllWrapper.MESSAGE_INFO));
                object[] args;
                text = MessageFormatter.GetFormattedMessage(info, out args);
            }
            RunOnDialogThread(() =>
            {
                presenter.CurrentValue += incrementValue;
                if (text != null)
                {
                    presenter.ProgressbarText = text;
                }
            });
        }

        /// <summary>
        /// The engine calls back on the worker thread; the dialog belongs to the thread that made it.
        /// </summary>
        private void RunOnDialogThread(Action action)
        {
            try
            {
                if (presenter.Dispatcher.CheckAccess())
                {
                    action();
                }
                else
                {
                    presenter.Dispatcher.BeginInvoke(action);
                }
            }
            catch (Exception exception)
            {
                // The callbacks run under native frames, so nothing may leave them.
                log.Error("Updating the progress bar failed", exception);
            }
        }
    }
}
