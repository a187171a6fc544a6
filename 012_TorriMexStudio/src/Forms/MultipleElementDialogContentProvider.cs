/*
 * Shows a MultipleElementManager's elements in a modal dialog and exposes them through
 * ISelectionDialog. The constructor builds the window once around a
 * MultipleElementDialogPresenter. ShowDialog displays that window, and SelectedItem returns the
 * collection taken from the manager.
 */
using System;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.GenerateProgram;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Dialog handler for managing multiple elements of the same type in edit table, for viewing or editing properties (Bug #468900).
    /// </summary>
    class MultipleElementDialogContentProvider : ISelectionDialog
    {
        private DialogWindow dialogWindow;
        private DataElementCollection dataElementCollection;

        public MultipleElementDialogContentProvider(MultipleElementManager multipleElementManager)
        {
            InitDialogWindow(multipleElementManager);
        }

        private void InitDialogWindow(MultipleElementManager multipleElementManager)
        {
            // The collection reference is read once here, so SelectedItem keeps returning this
            // instance even if the manager later exposes another one.
            dataElementCollection = multipleElementManager.DataElementCollection;
            var multipleElementDialogPresenter = new MultipleElementDialogPresenter(multipleElementManager, false);
            multipleElementDialogPresenter.Title = Resources.TableColumns_s;
            dialogWindow = new DialogWindow(multipleElementDialogPresenter,
                                                  (IntPtr)ProjectManager.VsMainWindow, false, WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
            // Returned whatever the dialog result was, so only ShowDialog's result tells whether
            // the user accepted.
            get { return dataElementCollection; }
        }
    }
}
