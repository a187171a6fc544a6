using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Input;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.TextManager.Interop;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using Studio.VelriRen.Intellisense;

namespace Studio.VelriRen.SignatureHelp
{
    /// <summary>
    /// FunctionSignatureHelpCommandHandler handles function signature help commands.
    /// </summary>
    internal class FunctionSignatureHelpCommandHandler : IOleCommandTarget
    {
        ISignatureHelpBroker m_broker;
        ITextStructureNavigator m_navigator;
        IOleCommandTarget m_nextCommandHandler;
        ITextView m_textView;
        IntellisenseSessionWrapper<ISignatureHelpSession> m_session;
        /// <summary>
        /// Bracket index the open session was created for; -1 when no session is open.
        /// </summary>
        int sessionRelatedOpenBracketPosition = -1;
        /// <summary>
        /// Set by Escape so the pop-up does not reopen on every keystroke until a '(' or ',' is
        /// typed or help is requested explicitly.
        /// </summary>
        bool keepSessionClosed = false;

        #region Constant
        const int STUDIO_OPEN_SIGNATURE_HELP = 1561;
        #endregion

        /// <summary>
        /// Initialize FunctionSignatureHelpCommandHandler.
        /// </summary>
        /// <param name="textViewAdapter">Text view adapter.</param>
        /// <param name="textView">Text view.</param>
        /// <param name="nav">Navigator.</param>
        /// <param name="broker">Broker.</param>
        //disable warning because we pass around a partially initialized object.
#pragma warning disable 0420
        internal FunctionSignatureHelpCommandHandler(IVsTextView textViewAdapter, ITextView textView, ITextStructureNavigator nav, ISignatureHelpBroker broker)
        {
            m_textView = textView;
            m_broker = broker;
            m_navigator = nav;

            //add the command to the command chain
            textViewAdapter.AddCommandFilter(this, out m_nextCommandHandler);
        }
#pragma warning restore 0420

        /// <summary>
        /// SessionIsActive indicate if there is active signature help session.
        /// </summary>
        private bool SessionIsActive
        {
            get { return m_session != null && !m_session.IsDismissed; }
        }

        /// <summary>
        /// Handle command Execute opreations.
        /// </summary>
        /// <param name="pguidCmdGroup">GUID command group.</param>
        /// <param name="nCmdID">ID of the command.</param>
        /// <param name="nCmdexecopt">Execute command option.</param>
        /// <param name="pvaIn">Variant value in.</param>
        /// <param name="pvaOut">Variant value out</param>
        /// <returns></returns>
        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            int hr = 0;

            // The custom open command is handled here and not forwarded; hr stays 0 (S_OK), so the
            // logic below still runs.
            if (nCmdID != STUDIO_OPEN_SIGNATURE_HELP)
            {
                hr = m_nextCommandHandler.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
            }

            if (hr == VSConstants.S_OK && StudioEnvironment.EnvironmentItem.ExpressionSignatureHelp)
            {
                //make sure the input is a char before getting it
                int bracketPostion = -1;
                if (pguidCmdGroup == VSConstants.VSStd2K)
                {
                    switch (nCmdID)
                    {
                        case (uint)VSConstants.VSStd2KCmdID.TYPECHAR:
                            char ch = (char)(ushort)Marshal.GetObjectForNativeVariant(pvaIn);
                            if (ch == '(')//Create new session
                            {
                                keepSessionClosed = false;
                            }
                            else if (ch == ' ')
                            {
                                // A space keeps the pop-up suppressed only while Ctrl is held; a
                                // plain space clears the suppression.
                                keepSessionClosed = keepSessionClosed && (Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
                            }
                            else if (ch == ',')//Create new session
                            {
                                keepSessionClosed = false;
                            }
                            break;
                        case (uint)VSConstants.VSStd2KCmdID.CANCEL:
                            keepSessionClosed = true;
                            if (SessionIsActive)
                            {
                                m_session.Dismiss();
                            }
                            break;
                    }
                }
                if (nCmdID == STUDIO_OPEN_SIGNATURE_HELP)
                {
                    keepSessionClosed = false;
                }
                //if expression is too long don't trigger signature help
                if (m_textView.TextBuffer.CurrentSnapshot.Length > 2048)
                {
                    keepSessionClosed = true;
                }
                if (bracketPostion == -1)
                {
                    bracketPostion = FindPrecedingOpeningBracket();
                }

                //if the user typed a ( and a session not already active and the session type is valid and ( isn't unbalanced and the
                //platform is in a valid state, then trigger a new session.
                if (bracketPostion > -1 && !keepSessionClosed)
                {
                    if (!SessionIsActive)
                    {
                        CreateSession(bracketPostion);
                    }
                    else
                    {
                        //if there is a session then we need to make sure all the 'related' variables are still correct and if not, recreate the
                        //session
                        if (bracketPostion != sessionRelatedOpenBracketPosition)
                        {
                            //the start of this expression has changed so we need to recreate the session, it is easiest to simply dismiss and
                            //retrigger the session
                            m_session.Dismiss();
                            CreateSession(bracketPostion);
                        }
                        else
                        {
                            //if there is an active session, we should recalculate the current parameter
                            RecalculateCurrentParameter();
                        }
                    }
                }
                else if (SessionIsActive)
                {
                    //nuke the session
                    m_session.Dismiss();
                }
                else
                {
                    RecalculateCurrentParameter();
                }
            }
            return hr;
        }

