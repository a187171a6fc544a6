/*
 * Editor pane for the components repository. Construction maps each component type to a selector
 * on the ComponentsRepositoryScreen. SetupCommands adds the load-component and .NET aliases
 * commands. HandleCommand answers the aliases command itself and passes every other command to the
 * base pane. Opening the aliases finds the first solution project created by the package's project
 * factory and edits its Comps.xml repository node, caching that node.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using TorriMex.Studio.Forms;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Tables;
using HRESULT = Microsoft.VisualStudio.VSConstants.MessageBoxResult;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.VisualStudio.Project;
using com.torrimex.util;

namespace TorriMex.Studio.NodeTypes.Repository {
	/// <summary>
	/// This class is the main editor for the repositories.
	/// </summary>
	[ComSourceInterfaces(typeof(IVsTextViewEvents))]
	[ComVisible(true)]
	internal class ComponentsRepositoryEditorPane : RepositoryEditorPane {

		private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public RepositoryNode node { get; set; }

		/// <summary>
		/// EditorControl is cast to ComponentsRepositoryScreen here, so the base constructor must
		/// already have created it as that type, or InvalidCastException is thrown.
		/// </summary>
		public ComponentsRepositoryEditorPane(Microsoft.VisualStudio.Shell.Package package, string pszMkDocument,
				string pszPhysicalView, IUIContext uiContext, GartaniaProjectNode mgxpaProjectNode_)
			: base(package, pszMkDocument, pszPhysicalView, uiContext, mgxpaProjectNode_) {

			// register component selector TorriMex.Studio.Repositories.CRR.IComponentSelector.SelectComponent according to the component type
			((ComponentsRepositoryScreen)EditorControl).MapComponentSelector(CompTypes.COMP_TYPE_MAGIC, new MagicComponentSelector());
			((ComponentsRepositoryScreen)EditorControl).MapComponentSelector(CompTypes.COMP_TYPE_DOTNET, new DotNetComponentSelector(mgxpaProjectNode_));
		}

		/// <summary>
		/// Besides the line tools: loading a component (ComponentsRepositoryScreen) and the .NET
		/// aliases (HandleCommand).
		/// </summary>
		protected override void SetupCommands() {
			base.SetupCommands();
			// The two commands are added only when an OleMenuCommandService is available;
			// otherwise the pane has just the base commands.
			var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
			if (mcs != null) {
				AddMagicCommand(mcs, new CommandType(StudioCommand.LoadComponent));
				AddMagicCommand(mcs, new CommandType(StudioCommand.DotNetAliases));
			}
		}

		protected override void HandleCommand(object sender, EventArgs e) {
			// test for ComponentsRepository command 
			if (((MenuCommand)sender).CommandID.ID == (int)StudioCommand.DotNetAliases) {
				OpenDotNetAliasesWindow(sender);
				return;
			}
			base.HandleCommand(sender, e);
		}

		private void OpenDotNetAliasesWindow(object sender) {
			Projects projects = package.DTE.Solution.Projects;
			EnvDTE.Project firstMagicProject = null;
			if (projects.Count != 0) {
				foreach (EnvDTE.Project project in projects) {
					// Project.Kind is a GUID string. The first project whose kind matches the
					// package's project factory is used, and nothing happens if no project
					// matches.
					if (Guids.guidProjectFactory.Equals(new Guid(project.Kind))) {
						firstMagicProject = project;
						break;
					}
				}
			}

			if (firstMagicProject != null) {
				OAGartaniaProject gartaniaProject = (OAGartaniaProject)firstMagicProject;

				// The node is looked up by its Source\Comps.xml URL under the project base only
				// once, then kept in the node property and reused by later calls.
				if (node == null) {
					string uriString = gartaniaProject.Project.BaseURI.AbsoluteUrl + "Source\\Comps.xml";
					node = (RepositoryNode)gartaniaProject.Project.FindChild(uriString);
				}
				node.Edit(true);
			}
		}
	}
}
