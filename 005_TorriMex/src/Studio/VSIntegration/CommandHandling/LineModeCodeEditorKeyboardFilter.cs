/*
 * Filters editor commands for a code editor: Exec passes on only commands from the text-editor
 * scopes or the two listed studio command IDs, and refuses the rest as not supported. QueryStatus
 * asks the superseded handler first, then marks chosen keys of the standard 2K set as supported
 * but not enabled. Return and paging keys are always candidates, Up and Down only while a
 * presenter is held and no IntelliSense session is open, and Tab only when tab blocking was
 * requested. No key is blocked while an autocomplete session is open. Dispose drops the presenter,
 * which also ends Up/Down blocking.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using TorriMex.Common.VisualStudio.CommandHandling;
using TorriMex.Common.VisualStudio.Controls;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Expressions;

namespace Studio.VSIntegration.CommandHandling
{
	internal class LineModeCodeEditorKeyboardFilter : CommandFilterBase, IDisposable
	{
		/// <summary>
		/// Command IDs in the studio command set that are let through alongside the text-editor
		/// scopes.
		/// </summary>
		private const uint cmdidF1Help = 8201;
		private const uint cmdidPickListCheckBox = 1561;

		/// <summary>
		/// Set once by the constructor; decides whether Tab is one of the blocked keys.
		/// </summary>
		private bool blockTab;
		/// <summary>
		/// Used only as a flag: non-null turns on blocking of Up and Down; cleared by Dispose.
		/// </summary>
		private PickListPresenter presenter;

        public LineModeCodeEditorKeyboardFilter(bool ignoreTab = false, PickListPresenter presenter = null)
        {
			blockTab = ignoreTab;
			this.presenter = presenter;
        }

		public override int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			// Let only my commands through
			if (!IsCommandSupported(pguidCmdGroup, nCmdID))
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;

			// Supported commands run through the handler this filter replaced, so editing keys
			// keep their normal behaviour.
			return base.InvokeSupersededExec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
		}

		public override int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Support is judged from the first command in the array; unsupported groups return
			// S_OK with their flags left as they are.
			if (!IsCommandSupported(pguidCmdGroup, prgCmds[0].cmdID))
				return VSConstants.S_OK;

			// The superseded handler fills in the flags first; blocking below only overwrites
			// entries it answered successfully.
			int result = base.InvokeSupersededQueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);

			if (result == VSConstants.S_OK)
			{
				if (pguidCmdGroup == VSConstants.CMDSETID.StandardCommandSet2K_guid)
				{
					for (int i = 0; i < cCmds; i++)
					{
						switch ((VSConstants.VSStd2KCmdID)prgCmds[i].cmdID)
						{
							case VSConstants.VSStd2KCmdID.UP:
							case VSConstants.VSStd2KCmdID.DOWN:
								// Up and Down stay available while IntelliSense is open, so its
								// list can still be navigated.
								if (presenter != null && !IntellisenseSessionTracker.IntellisenseSessionIsOpen)
								{
									CheckAndBlockCommand(pguidCmdGroup, prgCmds, i);
								}
								break;
							case VSConstants.VSStd2KCmdID.TAB:			//ignore tab key
								if (blockTab)
								{
									CheckAndBlockCommand(pguidCmdGroup, prgCmds, i);
								}
								break;
							case VSConstants.VSStd2KCmdID.RETURN:
							case VSConstants.VSStd2KCmdID.DOWN_EXT:
							case VSConstants.VSStd2KCmdID.HOME:
							case VSConstants.VSStd2KCmdID.END:
							case VSConstants.VSStd2KCmdID.FIRSTCHAR:
							case VSConstants.VSStd2KCmdID.LASTCHAR:
							case VSConstants.VSStd2KCmdID.PAGEUP:
							case VSConstants.VSStd2KCmdID.PAGEDN:
							case VSConstants.VSStd2KCmdID.TOPLINE:
							case VSConstants.VSStd2KCmdID.BOTTOMLINE:
								CheckAndBlockCommand(pguidCmdGroup, prgCmds, i);
								break;
							default: break;
						}
					}
				}
			}
			
			// S_OK is returned even when the superseded handler failed.
			return VSConstants.S_OK;
		}

		private void CheckAndBlockCommand(Guid pguidCmdGroup, OLECMD[] prgCmds, int i)
		{
			// While an autocomplete session is open the flags are left alone, so Return, paging
			// and the other keys still reach the completion list.
			if (!IntellisenseSessionTracker.AutocompleteSessionIsOpen)
			{
				// Make them SILENTLY NOT AVAILABLE
				prgCmds[i].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
			}
		}

		private bool IsCommandSupported(Guid pguidCmdGroup, uint cmdID)
		{
			// A command passes if its group is any text-editor scope, whatever its ID, or if it is
			// one of the two studio commands.
			if (CodeEditor.TextEditorScopeGuids.Contains(pguidCmdGroup)
				||
				(pguidCmdGroup == TorriMex.Studio.Guids.guidMagicStudioCmdSet && cmdID == cmdidF1Help)
				|| (pguidCmdGroup == TorriMex.Studio.Guids.guidMagicStudioCmdSet && cmdID == cmdidPickListCheckBox))
				return true;

			return false;
		}

		public void Dispose()
		{
			// With the presenter gone, QueryStatus no longer blocks Up and Down.
			this.presenter = null;
		}
	}
}
