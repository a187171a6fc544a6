using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using ServiceProvider = Microsoft.VisualStudio.Shell.ServiceProvider;

using TorriMex.Common;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.NodeTypes.Repository {
	/// <summary>
	/// Summary description for RepositoryEditorFactory.
	/// </summary>
	/// <remarks>
	/// This class is used from the xxxEditorPane instanciations. Do not remove the GuidAttribute.
	/// </remarks>
	[Guid(Guids.guidRepositoryEditorFactoryString)]
	public sealed class RepositoryEditorFactory : IVsEditorFactory, IDisposable {

		private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#region Fields
		private Microsoft.VisualStudio.Shell.Package editorPackage;
		private ServiceProvider vsServiceProvider;
		#endregion


		#region Properties
		/// <summary>
		/// Gets the studio package base instance
		/// </summary>
		private StudioPackageBase studioPackageBase {
			// The constructor only accepts a StudioPackageBase, so this cast always succeeds.
			get { return (StudioPackageBase)editorPackage; }
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Basic constructor.
		/// </summary>
		public RepositoryEditorFactory(StudioPackageBase package) {
			log.DebugFormat("Entering {0} constructor", this.ToString());
			this.editorPackage = package;
		}
		#endregion

		#region IDisposable Methods
		/// <summary>
		/// Clears bound resources
		/// </summary>
		public void Dispose() {
			// SetSite may never have been called, so the provider can still be null here.
			if (vsServiceProvider != null) {
				vsServiceProvider.Dispose();
			}
		}
		#endregion


		#region IVsEditorFactory Methods
		/// <summary>
		/// Used for the initialization of the factory
		/// </summary>
		/// <param name="psp">Local service provider</param>
		/// <returns>A standard COM result code.</returns>
		public int SetSite(IServiceProvider psp) {
			// GetService depends on this having run; until then vsServiceProvider is null.
			vsServiceProvider = new ServiceProvider(psp);
			return VSConstants.S_OK;
		}


		/// <summary>
		/// Provides the service Type
		/// </summary>
		/// <param name="serviceType">Service type required from the VS environment</param>
		/// <returns>The service interface requested or null if not found</returns>
		public object GetService(Type serviceType) {
			return vsServiceProvider.GetService(serviceType);
		}


		/// <summary>
		/// Maps the physical view name to the logical view unique id
		/// </summary>
		/// <param name="rguidLogicalView">Unique identifier for the logical view (represents the tab clicked in the editor pane)</param>
		/// <param name="pbstrPhysicalView">Physical view name that corresponds to the logical view Guid passed in</param>
		/// <returns>A standard COM result code.</returns>
		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView) {
			// Only the designer and primary logical views are accepted, and any other view returns
			// E_NOTIMPL. The physical view name is always null.
			int result = VSConstants.E_NOTIMPL;
			pbstrPhysicalView = null;

			// We only support ordinary, non-parameterized requests for the designer view. The LOGVIEWID_Primary is a
			// legacy view type, but it is still needed to load the IDE-zoom design-view of the editor
			if (rguidLogicalView.Equals(VSConstants.LOGVIEWID_Designer)) {
				result = VSConstants.S_OK;
			}
			else if (rguidLogicalView.Equals(VSConstants.LOGVIEWID_Primary)) {
				result = VSConstants.S_OK;
			}

			return result;
		}


		/// <summary>
		/// Implements method from IVsEditorFactory.
		/// </summary>
		/// <returns></returns>
		public int Close() {
			return VSConstants.S_OK;
		}


		/// <summary>
		/// Creates a new instance of the editor for the given file
		/// </summary>
		/// <param name="grfCreateDoc">Flags determining when to create the editor. Only open and silent flags are valid.
		///								If silent, then no new document window will be opened.</param>
		/// <param name="pszMkDocument">Name of the file to open in an editor instance</param>
		/// <param name="pszPhysicalView">Physical view name to use for the new editor [optional]</param>
		/// <param name="pvHier">The hierarchy under which the opened item is found</param>
		/// <param name="itemid">Identifier of the opened item</param>
		/// <param name="punkDocDataExisting">When reopening an editor instance, this parameter will contain the document data Iunknown pointer</param>
		/// <param name="ppunkDocView">Resulting instance of the document view for this document data</param>
		/// <param name="ppunkDocData">Instance of the DocData</param>
		/// <param name="pbstrEditorCaption">Used to change the caption VS shows for the opened document. A %1 in this string indicates
		///	where the file name used for the caption should be inserted. If no % sign is found, the string will be appended to the filename.</param>
		/// <param name="pguidCmdUI">CmdUIGuid for the editor. This will determine the UIContext that gets activated when the editor is active</param>
		/// <param name="pgrfCDW">CreateDocumentWindow flags defined in the enum _VSRDTFLAGS.</param>
		/// <returns>A standard COM result code.</returns>
		/// <exception cref="InvalidOperationException">If the type of the item is not supported</exception>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView,
				IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting, out IntPtr ppunkDocView,
				out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW) {

			log.InfoFormat("Creating an editor for {1}", this.ToString(), pszMkDocument);
			if (log.IsDebugEnabled) {
				log.DebugFormat("Create flags    : 0x{0:X8}", grfCreateDoc);
				log.DebugFormat("Document moniker: {0}", pszMkDocument);
				log.DebugFormat("Existing document data: {0}", punkDocDataExisting);
			}

			// Initialize to null
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			// The command UI GUID is always the factory's own, whatever pane is created.
			pguidCmdUI = Guids.guidRepositoryEditorFactory;
			pgrfCDW = 0;
			pbstrEditorCaption = null;

			// Validate flags
			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0) {
				log.Error("Failed creating the editor: Invalid argument");
				return VSConstants.E_INVALIDARG;
			}

			// Existing document data is never reused; each open builds a new pane, so a request to
			// reuse returns VS_E_INCOMPATIBLEDOCDATA.
			if (punkDocDataExisting != IntPtr.Zero) {
				log.Error("Failed creating the editor: Invalid document data");
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}

			EditorPaneBase editorPane;
			object virtualRepository;

			// determine if we have virtual repository. If so, create it accordingly, otherwise (physical repository), create accordingly
			// note physical repositories are of type PropertiesNode whereas virtual repositories are specific types, such as TaskHeader
			pvHier.GetProperty(itemid, 4097, out virtualRepository);
			if (virtualRepository == null) { // this is a physical Repository
				// when displaying the Dot Net Aliases node we edit the Comps.EXE file
				if (pszPhysicalView == Studio.Properties.Resources.DotNetAliases_s) {
					// The aliases pane is the only one built without a project node.
					editorPane = new DotNetAliasesEditorPane(editorPackage, pszMkDocument, pszPhysicalView, new RepositoryEditorContext());
				}
				else {
					object node;
					// The browse object must be RepositoryNodeProperties, otherwise the cast
					// throws InvalidCastException.
					pvHier.GetProperty(itemid, (int)__VSHPROPID.VSHPROPID_BrowseObject, out node);
					GartaniaProjectNode mgxpaProjectNode = (GartaniaProjectNode)((RepositoryNodeProperties)node).Node.ProjectMgr;

					// The physical view name picks the pane type; any name not matched here gets
					// the plain RepositoryEditorPane.
					if (pszPhysicalView == Studio.Properties.Resources.CRR_s) {
						editorPane = new ComponentsRepositoryEditorPane(editorPackage, pszMkDocument, pszPhysicalView, new RepositoryEditorContext(), mgxpaProjectNode);
					}
					else if (pszPhysicalView == Studio.Properties.Resources.Programs_s) {
						editorPane = new ProgramsRepositoryEditorPane(editorPackage, pszMkDocument, pszPhysicalView, new RepositoryEditorContext(), mgxpaProjectNode);
					}
					else if (pszPhysicalView == Studio.Properties.Resources.Data_s) {
						editorPane = new DataRepositoryEditorPane(editorPackage, pszMkDocument, pszPhysicalView, new RepositoryEditorContext(), mgxpaProjectNode);
					}
					else {
						editorPane = new RepositoryEditorPane(editorPackage, pszMkDocument, pszPhysicalView, new RepositoryEditorContext(), mgxpaProjectNode);
					}
				}
			}
			else {
				if (virtualRepository is TaskHeader) {
					object ppVsHiearchy;
					// Task items expose NodeProperties; the package builds the task pane from the
					// item and its project node.
					pvHier.GetProperty(itemid, (int)__VSHPROPID.VSHPROPID_BrowseObject, out ppVsHiearchy);
					GartaniaProjectNode mgxpaProjectNode = (GartaniaProjectNode)((Microsoft.VisualStudio.Project.NodeProperties)ppVsHiearchy).Node.ProjectMgr;
					editorPane = studioPackageBase.CreateTaskEditorPane(editorPackage, pszMkDocument, pszPhysicalView, virtualRepository, new RepositoryEditorContext(), mgxpaProjectNode);
				}
				else {
					// An unknown virtual item type throws instead of returning an error code.
					throw new InvalidOperationException("Don't know how to handle items of type " + virtualRepository.GetType().FullName);
				}
			}

			// Each call returns its own IUnknown pointer for the same pane object.
			ppunkDocView = Marshal.GetIUnknownForObject(editorPane);
			ppunkDocData = Marshal.GetIUnknownForObject(editorPane);
			// An empty caption contains no % sign, so nothing is appended to the file name.
			pbstrEditorCaption = "";

			log.Debug("Editor was successfully created.");
			return VSConstants.S_OK;
		}
		#endregion
	}
}
