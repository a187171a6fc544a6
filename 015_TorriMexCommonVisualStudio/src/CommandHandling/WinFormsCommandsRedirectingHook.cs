/*
 * Performs the same key-to-command redirection for a Windows Forms form, but without
 * ComponentDispatcher. The form itself is registered as the priority command target and receives a
 * PreprocessMessage delegate through IPreProcessMessage, which it calls with its own messages.
 * PreprocessMessage translates keyboard messages with IVsFilterKeys2 against the hook's scope
 * GUIDs. It returns true when a binding matched or a chord began, except for command id 289. The
 * hook target must therefore be a Form that implements both IOleCommandTarget and
 * IPreProcessMessage.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using MSG = System.Windows.Interop.MSG;
using IServiceProvider = System.IServiceProvider;
using W = System.Windows;

namespace TorriMex.Common.VisualStudio.CommandHandling
{
    /// <summary>
    /// Contract a target form implements so that FormMessageFilter can install its key handler as a
    /// delegate that takes a message by ref and returns whether it was handled.
    /// </summary>
    public interface IPreProcessMessage
    {
        PreProcessMessageDelegate ExternalPreProcessMessage { get; set; }
    }

    public delegate bool PreProcessMessageDelegate(ref System.Windows.Forms.Message msg);

    public class WinFormsCommandsRedirectingHook : VisualStudioCommandsRedirectingHook
    {
        public WinFormsCommandsRedirectingHook(IServiceProvider serviceProvider, IOleCommandTarget commandTarget)
            : base(serviceProvider, commandTarget)
        {
        }

        protected override IDisposable AttachToTarget(object hookTarget)
        {
            // Unlike the base hook, the form itself becomes the registered command target, not
            // CommandTarget. The scopes passed are the array as it stands at this moment.
            return new FormMessageFilter(
                (System.Windows.Forms.Form) hookTarget,
                serviceProvider,
                (IOleCommandTarget) hookTarget,
                commandContexts,
                AddPreProcessMessage);
        }

        /// <summary>
        /// Can be written from outside but not read; its value is handed to each new filter, which
        /// stores it.
        /// </summary>
        public Action<System.Windows.Forms.Form> AddPreProcessMessage { private get; set; }

        public class FormMessageFilter : IDisposable
        {
            private const int WM_KEYFIRST = 0x0100;
            private const int WM_KEYLAST = 0x0108;

            private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            private Guid[] commandContexts;
            private IVsFilterKeys2 filterKeys;
            private IntPtr orgWndProc;
            private uint regCookie;
            private IVsRegisterPriorityCommandTarget regService;
            private System.Windows.Forms.Form targetWindow;
            private System.Windows.Forms.Form form;
            private IServiceProvider iServiceProvider;
            private IOleCommandTarget iOleCommandTarget;
            private Action<System.Windows.Forms.Form> AddPreProcessMessage;

            public FormMessageFilter(
                System.Windows.Forms.Form targetWindow,
                IServiceProvider serviceProvider,
                IOleCommandTarget commandTarget,
                Guid[] commandContexts, 
                Action<System.Windows.Forms.Form> AddPreProcessMessage)
            {
                this.targetWindow = targetWindow;
                this.commandContexts = commandContexts;
                form = targetWindow;
                iServiceProvider = serviceProvider;
                iOleCommandTarget = commandTarget;
                this.AddPreProcessMessage = AddPreProcessMessage;

                regService =
                    serviceProvider.GetService(typeof (IVsRegisterPriorityCommandTarget)) as
                        IVsRegisterPriorityCommandTarget;
                filterKeys = (IVsFilterKeys2) serviceProvider.GetService(typeof (SVsFilterKeys));

                log.DebugFormat("Registering {0} as priority command target on {1}.", commandTarget, targetWindow);

                // A failing registration throws before the delegate is installed, and regCookie is
                // what Dispose later unregisters. The cast to IPreProcessMessage that follows
                // throws InvalidCastException for a form that lacks it. The delegate is assigned
                // with '=', so it replaces any handler the form already had.
                ErrorHandler.ThrowOnFailure(
                    regService.RegisterPriorityCommandTarget(
                        0, new CommandTargetWrapper(commandTarget), out regCookie));
                log.DebugFormat("Command registration cookie = {0}", regCookie);

                ((IPreProcessMessage)(object)targetWindow).ExternalPreProcessMessage = new PreProcessMessageDelegate(PreprocessMessage);
            }

            /// <summary>
            /// Forwards both calls unchanged, so the shell holds this wrapper rather than the form.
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

            public delegate void PreTranslationDelegate(ref MSG msg);

            public PreTranslationDelegate BeforeTranslatingCommandCallback { get; set; }

            public delegate void PostTranslationDelegate(ref bool handled);

            public PostTranslationDelegate PostTranslationCallback { get; set; }

            public delegate int WndProcOverride(IntPtr hwnd, uint msg, uint wParam, int lParam);


            #region IDisposable Members

            /// <summary>
            /// Removes only the registration made under regCookie; the form's
            /// ExternalPreProcessMessage is not touched here.
            /// </summary>
            public void Dispose()
            {
                log.DebugFormat("Unhooking command redirection cookie {0}", regCookie);
                ErrorHandler.ThrowOnFailure(
                    regService.UnregisterPriorityCommandTarget(regCookie));
            }

            #endregion

            /// <summary>
            /// Returns true to tell the form the key was consumed. It returns false for messages
            /// outside 0x0100 to 0x0108 and for keys without a binding. Unlike the WPF filter, it
            /// does not check whether the window is active.
            /// </summary>
            private bool PreprocessMessage(ref System.Windows.Forms.Message _msg)
            {
                bool handled = false;
                if (_msg.Msg >= WM_KEYFIRST && _msg.Msg <= WM_KEYLAST)
                {
                    // Only the handle, message id, wParam and lParam go into the shell's MSG.
                    var vsMsg = new Microsoft.VisualStudio.OLE.Interop.MSG
                    {
                        hwnd = _msg.HWnd,
                        lParam = _msg.LParam,
                        wParam = _msg.WParam,
                        message = (uint)_msg.Msg
                    };

                    log.LogMessage(log4net.Core.Level.Finer, "Filtering key message 0x{0:X}, wparam=0x{1:X}, on hwnd 0x{2:X}", vsMsg.message, vsMsg.wParam, vsMsg.hwnd);

                    Guid commandGroup;
                    uint commandId;
                    int unused;

                    int keyComboStartsChord = 0;
                    // 1 is S_FALSE and is replaced by the call's result. A nonzero
                    // keyComboStartsChord means the key opens a multi-key binding.
                    int commandFound = 1;

                    using (LoggingExtensions.Indent())
                    {
                        // Translation looks only at bindings in the commandContexts scopes.
                        commandFound = filterKeys.TranslateAcceleratorEx(new Microsoft.VisualStudio.OLE.Interop.MSG[]
                                {
                                    vsMsg
                                },
                            (uint)__VSTRANSACCELEXFLAGS.VSTAEXF_AllowModalState,
                            (uint)commandContexts.Length,
                            commandContexts,
                            out commandGroup,
                            out commandId,
                            out unused,
                            out keyComboStartsChord);

                        log.LogMessage(log4net.Core.Level.Finer, "Translation result is {0}", commandFound);

                        // Handled when a binding matched (S_OK) or the key starts a chord.
                        handled = (commandFound == VSConstants.S_OK || keyComboStartsChord != 0);

                        // Command id 289 is always passed back to the form as unhandled, whatever
                        // the translation found.
                        if (commandId == 289)
                            handled = false;

                        log.LogMessage(log4net.Core.Level.Finer, "Command was{0}handled.", (handled ? " " : " not "));
                    }
                }
                return handled;
            }
        }
    }
}