        /// <summary>
        /// Handle the command Query status.
        /// </summary>
        /// <param name="pguidCmdGroup">GUID, command group.</param>
        /// <param name="cCmds">Commands count.</param>
        /// <param name="prgCmds">Command type array.</param>
        /// <param name="pCmdText">Command text.</param>
        /// <returns></returns>
        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // Only the first command in the array is checked; any batch starting with the
            // open-help command reports success without being forwarded.
            if (prgCmds[0].cmdID == STUDIO_OPEN_SIGNATURE_HELP)
            {
                return VSConstants.S_OK; // Always enabled.
            }
            return m_nextCommandHandler.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }

        /// <summary>
        /// Create session.
        /// </summary>
        /// <param name="relatedBracketPosition">Bracket position.</param>
        private void CreateSession(int relatedBracketPosition)
        {
            IIntellisenseSession session = m_broker.TriggerSignatureHelp(m_textView);
            if (session != null)
            {
                //update state related to the session we just created
                sessionRelatedOpenBracketPosition = relatedBracketPosition;

                m_session = new SignatureHelpSessionWrapper(session);
                m_session.FilterInputEvents();
                m_session.Dismissed += new EventHandler(m_session_Dismissed);
            }
        }

        /// <summary>
        /// Find opening bracket.
        /// </summary>
        /// <returns>Bracket position.</returns>
        private int FindPrecedingOpeningBracket()
        {
            ITextSnapshot snapshot = m_textView.TextBuffer.CurrentSnapshot;
            List<int> apostrophesPositions = new List<int>();
            int position = m_textView.Caret.Position.BufferPosition.Position;
            // Only text left of the caret is scanned.
            char[] arrText = snapshot.GetText().Substring(0, position).ToCharArray();
            for (int i = 0; i < position; i++)
            {
                if (arrText[i] == '\'')
                {
                    apostrophesPositions.Add(i);
                }
            }
            // If the caret is inside a string literal, the scan starts at that literal's opening
            // quote.
            position = SkipString(apostrophesPositions, position);
            position--;

            for (; position >= 0; position--)
            {
                switch (arrText[position])
                {
                    case '\'':
                    case ')':
                    case ']':
                        // Closed pairs and strings to the left are skipped as whole units, so only
                        // an unclosed bracket is returned.
                        position = FindOpeningCharacter(arrText, position, arrText[position]);
                        break;
                    case '(':
                    case '[':
                        return position;
                }
            }

            return -1;
        }

        /// <summary>
        /// Find the opening character that matches a closing one.
        /// </summary>
        /// <param name="arr">Char array.</param>
        /// <param name="position">Current position.</param>
        /// <param name="closing">Character.</param>
        /// <returns>New position</returns>
        private int FindOpeningCharacter(char[] arr, int position, char closing)
        {
            char open;
            switch (closing)
            {
                case ']':
                    open = '[';
                    break;
                case ')':
                    open = '(';
                    break;
                default:
                    open = '\'';
                    break;
            }

            for (int i = position - 1; i >= 0; i--)
            {
                if (arr[i] == open)
                {
                    return i;
                }
                switch (arr[i])
                {
                    case '\'':
                    case ')':
                    case ']':
                        i = FindOpeningCharacter(arr, i, arr[i]);
                        break;
                    default:
                        continue;
                }
            }
            // An unmatched closer returns 0, ending the scan at the start of the text.
            return 0;
        }

        /// <summary>
        /// Skip apostrophes positions.
        /// </summary>
        /// <param name="apostrophesPositions">Apostrophes positions list.</param>
        /// <param name="position">Current position.</param>
        /// <returns>New position</returns>
        private int SkipString(List<int> apostrophesPositions, int position)
        {
            bool isInString = false;
            int i;
            for (i = 0; i < apostrophesPositions.Count; i++)
            {
                if (position <= apostrophesPositions[i])
                {
                    break;
                }
                isInString = !isInString;
            }
            if (!isInString)
            {
                return position;
            }
            // Odd number of quotes before the position: returns the index of the last quote, which
            // opens the literal.
            return apostrophesPositions[i - 1];
        }

        /// <summary>
        /// Recalculate current parameter.
        /// </summary>
        private void RecalculateCurrentParameter()
        {
            if (m_session != null && !m_session.IsDismissed)
            {
                // Get signatures list.
                var signs = m_session.WrappedSession.SelectedSignature as FunctionSignature;
                // Make sure it's not null (can happen in case of suggestion, that doesn't add any signature).
                if (signs != null)
                    signs.ComputeCurrentParameter();
            }
        }

        /// <summary>
        /// Handle the event session dismissed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void m_session_Dismissed(object sender, EventArgs e)
        {
            // Resets the bracket so the next trigger always creates a fresh session.
            sessionRelatedOpenBracketPosition = -1;
        }
    }
}
