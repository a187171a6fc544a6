using System.Windows.Forms;
using System.Windows.Input;

using Microsoft.VisualStudio.Language.Intellisense;
using Studio.VelriRen.Intellisense;
using TorriMex.Studio.Program.Expressions;

namespace Studio.VelriRen.SignatureHelp
{
    /// <summary>
    /// SignatureHelpSessionWrapper is wrapper for IIntellisenseSession in case of signature help session.
    /// </summary>
    internal class SignatureHelpSessionWrapper : IntellisenseSessionWrapper<ISignatureHelpSession>
    {
        #region Ctor

        /// <summary>
        /// Ctor that using session.
        /// </summary>
        /// <param name="wrappedSession">The session being wraped.</param>
        public SignatureHelpSessionWrapper(IIntellisenseSession wrappedSession)
            : base(wrappedSession)
        {
        }

        #endregion

        /// <summary>
        /// This method is called to indicate if event key is being 
        /// handled inside (and not passed to text editor).
        /// </summary>
        /// <param name="key">The key being pressed.</param>
        /// <returns>true if key is blocked</returns>
        protected override bool ShouldBlockKey(Keys key)
        {
            switch (key)
            {
                case Keys.Enter:
                case Keys.Up:
                case Keys.Down:
                    // With one signature or none, Enter and the arrow keys go to the editor
                    // instead of cycling signatures.
                    if (WrappedSession.Presenter == null || ((ISignatureHelpSession)WrappedSession.Presenter.Session).Signatures.Count <= 1)
                        return false;
                    break;
            }
            return base.ShouldBlockKey(key);
        }

        /// <summary>
        /// Function signature session is overriding this method for setting the KeyboardAssist
        /// as FocusScope.
        /// </summary>
        public override void FilterInputEvents()
        {
            base.FilterInputEvents();

            // Marks the signature pop-up as open for other editor components until Dismiss clears
            // it.
            IntellisenseSessionTracker.SignatureHelpSessionIsOpen = true;

            // Makes the pop-up its own focus scope so keyboard focus inside it does not take
            // logical focus from the editor; Dismiss undoes it.
            if (focusContainerPresenter != null)
                FocusManager.SetIsFocusScope(focusContainerPresenter, true);
        }

        /// <summary>
        /// Dismiss the session.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();

            if (focusContainerPresenter != null)
                FocusManager.SetIsFocusScope(focusContainerPresenter, false);

            IntellisenseSessionTracker.SignatureHelpSessionIsOpen = false;
        }
    }
}
