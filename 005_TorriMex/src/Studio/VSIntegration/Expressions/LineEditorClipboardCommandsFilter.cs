/*
 * Command filter for a line editor that rewrites clipboard text around the standard Copy, Cut and
 * Paste commands. Before a paste it swaps the clipboard for a newline-free version made by
 * RemoveNewLineCharactersConverter, runs the superseded handler, then puts the original text back.
 * After a successful copy or cut it runs the converter's ConvertBack over the clipboard. Clipboard
 * errors raised as ExternalException are traced and swallowed.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using TorriMex.Common.VisualStudio.CommandHandling;
using TorriMex.Studio.Utils.Converters;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;

namespace Studio.VSIntegration.Expressions
{
  internal class LineEditorClipboardCommandsFilter : CommandFilterBase
  {
    private IValueConverter expressionCollapsingConverter = new RemoveNewLineCharactersConverter();

    public override int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
    {
      string clipboardText = null;
      // S_FALSE is what the caller gets if the clipboard throws before the superseded handler has
      // run.
      int hr = VSConstants.S_FALSE;

      try
      {
        if ((pguidCmdGroup == typeof(VSConstants.VSStd97CmdID).GUID) && ((VSConstants.VSStd97CmdID)nCmdID == VSConstants.VSStd97CmdID.Paste))
        {
          // The original text is kept so it can be put back after the paste.
          clipboardText = Clipboard.GetText();
          Clipboard.SetText((string)expressionCollapsingConverter.Convert(clipboardText, typeof(string), null, null));
        }

        hr = InvokeSupersededExec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

        if ((hr == VSConstants.S_OK) && (pguidCmdGroup == typeof(VSConstants.VSStd97CmdID).GUID))
        {
          switch ((VSConstants.VSStd97CmdID)nCmdID)
          {
            case VSConstants.VSStd97CmdID.Copy:
            case VSConstants.VSStd97CmdID.Cut:

              string newClipboard = Clipboard.GetText();
              newClipboard = (string)expressionCollapsingConverter.ConvertBack(newClipboard, typeof(string), null, null);
              Clipboard.SetText(newClipboard);
              break;

            case VSConstants.VSStd97CmdID.Paste:
              // Restoring the original text means the collapsed form is seen only by this one
              // paste.
              Clipboard.SetText(clipboardText);
              break;
          }
        }
      }
      catch(ExternalException ex)
      {
        Trace.WriteLine("LineEditorClipboardCommandsFilter.Exec : " + ex.ToString());
      }

      return hr;
    }

    public override int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
    {
      // Status queries pass straight through to the superseded filter.
      return InvokeSupersededQueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
    }
  }
}
