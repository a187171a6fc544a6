/*
 * Intercepts editor commands for an expression text view to drive a completion session: typed
 * letters, digits and dots open or refilter it, commit characters commit the selection, and F1
 * opens help for the selected item. The constructor inserts the handler into the view's command
 * filter chain and binds the WPF start-autocomplete command, and Exec forwards to the next handler
 * whatever it does not consume. The current session lives in m_session, created by
 * TriggerCompletion and cleared by OnSessionDismissed, so each use checks it for null or
 * dismissal. Tab also expands short literal codes before the caret and can run a deferred
 * commit-edit command.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using TorriMex.Common.Utils;
using TorriMex.Studio.Environment;

namespace Studio.VelriRen.Intellisense
{
    internal class ExpressionMethodCompletionHandler : IOleCommandTarget
    {
        /// <summary>
        /// Exec handles this command only while a session exists, and QueryStatus enables it only
        /// while one is active.
        /// </summary>
        private const int STUDIO_HELP_COMMAND = 8201; //Studio F1 Command id 

        private IOleCommandTarget m_nextCommandHandler;
        private ICompletionBroker m_broker;
        private Microsoft.VisualStudio.Shell.SVsServiceProvider m_serviceProvider;
        private IntellisenseSessionWrapper<ICompletionSession> m_session;
        private ITextView m_textView;
        /// <summary>
        /// Static, so it is shared by every handler instance; Exec sets it true or false on each
        /// command, so it reflects only the most recent one, and OpenAutocompleteCommand_Executed
        /// skips opening a session after a paste.
        /// </summary>
        private static bool isPasting;
        /// <summary>
        /// Keys are matched case-insensitively against the text just before the caret when Tab is
        /// pressed; see ReplaceText.
        /// </summary>
        private Dictionary<string, string> textReplaces = new Dictionary<string, string>
        {
            { "'t'l", "'True'LOG" },
            { "'f'l", "'False'LOG" },
            { "''l", "'False'LOG" }
        };

        internal ExpressionMethodCompletionHandler(IVsTextView textViewAdapter, ITextView textView, ICompletionBroker broker, Microsoft.VisualStudio.Shell.SVsServiceProvider serviceProvider)
        {
            m_textView = textView;
            m_broker = broker;
            m_serviceProvider = serviceProvider;

            //add the command to the command chain
            textViewAdapter.AddCommandFilter(this, out m_nextCommandHandler);

            // Lets the StartAutocompleteSession command open a session from outside the command
            // chain; see OpenAutocompleteCommand_Executed.
            CommandBinding startAutocompleteBinding = new CommandBinding(CommonCommands.StartAutocompleteSession, OpenAutocompleteCommand_Executed);
            ((IWpfTextView)textView).VisualElement.CommandBindings.Add(startAutocompleteBinding);

        }

        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Automation drives the editor directly, so its commands pass through untouched.
            if (Microsoft.VisualStudio.Shell.VsShellUtilities.IsInAutomationFunction(m_serviceProvider))
            {
                return m_nextCommandHandler.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
            }
            //make a copy of this so we can look at it after forwarding some commands
            uint commandID = nCmdID;
            char typedChar = char.MinValue;

            // F1 while a session exists opens help for the selected completion's display text and
            // is not forwarded to the editor.
            if (nCmdID == STUDIO_HELP_COMMAND && m_session != null)
            {
                var methodName = m_session.SelectionStatus.Completion.DisplayText;
                CommonCommands.HelpCommand.Execute(methodName, null);

                return VSConstants.S_OK;
            }

            isPasting = (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97 &&
                    nCmdID == (uint)VSConstants.VSStd97CmdID.Paste);

            //make sure the input is a char before getting it
            if (pguidCmdGroup == VSConstants.VSStd2K && nCmdID == (uint)VSConstants.VSStd2KCmdID.TYPECHAR)
            {
                // The char arrives in a VARIANT in pvaIn; for every other command typedChar stays
                // '\0', which is neither whitespace, punctuation nor symbol, so only Return and
                // Tab reach the commit check without a typed char.
                typedChar = (char)(ushort)Marshal.GetObjectForNativeVariant(pvaIn);
            }

            // ReplaceText runs on every Tab and edits the buffer when a key matches; the Tab is
            // consumed here only when a session is open as well, otherwise it goes on to the later
            // Tab handling.
            if (nCmdID == (uint)VSConstants.VSStd2KCmdID.TAB && ReplaceText())
            {
                if (m_session != null && !m_session.IsDismissed)
                {
                    m_session.WrappedSession.Dismiss();
                    return VSConstants.S_OK;
                }
            }

            // True for Return or Tab only.
            bool isBacktabOrReturnOrTab =
                (nCmdID == (uint)VSConstants.VSStd2KCmdID.RETURN || nCmdID == (uint)VSConstants.VSStd2KCmdID.TAB);

            // check for a commit character. Commit the completion if the selected completion is not a full completion
            if (isBacktabOrReturnOrTab || char.IsWhiteSpace(typedChar) || char.IsPunctuation(typedChar) || char.IsSymbol(typedChar))
            {
                if (m_session != null && !m_session.IsDismissed)
                {
                    // A comma never commits: it dismisses the session and is then forwarded like
                    // any other char.
                    if (m_session.SelectionStatus.IsSelected && typedChar != ',')
                    {
                        // Commit the selected completion
                        var selectedCompletion = m_session.SelectionStatus.Completion.InsertionText;
                        // The item type was stored under "itemtype" by the completion source; both
                        // values are captured before Commit, after which the session is dismissed.
                        var itemType = (AutoCompleteItemType)m_session.SelectionStatus.Completion.Properties["itemtype"];
                        m_session.WrappedSession.Commit();

                        // When PassCommandToEditor returns false the key is consumed; when true,
                        // Exec goes on and the char is inserted after the committed text.
                        if (!PassCommandToEditor(itemType, isBacktabOrReturnOrTab, typedChar, selectedCompletion))
                        {
                            return VSConstants.S_OK;
                        }
                    }
                    else
                    {
                        // Force the filter event on the MFC control so we won't have a degree of lag on ESC key event
                        m_session.Dismiss();

                        // Return with nothing selected only closes the list and inserts no line
                        // break.
                        if (nCmdID == (uint)VSConstants.VSStd2KCmdID.RETURN)
                        {
                            return VSConstants.S_OK;
                        }
                    }
                }
            }

            // A Tab not consumed above is offered to the commit-edit command; if that command can
            // run, the Tab never reaches the editor.
            if (nCmdID == (uint)VSConstants.VSStd2KCmdID.TAB)
            {
                CommitEditCommandParameters commandParams = new CommitEditCommandParameters() 
                { 
                    TriggeredByTab = true 
                };

                if (CommonCommands.CommitEditCommand.CanExecute(commandParams, null))
                {
                    // Delay the execution of this command so the TAB will enter the value in edit mode
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => 
                    { 
                        CommonCommands.CommitEditCommand.Execute(commandParams, null);
                        // Queued in the same callback after the commit, so editing resumes only
                        // once the value has been committed.
                        CommonCommands.ResumeEditCommand.Execute(null, null);
                    }));

                    return VSConstants.S_OK;
                }
            }

            // Stays 0, which is S_OK, when Ctrl+Space is swallowed below, since that press must
            // not insert a space.
            int retVal = 0;

            // ctrl + space is used for opening the project global variables
            if (typedChar != ' ' || !Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                //pass along the command so the char is added to the buffer
                retVal = m_nextCommandHandler.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
            }

            // A paste closes any open session after the text is inserted, and no new session is
            // started from it.
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97 &&
                       nCmdID == (uint)VSConstants.VSStd97CmdID.Paste)
            {
                if (m_session != null)
                {
                    m_session.Dismiss();
                    return VSConstants.S_OK;
                }
            }

            // Once set, Exec returns S_OK whatever the next handler returned.
            bool handled = false;
            // Runs after forwarding, so the char is already in the buffer when the list is built
            // or filtered.
            if (ShouldStartSession(typedChar))
            {
                if (m_session == null || m_session.IsDismissed)
                {
                    // no session exists, trigger completion manually 
                    TriggerCompletion(typedChar);

                    // TriggerCompletion can leave m_session null, for example when its Ctrl+Space
                    // commit dismisses the session and OnSessionDismissed clears the field.
                    if (m_session != null)
                    {
                        m_session.WrappedSession.Filter();
                    }
                }
                else // session exists, let it manage it
                {
                    m_session.WrappedSession.Filter();
                }

                handled = true;
            }
            else if (commandID == (uint)VSConstants.VSStd2KCmdID.BACKSPACE
                        || commandID == (uint)VSConstants.VSStd2KCmdID.DELETE) //redo the filter if there is a deletion
            {
                // Backspace and Delete refilter an open session but never open one.
                if (m_session != null && !m_session.IsDismissed)
                {
                    m_session.WrappedSession.Filter();
                }

                handled = true;
            }

            if (handled)
            {
                return VSConstants.S_OK;
            }

            return retVal;
        }

        /// <summary>
        /// Decides, after a completion was committed, whether the typed char is still inserted.
        /// Examples: a .NET item inserted as "Text" followed by '.' gives "Text."; a function
        /// inserted as "Trim(" followed by '(' drops the '(' so "Trim((" is not produced, while
        /// "Trim" plus '(' keeps it. ')' is always kept. Other item types drop the char unless they
        /// are parameters, which keep every char but not Return or Tab, where typedChar is '\0'.
        /// </summary>
        private bool PassCommandToEditor(AutoCompleteItemType itemType, bool isReturnOrTab, char typedChar, string insertedText)
        {
            if (itemType == AutoCompleteItemType.AUTOCOMPLETE_DOTNET && typedChar == '.' && insertedText[insertedText.Length - 1] != '(')
                return true;

            // For a function, a space is kept unless the inserted text already ends in '(' or a
            // space.
            if (itemType == AutoCompleteItemType.AUTOCOMPLETE_FUNCTION && typedChar == ' ' &&
                insertedText[insertedText.Length - 1] != '(' && insertedText[insertedText.Length - 1] != ' ')
                return true;

            if (typedChar == ')')
                return true;

            if (itemType == AutoCompleteItemType.AUTOCOMPLETE_FUNCTION && 
                typedChar == '(' && 
                !insertedText.EndsWith("(") && !insertedText.EndsWith("()"))
                return true;

            if (itemType != AutoCompleteItemType.AUTOCOMPLETE_PARAMETER)
                return false;

            // don't pass in wiht keyboard action return or tab because we don't parse the results of intellisense.
            if (isReturnOrTab)
                return false;

            return true;
        }

        /// <summary>
        /// Asks the next handler first and keeps its return code; only prgCmds[0] is adjusted.
        /// While a session is active, Return stays enabled when an item is selected, and the F1
        /// command is enabled so Exec receives it.
        /// </summary>
        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // Copy back the value from the official completion handler
            int result = m_nextCommandHandler.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);

            // If the session is active, we enable the intellisense method for F1
            if (SessionIsActive())
            {
                if (prgCmds[0].cmdID == (uint)VSConstants.VSStd2KCmdID.RETURN)
                {
                    if (m_session.SelectionStatus.IsSelected)
                    {
                        prgCmds[0].cmdf = (uint)(Constants.MSOCMDF_ENABLED | Constants.MSOCMDF_SUPPORTED);
                        return result;
                    }
                }
                else if (prgCmds[0].cmdID == STUDIO_HELP_COMMAND)
                {
                    prgCmds[0].cmdf = (uint)(Constants.MSOCMDF_ENABLED | Constants.MSOCMDF_SUPPORTED);
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the session once the broker dismisses it, so SessionIsActive turns false and the
        /// next trigger creates a fresh session.
        /// </summary>
        private void OnSessionDismissed(object sender, EventArgs e)
        {
            m_session.Dismissed -= new EventHandler(OnSessionDismissed);
            m_session = null;
        }

        /// <summary>
        /// Takes all buffer text from the start up to the caret and, if it ends with a key of
        /// textReplaces in any case, rewrites that whole range with the key swapped for its value;
        /// text after the caret is left alone. Example: "A='F'L" with the caret at the end becomes
        /// "A='False'LOG". Only the first matching key is applied, and true means the buffer
        /// changed.
        /// </summary>
        private bool ReplaceText()
        {
            string lineText = m_textView.TextBuffer.CurrentSnapshot.GetText().Substring(0, m_textView.Caret.Position.BufferPosition.Position);
            foreach (var replace in textReplaces)
            {
                if (lineText.Length >= replace.Key.Length &&
                    lineText.LastIndexOf(replace.Key, StringComparison.CurrentCultureIgnoreCase) == lineText.Length - replace.Key.Length)
                {
                    var replacedSpan = new Span(0, lineText.Length);
                    lineText = lineText.Substring(0, Math.Max(lineText.Length - replace.Key.Length, 0)) + replace.Value;

                    m_textView.TextBuffer.Replace(replacedSpan, lineText);
                    return true;
                }
            }

            return false;
        }

        private bool SessionIsActive()
        {
            return m_session != null && !m_session.IsDismissed;
        }

        /// <summary>
        /// Order matters: the length limit blocks even Ctrl+Space, and Ctrl+Space works even when
        /// the ExpressionAutoComplete setting is off.
        /// </summary>
        private bool ShouldStartSession(char typedChar)
        {
            if (m_textView.TextBuffer.CurrentSnapshot.Length >= 2049)  // Maximum length of expression
            {
                return false;
            }

            if (typedChar == ' ' && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }

            return StudioEnvironment.EnvironmentItem.ExpressionAutoComplete &&
                (char.IsLetterOrDigit(typedChar) || typedChar == '.');
        }

        /// <summary>
        /// Opens a new wrapped session at the caret, mapped to the first buffer that is not a
        /// projection, and returns false when no such point exists; Start also hooks the wrapper's
        /// key filter. Exec ignores the result and checks m_session instead.
        /// </summary>
        private bool TriggerCompletion(char typedChar)
        {
            SnapshotPoint? caretPoint =
            m_textView.Caret.Position.Point.GetPoint(
                textBuffer => (!textBuffer.ContentType.IsOfType("projection")),
                PositionAffinity.Predecessor);

            if (!caretPoint.HasValue)
            {
                return false;
            }

            // Positive tracking moves the trigger point along when text is inserted at its
            // position.
            m_session = new AutocompleteSessionWrapper(m_broker.CreateCompletionSession(m_textView, caretPoint.Value.Snapshot.CreateTrackingPoint(caretPoint.Value.Position, PointTrackingMode.Positive), true));
            //subscribe to the Dismissed event on the session 
            m_session.Dismissed += this.OnSessionDismissed;
            m_session.Start();

            // Ctrl+Space with a single unique match commits it at once, unless the text after the
            // applicable span starts with '(' once leading whitespace is trimmed; then arguments
            // already follow, and the session is only dismissed.
            if (typedChar == ' ' && m_session != null && m_session.WrappedSession.CompletionSets[0].SelectionStatus.IsUnique)
            {
                ITrackingSpan span = m_session.WrappedSession.CompletionSets[0].ApplicableTo;
                var item = m_textView.TextBuffer.CurrentSnapshot.GetText().Substring(span.GetEndPoint(m_textView.TextBuffer.CurrentSnapshot).Position);
                item = item.TrimStart();
                if (!string.IsNullOrEmpty(item) && item.StartsWith("(")) // methods or functions with parameters
                {
                    m_session.WrappedSession.Dismiss();
                    return false;
                }

                m_session.WrappedSession.Commit();
            }

            return true;
        }

        /// <summary>
        /// Handler for the bound start-autocomplete command: uses the char left of the caret as the
        /// trigger and opens a session only if none is active. It does nothing when the caret is at
        /// the buffer start or the last command was a paste.
        /// </summary>
        private void OpenAutocompleteCommand_Executed(object o, ExecutedRoutedEventArgs e)
        {
            string lineText = m_textView.TextBuffer.CurrentSnapshot.GetText().Substring(0, m_textView.Caret.Position.BufferPosition.Position);

            if (string.IsNullOrEmpty(lineText) || isPasting)
            {
                return;
            }

            char typedChar = lineText[lineText.Length - 1];
            if (ShouldStartSession(typedChar) && !SessionIsActive())
            {
                TriggerCompletion(typedChar);
            }
        }
    }
}
