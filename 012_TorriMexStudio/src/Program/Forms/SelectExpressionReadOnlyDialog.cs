/*
 * Shows a modal, read-only expression picker for a task and reports the chosen expression as a
 * display index. The constructor takes the current display index and the task, then builds an
 * expressions browser, a content provider and a borderless window owned by the main window.
 * Callers call ShowDialog and then read SelectedItem, which converts the chosen expression's Isn
 * back into a display index.
 */
namespace TorriMex.Studio.Program.Forms
{
    using System;
    using System.Windows;
    using log4net;
    using Expression = TorriMex.Studio.Program.Expressions.Expression;

    using Common.Forms;
    using Common.ViewModel;

    using Studio.DataElement;
    using Studio.Program;
    using Studio.Program.Expressions;
    using Studio.Project;
    using Studio.Forms.Dialog.Filters;
    using Studio.Forms;

    public class SelectExpressionReadOnlyDialog : ISelectionDialog
    {
        #region members

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static bool DefaultFilter(Object obj) => true;
        readonly Predicate<object> defaultFilter = new Predicate<object>(DefaultFilter);
        private DialogWindow expressionsSelectionWindow;
        private SelectionDialogContentProvider contentProvider;

        /// <summary>
        /// The task that the expressions belong to.
        /// </summary>
        private Task task;

        #endregion
        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectExpressionReadOnlyDialog"/> class.
        /// </summary>
        /// <param name="selectedItem">The selected expression.</param>
        /// <param name="extraData">The task that the expressions belong to.</param>
        public SelectExpressionReadOnlyDialog(Object selectedItem, object extraData, Predicate<object> filter, IFilterFactory filterFactory)
        {
            // Display index 0 is used when no selection is passed in.
            int selectedExpression = 0;

            // A non-null selectedItem must be a boxed int; any other type makes the unboxing cast
            // throw.
            if (selectedItem != null)
                selectedExpression = (int)selectedItem;

            // extraData must be the owning Task, because the cast throws for any other non-null
            // type.
            this.task = (Task)extraData;
            this.InitDialogWindow(selectedExpression, this.task, filter, filterFactory);
        }

        private void InitDialogWindow(int selectedExpression, Task task, Predicate<object> filter, IFilterFactory filterFactory)
        {
            log.InfoFormat("Displaying Expression selection dialog for task {0}", task);
            log.DebugFormat("Current selection object is: {0}", selectedExpression);

            // The browser starts with the given display index selected.
            PresenterBase browser = ExpressionEditorDialogBuilder.CreateExpressionsBrowser(task, 0 /*read only*/, selectedExpression);
            // The browser must implement INotifyNewSelection, since the content provider tracks
            // the chosen item through it.
            this.contentProvider = new SelectionDialogContentProvider((INotifyNewSelection)browser);
            // Preferred size is 500 wide by 700 high.
            this.contentProvider.PreferredSize = new Size(500, 700);
            contentProvider.Title = Studio.Properties.Resources.ExpressionList_s;
            this.expressionsSelectionWindow = new DialogWindow(
                this.contentProvider,
                ProjectManager.VsMainWindow,
                true,
                WindowStyle.None
                );
        }

        #endregion
        #region interface

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns></returns>
        public bool? ShowDialog()
        {
            return this.expressionsSelectionWindow.ShowDialog();
        }

        /// <summary>
        /// The display index of the selected expression.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                // Null is returned while the content provider holds no chosen expression.
                if (this.contentProvider.Data == null)
                    return null;
                Expression exprToBeDisplayed = (Expression)this.contentProvider.Data;
                // The expression's Isn is mapped back to its display index, which is the same kind
                // of value the constructor accepts.
                return this.task.ExpressionsCollection.Isn2DisplayIdx(exprToBeDisplayed.Isn);
            }
        }
        #endregion
    }
}
