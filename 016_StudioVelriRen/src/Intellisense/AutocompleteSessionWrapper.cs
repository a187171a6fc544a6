using System.Windows.Forms;
using Microsoft.VisualStudio.Language.Intellisense;
using TorriMex.Studio.Program.Expressions;

namespace Studio.VelriRen.Intellisense
{
    /// <summary>
    /// AutocompleteSessionWrapper is wrapper for IIntellisenseSession in case of autocomplete session.
    /// </summary>
    internal class AutocompleteSessionWrapper : IntellisenseSessionWrapper<ICompletionSession>
    {
        #region Ctor

        /// <summary>
        /// Ctor that using session.
        /// </summary>
        /// <param name="wrappedSession">The session being wraped.</param>
        public AutocompleteSessionWrapper(IIntellisenseSession wrappedSession)
            : base(wrappedSession)
        {
        }

        #endregion

        /// <summary>
        /// Starts filtering input events and marks the autocomplete session as open.
        /// </summary>
        public override void FilterInputEvents()
        {
            base.FilterInputEvents();

            // Set after the base starts filtering; Dismiss clears it again, so the flag follows
            // this wrapper's lifetime.
            IntellisenseSessionTracker.AutocompleteSessionIsOpen = true;
        }

        /// <summary>
        /// Dismiss the session.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();

            IntellisenseSessionTracker.AutocompleteSessionIsOpen = false;
        }
    }
}
