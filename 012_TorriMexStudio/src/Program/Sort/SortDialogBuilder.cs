/*
 * Builds the sort editor dialog for a task: an OK/Cancel content provider hosting
 * SortEditorPresenter at 550 by 450. The dialog is titled with the sort caption and the task name,
 * and wrapped in a SortSelectionDialog owned by the main window.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Properties;
using System;
using System.Windows;

namespace TorriMex.Studio.Program.Sort
{
    public class SortDialogBuilder
    {
        public ISelectionDialog Build(Task task)
        {
            var contentProvider = new OKCancelContentProvider(null);
            contentProvider.ContentPresenter = new SortEditorPresenter(task);
            contentProvider.PreferredSize = new Size(550, 450);
            contentProvider.Title = String.Format("{0}: {1}", Resources.CrfStrSort_s, task.Name);

            var dialogContentProvider = new TaskElementDialogContentProvider(contentProvider, task, null);

            return new SortSelectionDialog(task, contentProvider, (IntPtr)ProjectManager.VsMainWindow, true);
        }
    }
}
