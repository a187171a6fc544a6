/*
 * Hosts the .NET aliases repository screen in an editor pane. The screen is built on the project
 * manager's main component, and the base pane gets no project node. The toolbox-user callbacks
 * report success for every data object and do nothing with it.
 */
using log4net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Build.Evaluation;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.CRR.DotNetAliases;
using Task = System.Threading.Tasks.Task;

namespace TorriMex.Studio
{
    [ComSourceInterfaces(typeof (IVsTextViewEvents))]
    [ComVisible(true)]
    internal class DotNetAliasesEditorPane : EditorPaneBase, IVsToolboxUser
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Construction

        public DotNetAliasesEditorPane(Microsoft.VisualStudio.Shell.Package package, string pszMkDocument, string pszPhysicalView, IUIContext uiContext)
            : base(package, pszMkDocument, pszPhysicalView, uiContext, null)
        {
        }


        #endregion

        #region Overrides

        protected override UIElement GetEditorControl(string pszMkDocument)
        {
            // The main component must be a ComponentBase, or this cast throws
            // InvalidCastException.
            return new DotNetAliasesRepositoryScreen(new DotNetAliasesRepository((TorriMex.Studio.Project.ComponentBase)ProjectManager.Instance.MainComponent));            
        }        

        public int IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            // Returning S_OK accepts every data object without looking at it.
            return VSConstants.S_OK;
        }

        public int ItemPicked(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            // A picked toolbox item is acknowledged but not acted on.
            return VSConstants.S_OK;
        }

        #endregion
    }
}
