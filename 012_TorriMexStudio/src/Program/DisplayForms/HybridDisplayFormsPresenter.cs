/*
 * Supplies the hybrid variant of the display-forms tabbed view. Everything is inherited from
 * DisplayFormsPresenter except the factory method, which builds a
 * HybridDisplayFormsTabbedPresenter from the same task and form-designer factory.
 */
using System.Windows;
namespace TorriMex.Studio.Program.DisplayForms
{
    using TorriMex.Studio.Forms;

    public class HybridDisplayFormsPresenter : DisplayFormsPresenter
    {
        public HybridDisplayFormsPresenter(Task task, IPresenterFactory formDesignerPresenterFactory)
            : base(task, formDesignerPresenterFactory)
        {
        }

        public override DisplayFormsTabbedPresenter GetDisplayFormsTabbedPresenter(Task task, IPresenterFactory formDesignerPresenterFactory)
        {
            return new HybridDisplayFormsTabbedPresenter(task, formDesignerPresenterFactory);
        }
    }
}
