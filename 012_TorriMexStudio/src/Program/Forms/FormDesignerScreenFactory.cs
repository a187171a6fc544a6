/*
 * Adapts a form-designer creation delegate to IPresenterFactory. FormData must be set before
 * CreatePresenter, which passes it to the delegate, casts the result to FormDesignerScreen and
 * initializes its selection before returning it.
 */
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.Forms
{
    public class FormDesignerScreenFactory : IPresenterFactory
    {
        private CreateFormDesignerDelegate createFormDesignerDelegate;

        public FormData FormData { get; set; }

        public FormDesignerScreenFactory(CreateFormDesignerDelegate createFormDesignerDelegate)
        {
            this.createFormDesignerDelegate = createFormDesignerDelegate;
        }

        public IPresenter CreatePresenter()
        {
            // The delegate must return a FormDesignerScreen, or the cast throws.
            var formDesignerScreen = (FormDesignerScreen)createFormDesignerDelegate(FormData);
            formDesignerScreen.InitializeSelection();
            return formDesignerScreen;
        }
    }
}
