/*
 * Menu command that shows the HTML generated for one designer component, optionally including its
 * children. Invoke refuses to start while another generation runs. It then prepares a metadata
 * directory through a metadata-update-only form validation, builds the programs JSON for the
 * component and writes the generation config. Finally it runs the single-control generator,
 * removes the output file and shows the returned text in a borderless dialog over the main window.
 * The flag picks the command ID, and BeforeQueryStatus marks the item enabled and visible.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.WebClientGenerator;
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using com.torrimex.util;
using com.torrimex.win32;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Common.Forms;
using TorriMex.Studio.GenerateProgram;

namespace TorriMex.Studio.Designer.Menu {
	internal class GetHtmlCommand : OleMenuCommand {

		private IDesignerComponentData component;
		private bool includeChildren;

		public GetHtmlCommand(IDesignerComponent component, bool includeChildren)
			: base(HandleCommand, new CommandID(Guids.guidMagicStudioCmdSet, includeChildren ? PkgCmdIDList.cmdidGetChildrenAsHtml : PkgCmdIDList.cmdidGetAsHtml)) {
			BeforeQueryStatus += CreateGetHtmlCommand_BeforeQueryStatus;
			// Only the peer's property list container is kept, cast to IDesignerComponentData for
			// the JSON builder.
			this.component = (IDesignerComponentData)component.DesignerComponentPeer.PropertyListContainer;
			this.includeChildren = includeChildren;
		}

		void CreateGetHtmlCommand_BeforeQueryStatus(object sender, EventArgs e) {
			this.Enabled = true;
			this.Visible = true;
		}

		/// <summary>
		/// The OLE handler routes back into the sender's overridden Invoke.
		/// </summary>
		private static void HandleCommand(Object sender, EventArgs e) {
			((MenuCommand)sender).Invoke();
		}

		public override void Invoke() {

			if (RunAngularProcess.GenerationInProgress) {
				MgMessageBox.ErrorBox(TorriMex.Studio.Properties.Resources.CanNotStartANewGenerate_s);
				return;
			}
			var validateForms = new WebGenerationFormValidation((int)ValidateForms.GENERATION_OPERATION.METADATA_UPDATE_ONLY);
			// The same directory is passed again below to the generator and to the cleanup.
			RunAngularProcess.MetadataDir = validateForms.GetMetaDataDirectory();

			ProgramsJsonGenerator programsWebJsonGenerator = new ProgramsJsonGenerator(null, validateForms);
			// If Build returns false, nothing is generated and no dialog appears.
			if (programsWebJsonGenerator.Build(this.component, includeChildren)) {

				var generateData = new Forms.Dialog.Web.GenerateWebApplication.GenerationData(programsWebJsonGenerator.Modules);

				PrepareAngularConfigFile.BuildProcessConfigFile(null, generateData, false, validateForms);

				//// Generate Single Control
				// Run angular process
				string generatedHTML = RunAngularProcess.RunSingleControlGenerator(validateForms.GetMetaDataDirectory());
				// Cleanup runs before the dialog opens, since the HTML is already held as a
				// string.
				programsWebJsonGenerator.CleanOutputFile(validateForms.GetMetaDataDirectory());
				var dialogBox = new DialogWindow(new ControlGeneratedHTML() { GeneratedText = generatedHTML }, ProjectManager.VsMainWindow, false, System.Windows.WindowStyle.None);
				// ShowDialog blocks until the window is closed.
				dialogBox.ShowDialog();
			}
		}
	}
}
