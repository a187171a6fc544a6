/*
 * Factory whose CreatePresenter builds a new HybridDisplayFormsPresenter on each call, using the
 * task and form-designer presenter factory fields kept by the base DisplayFormsPresenterFactory.
 */
namespace TorriMex.Studio.Program.DisplayForms
{
    using TorriMex.Studio.Forms;

    public class HybridDisplayFormsPresenterFactory : DisplayFormsPresenterFactory
    {
        public HybridDisplayFormsPresenterFactory(Task task, IPresenterFactory formDesignerPresenterFactory) 
            : base(task, formDesignerPresenterFactory)
        {
        }

        public override IPresenter CreatePresenter()
        {
            return new HybridDisplayFormsPresenter(task, formDesignerPresenterFactory);
        }
    }
}
