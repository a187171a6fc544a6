/*
 * Base for a text-view command filter. RegisterTo inserts the instance into an IVsTextView's
 * command chain and keeps the target it displaces. Subclasses implement Exec and QueryStatus, and
 * call the InvokeSuperseded helpers to pass on commands they do not consume. UnRegisterTo takes
 * the filter out of the view's chain again.
 */
using System;
using System.Windows;
using System.Windows.Interop;

using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using TorriMex.Common.Utils;
using log4net;
using System.Windows.Forms;
using log4net.Core;

namespace TorriMex.Common.VisualStudio.CommandHandling
{
    // Translates commands occuring in text views.
    public abstract class CommandFilterBase : IOleCommandTarget
    {
        /// <summary>
        /// Next target in the view's chain, set by AddCommandFilter. There is one field, so a
        /// second RegisterTo on another view replaces the target stored for the first.
        /// </summary>
        private IOleCommandTarget supersededTarget;

        public void RegisterTo(IVsTextView textView)
        {
            textView.AddCommandFilter(this, out supersededTarget);
        }

        public void UnRegisterTo(IVsTextView textView)
        {
            textView.RemoveCommandFilter(this);
        }

        public abstract int Exec(
            ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut);

        public abstract int QueryStatus(
            ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText);

        protected int InvokeSupersededExec(
            ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            var se = supersededTarget;

            if (se != null)
                return se.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

            // With no displaced target, for example before RegisterTo, the helpers return 0 (S_OK)
            // without running anything.
            return 0;
        }

        protected int InvokeSupersededQueryStatus(
            ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            var se = supersededTarget;

            if (se != null)
                return se.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);

            return 0;
        }
    }
}
