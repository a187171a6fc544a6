/*
 * Creates form designer screens through a delegate given at construction. CreatePresenter passes
 * whatever FormList holds at call time, so FormList must be set first. The delegate's result is
 * cast to FormDesignerScreen.
 */
using System.Collections.Generic;
using System.Reflection;
using log4net;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.IOForms
{

    public class IOFormsDesignerPresenterFactory : IPresenterFactory
    {
        public CreateIOFormDesignerDelegate createIOFormDesignerDelegate;
        public List<IOForm> FormList { get; set; }

        public IOFormsDesignerPresenterFactory(CreateIOFormDesignerDelegate createIOFormDesignerDelegate)
        {
            this.createIOFormDesignerDelegate = createIOFormDesignerDelegate;
        }

        public IPresenter CreatePresenter()
        {
            return CreateFormDesignerPresenter(FormList);
        }

        public FormDesignerScreen CreateFormDesignerPresenter(List<IOForm> forms)
        {
            return (FormDesignerScreen)createIOFormDesignerDelegate.Invoke(forms);
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
