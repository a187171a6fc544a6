/*
 * Creates the presenters for a task's expressions. The auditor is an ExpressionEditorPresenter.
 * The browser is an ExpressionSelectionControl over a view model that pairs a new
 * ExpressionsManager with an ExpressionHierarchyBuilder.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Forms;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;


namespace Studio.VSIntegration.Expressions
{
    class ExpressionsAuditorFactory : IExpressionsAuditorFactory
    {

        public PresenterBase CreateExpressionAuditor(TorriMex.Studio.Program.Task task, int brkIsn, int initiallySelectedItemDisplayIndex)
        {
           return new ExpressionEditorPresenter(task, brkIsn, initiallySelectedItemDisplayIndex);
        }

        public PresenterBase CreateExpressionsBrowser(TorriMex.Studio.Program.Task task, int brkIsn, int initiallySelectedItemDisplayIndex)
        {
            // The same manager goes to both the view model and the builder, so the item views
            // refer to the manager that the view model wraps.
            ExpressionsManager em = new ExpressionsManager(task);
            // The browser is created with AllowEditExpressions set to false, and brkIsn is used
            // only by the auditor.
            return new ExpressionSelectionControl(new MultipleElementManagerViewModel(em, new ExpressionHierarchyBuilder(em)), initiallySelectedItemDisplayIndex, task) { AllowEditExpressions = false };
        }
    }
}
