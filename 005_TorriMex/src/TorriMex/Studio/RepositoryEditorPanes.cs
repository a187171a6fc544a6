/*
 * An editor pane for the programs repository screen, plus a matcher that picks out open task
 * editors for one program. When the screen raises ProgramDeleted, the pane passes the matcher's
 * match method to the package's CloseWindow, so that editors showing the deleted program are
 * singled out. The pane also adds a GenerateProgram command on top of the base commands.
 */
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio
	{
	#region ProgramsRepositoryEditorPane
	/// <summary>
	/// General class to edit the programs repository in code editor window.
	/// </summary>
	[ComVisible(true)]
	[ComSourceInterfaces(typeof(IVsTextViewEvents))]
	internal class ProgramsRepositoryEditorPane : RepositoryEditorPane
	{
		/// <summary>
		/// The editor control is cast to ProgramsRepositoryScreen, so this pane works only with
		/// that screen as its control.
		/// </summary>
		public ProgramsRepositoryEditorPane(Package package, 
											string pszMkDocument, 
											string pszPhysicalView, 
											IUIContext uiContext,
											GartaniaProjectNode mgxpaProjectNode_): base(package, pszMkDocument, pszPhysicalView,uiContext, mgxpaProjectNode_) 
			{
			((Repositories.Programs.ProgramsRepositoryScreen)EditorControl).ProgramDeleted += new ProgramsRepositoryScreen.ProgramDeletedDelegate(ProgramsRepositoryEditorPane_ProgramDeleted);
			}

		private void ProgramsRepositoryEditorPane_ProgramDeleted(int programIsn) 
			{
			package.CloseWindow(new ProgramMatcher(programIsn).match);
			}

		/// <summary>
		/// Besides the line tools: generating a program (ProgramsRepositoryScreen).
		/// </summary>
		protected override void SetupCommands()
			{
			base.SetupCommands();
			var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
			if (mcs != null)
				AddMagicCommand(mcs, new CommandType(StudioCommand.GenerateProgram));
			}

		public override void ResetProgramToRun()
			{
			}
		}

	public class ProgramMatcher
		{
			int programIsn;

			public ProgramMatcher(int programIsn)
			{
				this.programIsn = programIsn;
			}
			/// <summary>
			/// Any editor that is not a TaskEditorPane is rejected. For a task pane, its
			/// GetProgramIsn value is compared with the stored programIsn.
			/// </summary>
			public bool match (EditorPaneBase editor)
			{
				TaskEditorPane	task = editor as TaskEditorPane;
				if (task == null)
					return false;
				return task.GetProgramIsn() == programIsn;
			}
		}
	#endregion ProgramsRepositoryEditorPane
	}
