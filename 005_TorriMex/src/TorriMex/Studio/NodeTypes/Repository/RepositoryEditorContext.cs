using TorriMex.Studio.Forms;

namespace TorriMex.Studio.NodeTypes.Repository {

	/// <summary>
	/// UI context of the repository editors: zooming and editing are allowed.
	/// </summary>
	internal class RepositoryEditorContext : IUIContext {

		/// <summary>
		/// The factory passes a new instance of this context to every repository pane it creates.
		/// </summary>
		public bool AllowsZooming {
			get { return true; }
		}

		public bool AllowsEditing {
			get { return true; }
		}
	}
}
