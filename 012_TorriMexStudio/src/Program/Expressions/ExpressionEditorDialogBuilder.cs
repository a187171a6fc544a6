/*
 * Builds the dialog windows in which a task's expressions are edited or one is chosen. A static
 * factory, set once through SetExpressionsAuditorFactory, creates the auditor and browser
 * presenters; every create call throws InvalidOperationException while it is unset. Both Build
 * overloads add a Validate button, set the same sizes and a title, then wrap the content provider
 * in an ExpressionEditorDialogContentProvider shown as a tool window. The first overload shows the
 * auditor in a selection provider starting at a given display index; the second uses an OK/Cancel
 * provider starting at index 0.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;
using System;
using System.Windows;

namespace TorriMex.Studio.Program.Expressions
{
    public class ExpressionEditorDialogBuilder
    {
        /// <summary>
        /// Static, so one factory serves every builder instance and every later call.
        /// </summary>
        static IExpressionsAuditorFactory expressionsAuditorFactory;

        public static void SetExpressionsAuditorFactory(IExpressionsAuditorFactory expressionsAuditorFactory)
        {
            ExpressionEditorDialogBuilder.expressionsAuditorFactory = expressionsAuditorFactory;
        }

        private static PresenterBase CreateExpressionsAuditor(Task task, int brkIsn, int initiallySelectedItemDisplayIndex)
        {
            if (expressionsAuditorFactory == null)
            {
                throw new InvalidOperationException("Expressions auditor factor was not set.");
            }

            return expressionsAuditorFactory.CreateExpressionAuditor(task, brkIsn, initiallySelectedItemDisplayIndex);
        }

        public static PresenterBase CreateExpressionsBrowser(Task task, int brkIsn, int initiallySelectedItemDisplayIndex)
        {
            if (expressionsAuditorFactory == null)
            {
                throw new InvalidOperationException("Expressions auditor factor was not set.");
            }

            return expressionsAuditorFactory.CreateExpressionsBrowser(task, brkIsn, initiallySelectedItemDisplayIndex);
        }

        public DialogWindow Build(int displayIndex, Task task, int brkIsn, IntPtr ownerWindowHandle, bool forceSaveChanges)
        {
            // The auditor presenter must implement INotifyNewSelection, otherwise this cast throws
            // InvalidCastException.
            var selectionDialogContentProvider = new SelectionDialogContentProvider((INotifyNewSelection)CreateExpressionsAuditor(task, brkIsn, displayIndex));

            AddValidateButtonData(selectionDialogContentProvider);

            SetDialogContentProviderSize(selectionDialogContentProvider);
            selectionDialogContentProvider.Title = string.Format(Resources.SelectExpression_s, task.Name);

            // The callback passed in invalidates the task's ExpressionsCollection, so the
            // expression list is reread afterwards.
            return new DialogWindow(new ExpressionEditorDialogContentProvider(selectionDialogContentProvider, task, t => t.ExpressionsCollection.Invalidate(), false, forceSaveChanges), ownerWindowHandle, true, WindowStyle.ToolWindow);
        }

        public DialogWindow Build(Task task, int brkIsn, IntPtr ownerWindowHandle, bool forceSaveChanges)
        {
            // Presenter creation order will influence tab stop design design time configuration order:
            var okCancelDialogContentProvider = new OKCancelContentProvider();

            AddValidateButtonData(okCancelDialogContentProvider);

            okCancelDialogContentProvider.ContentPresenter = CreateExpressionsAuditor(task, brkIsn, 0);
            SetDialogContentProviderSize(okCancelDialogContentProvider);
            // Example: a task named "Orders" gets a title of the ExpressionRules_s resource, a
            // colon and "Orders".
            okCancelDialogContentProvider.Title = string.Format("{0}: {1}", Resources.ExpressionRules_s, task.Name);

            return new DialogWindow(new ExpressionEditorDialogContentProvider(okCancelDialogContentProvider, task, t => t.ExpressionsCollection.Invalidate(), false, forceSaveChanges), ownerWindowHandle, true, WindowStyle.ToolWindow);
        }

       

        /// <summary>
        /// Both dialogs share a preferred size of 1000 by 650 and a minimum of 580 by 370.
        /// </summary>
        private static void SetDialogContentProviderSize(IDialogContentProvider contentProvider)
        {
            contentProvider.PreferredSize = new Size(1000, 650);
            contentProvider.PreferredMinimumSize = new Size(580, 370);
        }

        private void AddValidateButtonData(IDialogContentProvider contentProvider)
        {
            // Validate is bound to ValidateCommand and stands first on the left, apart from OK and
            // Cancel.
            contentProvider.ButtonsData.Add(new DialogButtonData(0, DockSide.Left, Resources.Validate_s, CommonCommands.ValidateCommand, false, false, false) { IsCommandBound = true });
        }
    }
}
