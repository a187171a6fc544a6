/*
 * Repository editor pane for data repositories that forwards definition lookups and item selection
 * to the DataHeaderPresenter of its DataRepositoryPresenter.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using TorriMex.Studio.Forms;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Tables;

namespace TorriMex.Studio.NodeTypes.Repository {
	/// <summary>
	/// This class is the main editor for the repositories.
	/// </summary>
	[ComSourceInterfaces(typeof(IVsTextViewEvents))]
	[ComVisible(true)]
	internal class DataRepositoryEditorPane : RepositoryEditorPane {

		public DataRepositoryEditorPane(Microsoft.VisualStudio.Shell.Package package, string pszMkDocument, string pszPhysicalView, IUIContext uiContext, GartaniaProjectNode mgxpaProjectNode)
			: base(package, pszMkDocument, pszPhysicalView, uiContext, mgxpaProjectNode) {
		}

		/// <summary>
		/// The ref arguments pass through to the header presenter, which may change them.
		/// iPresenter must be a DataRepositoryPresenter or the cast throws.
		/// </summary>
		public void HandleGetDefinition(ref bool shouldShowWizard, ref int currentDbh, ref string currentDatabase) {
			((DataRepositoryPresenter)iPresenter).DataHeaderPresenter.HandleGetDefinition(ref shouldShowWizard, ref currentDbh, ref currentDatabase);
		}

		public void SetItem(int dbhIsn) {
			((DataRepositoryPresenter)iPresenter).DataHeaderPresenter.SetItem(dbhIsn);
		}
	}
}
