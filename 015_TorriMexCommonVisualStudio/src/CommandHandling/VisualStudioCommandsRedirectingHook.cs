/*
 * Routes keystrokes in an active WPF window through Visual Studio's key bindings and sends the
 * resulting commands to a given IOleCommandTarget. AttachToTarget builds a MessageFilter for the
 * window with the scope GUIDs collected so far. The filter registers the target, through a
 * forwarding wrapper, as a priority command target, and listens to the messages that WPF's
 * ComponentDispatcher filters on the thread. For keyboard messages it asks IVsFilterKeys2 to
 * translate the key within those scopes and marks matched keys handled, apart from a fixed list of
 * command ids. Optional callbacks run before and after translation, and disposing the filter
 * removes both hooks.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using MSG = System.Windows.Interop.MSG;
using IServiceProvider = System.IServiceProvider;
using log4net;
using log4net.Core;
using System.Reflection;

namespace TorriMex.Common.VisualStudio.CommandHandling
{
    public class VisualStudioCommandsRedirectingHook : HookBase
    {
        /// <summary>
        /// 0x0100 is WM_KEYDOWN and 0x0108 the classic WM_KEYLAST, so the range test admits only
        /// keyboard messages; WM_MOUSEMOVE (0x0200), for example, is ignored.
        /// </summary>
        private const int WM_KEYFIRST = 0x0100;
        private const int WM_KEYLAST = 0x0108;

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Scope GUIDs passed to TranslateAcceleratorEx. The array starts empty and only grows,
        /// through AddTranslationScope.
        /// </summary>
        protected Guid[] commandContexts = new Guid[0];
        protected IServiceProvider serviceProvider;

        public VisualStudioCommandsRedirectingHook(IServiceProvider serviceProvider, IOleCommandTarget commandTarget)
        {
            this.serviceProvider = serviceProvider;
            this.CommandTarget = commandTarget;
        }

        public IOleCommandTarget CommandTarget { get; private set; }

        public void AddTranslationScope(params Guid[] scopeContextGuids)
        {
            // Union drops duplicates and builds a new array, so adding {A, B} to {A} gives {A, B}.
            // Filters that are already attached keep the array they were given, so scopes added
            // later apply only to later attachments.
            commandContexts = commandContexts.Union(scopeContextGuids).ToArray();
        }

        protected override IDisposable AttachToTarget(object hookTarget)
        {
            // The hook target must be a WPF Window; any other object makes this cast throw.
            var messageFilter = new MessageFilter((Window)hookTarget, serviceProvider, CommandTarget, commandContexts);
            InitializeMessageFilter(messageFilter);
            return messageFilter;
        }

        /// <summary>
        /// Runs after the filter has registered itself and before it is returned, where a subclass
        /// can set the filter's callbacks.
        /// </summary>
        protected virtual void InitializeMessageFilter(MessageFilter messageFilter) 
        { 
        }

        public class MessageFilter : IDisposable
        {
            private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            private Guid[] commandContexts;
            private IVsFilterKeys2 filterKeys;
            private uint regCookie;
            private IVsRegisterPriorityCommandTarget regService;
            private Window targetWindow;

            public MessageFilter(Window targetWindow, IServiceProvider serviceProvider, IOleCommandTarget commandTarget, Guid[] commandContexts)
            {
                this.targetWindow = targetWindow;
                this.commandContexts = commandContexts;

                // regService is fetched with 'as', so a missing service shows up as a
                // NullReferenceException at the registration below. filterKeys uses a direct cast,
                // which throws at once on a wrong type.
                this.regService = serviceProvider.GetService(typeof(IVsRegisterPriorityCommandTarget)) as IVsRegisterPriorityCommandTarget;
                this.filterKeys = (IVsFilterKeys2)serviceProvider.GetService(typeof(SVsFilterKeys));

                log.DebugFormat("Registering {0} as priority command target on {1}.", commandTarget, targetWindow);

                // ThrowOnFailure turns a failing HRESULT into an exception, so a constructor that
                // returns holds a valid regCookie, the handle Dispose needs to unregister.
                ErrorHandler.ThrowOnFailure(
                    regService.RegisterPriorityCommandTarget(0, new CommandTargetWrapper(commandTarget), out regCookie));
                log.DebugFormat("Command registration cookie = {0}", regCookie);

                // The handler is subscribed last, so messages are filtered only once registration
                // has succeeded. It runs for each message the thread's WPF pump filters, which is
                // why the handler starts with cheap checks.
                ComponentDispatcher.ThreadFilterMessage += HandleThreadFilterMessage;
            }

            /// <summary>
            /// Passes both calls through unchanged, so the shell holds this wrapper rather than the
            /// caller's target object.
            /// </summary>
            private class CommandTargetWrapper : IOleCommandTarget
            {
                private IOleCommandTarget wrappedTarget;

                public CommandTargetWrapper(IOleCommandTarget wrappedTarget)
                {
                    this.wrappedTarget = wrappedTarget;
                }

                public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
                {
                    return wrappedTarget.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
                }

                public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
                {
                    return wrappedTarget.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
                }
            }

            /// <summary>
            /// Runs before the message is copied for translation and may rewrite it through ref,
            /// which changes what gets translated.
            /// </summary>
            public delegate void PreTranslationDelegate(ref MSG msg);
            public PreTranslationDelegate BeforeTranslatingCommandCallback { get; set; }

            public delegate void PostTranslationDelegate(ref bool handled);
            /// <summary>
            /// Receives the handled flag after the exclusion list has been applied and may
            /// overwrite it; the value it leaves is what WPF sees.
            /// </summary>
            public PostTranslationDelegate PostTranslationCallback { get; set; }

            #region IDisposable Members

            /// <summary>
            /// Should run for each constructed filter, because the static ComponentDispatcher event
            /// would otherwise keep the filter reachable and the command target registered.
            /// </summary>
            public void Dispose()
            {
                log.DebugFormat("Unhooking command redirection cookie {0}", regCookie);
                ComponentDispatcher.ThreadFilterMessage -= HandleThreadFilterMessage;

                ErrorHandler.ThrowOnFailure(
                    regService.UnregisterPriorityCommandTarget(regCookie));
            }

            #endregion

            /// <summary>
            /// Only unhandled keyboard messages that arrive while targetWindow is active are
            /// translated. Every other message passes through with handled untouched.
            /// </summary>
            private void HandleThreadFilterMessage(ref MSG msg, ref bool handled)
            {
                // already handled? Leave it to whoever is responsible for it
                if (handled)
                    return;

                // Message has nothing to do with my associated window
                if (!targetWindow.IsActive)
                    return;

                if (msg.message >= WM_KEYFIRST && msg.message <= WM_KEYLAST)
                {
                    if (BeforeTranslatingCommandCallback != null)
                        BeforeTranslatingCommandCallback(ref msg);

                    // Only hwnd, message, wParam and lParam are copied into the shell's MSG; the
                    // message time and cursor position are not.
                    var vsMsg = new Microsoft.VisualStudio.OLE.Interop.MSG
                    {
                        hwnd = msg.hwnd,
                        lParam = msg.lParam,
                        wParam = msg.wParam,
                        message = (uint)msg.message
                    };

                    log.LogMessage(Level.Finer, "Filtering key message 0x{0:X}, wparam=0x{1:X}, on hwnd 0x{2:X}", vsMsg.message, vsMsg.wParam, vsMsg.hwnd);

                    Guid commandGroup;
                    uint commandId;
                    int unused;

                    // commandFound starts at 1 (S_FALSE) and is overwritten by the call.
                    // keyComboStartsChord becomes nonzero when the key is the first stroke of a
                    // multi-key binding.
                    int keyComboStartsChord = 0;
                    int commandFound = 1;

                    using (LoggingExtensions.Indent())
                    {
                        // The single message is matched only against bindings in the
                        // commandContexts scopes, with VSTAEXF_AllowModalState passed as the flag.
                        commandFound = filterKeys.TranslateAcceleratorEx(new Microsoft.VisualStudio.OLE.Interop.MSG[] { vsMsg },
                            (uint)__VSTRANSACCELEXFLAGS.VSTAEXF_AllowModalState,
                            (uint)commandContexts.Length,
                            commandContexts,
                            out commandGroup,
                            out commandId,
                            out unused,
                            out keyComboStartsChord);

                        log.LogMessage(Level.Finer, "Translation result is {0}", commandFound);

                        // A key counts as handled when a binding matched (S_OK) or the key starts a
                        // chord. WPF does not dispatch a message once a filter marks it
                        // handled. The ids listed below are then cleared, so those keys reach the
                        // window whatever the translation found.
                        handled = (commandFound == VSConstants.S_OK || keyComboStartsChord != 0);

                        // Do not handle these commands
                        if (commandId == 103 || commandId == 12 || commandId == (uint)VSConstants.VSStd97CmdID.SelectAll ||
                            commandId == (uint)VSConstants.VSStd97CmdID.Paste || commandId == (uint)VSConstants.VSStd97CmdID.Copy || commandId == (uint)VSConstants.VSStd97CmdID.Cut ||
                            commandId == (uint)VSConstants.VSStd97CmdID.Delete || commandId == (uint)VSConstants.VSStd97CmdID.Undo || commandId == (uint)VSConstants.VSStd97CmdID.Redo)
                            handled = false;

                        if (PostTranslationCallback != null)
                            PostTranslationCallback(ref handled);

                        log.LogMessage(Level.Finer, "Command was{0}handled.", (handled ? " " : " not "));
                    }
                }
            }
        }
    }
}
