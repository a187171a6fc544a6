/*
 * Routes mapped commands to the WPF window that a hook is attached to. For a window target,
 * AttachToTarget wraps the base message filter. When the window loads, the window, or its dialog
 * content, that implements ICommandHandler becomes the service's MappedCommandsTarget. Dispose
 * puts back the target that was current before the load. A per-message flag is cleared in the
 * filter's before-translation callback and set by the service's CommandHandled event. The
 * post-translation callback then ORs it into the handled result.
 */
using System;
using Microsoft.VisualStudio.OLE.Interop;
using TorriMex.Common.VisualStudio.CommandHandling;
using System.Windows;
using System.Windows.Interop;
using TorriMex.Studio.Forms;
using static TorriMex.Common.VisualStudio.CommandHandling.VisualStudioCommandsRedirectingHook;
using System.Windows.Forms;
using TorriMex.Common.Controls;

namespace Studio.VSIntegration.CommandHandling
{
    public class MappedCommandsTargetHook : VisualStudioCommandsRedirectingHook
    {
        public MappedCommandsTargetHook(System.IServiceProvider site, MappedCommandsService commandsService)
            : base(site, commandsService)
        {

        }

        private MappedCommandsService MappedCommandsService
        {
            get
            {
                // Assumes the base CommandTarget is the MappedCommandsService given to the
                // constructor; any other type makes this cast throw InvalidCastException.
                return (MappedCommandsService)(IOleCommandTarget)base.CommandTarget;
            }
        }

        protected override IDisposable AttachToTarget(object hookTarget)
        {
            var messageFilter = base.AttachToTarget(hookTarget);
            var window = (hookTarget as Window);

            if (window != null)
            {
                // The base result must be a MessageFilter, because the wrapper replaces its
                // translation callbacks and disposes it in its own Dispose.
                messageFilter = new CommandServiceMessageFilter(window, MappedCommandsService, (MessageFilter)messageFilter);
            }
            else
            {
                // Non-window targets get no mapped handler, so the service has no
                // MappedCommandsTarget while they are hooked.
                MappedCommandsService.MappedCommandsTarget = null;
            }

            return messageFilter;
        }


        private class CommandServiceMessageFilter : IDisposable
        {
            private MappedCommandsService commandsService;
            private bool commandWasHandled;
            private MessageFilter messageFilter;
            private ICommandHandler supecededCommandHandler;

            public CommandServiceMessageFilter(Window target, MappedCommandsService commandsService, MessageFilter messageFilter)
            {
                target.Loaded += Window_Loaded;
                target.Unloaded += Window_Unloaded;

                this.messageFilter = messageFilter;

                messageFilter.BeforeTranslatingCommandCallback = ClearCommandHandledFlag;
                messageFilter.PostTranslationCallback = CheckCommandHandledFlag;

                this.commandsService = commandsService;
            }

            public void Dispose()
            {
                // Restores the handler captured on load; if Loaded never fired this is still null
                // and clears the target.
                commandsService.MappedCommandsTarget = supecededCommandHandler;
                messageFilter.Dispose();
                messageFilter = null;
            }

            private void CheckCommandHandledFlag(ref bool handled)
            {
                // The OR keeps a true already set by the filter, so the flag can only mark a
                // message handled, never unmark it.
                handled |= commandWasHandled;
            }
            private void ClearCommandHandledFlag(ref System.Windows.Interop.MSG msg)
            {
                commandWasHandled = false;
            }

            private void Window_Loaded(object sender, RoutedEventArgs args)
            {
                Window window = (sender as Window);
                // Unsubscribing makes this run once per wrapper, so the superseded handler is
                // captured only on the first load.
                window.Loaded -= Window_Loaded;

                supecededCommandHandler = commandsService.MappedCommandsTarget;

                if (window is TorriMex.Common.Forms.DialogWindow)
                {
                    var content = ((TorriMex.Common.Forms.DialogWindow)window).ContentProvider.ContentPresenter;

                    if (content is ICommandHandler)
                    {
                        commandsService.MappedCommandsTarget = ((ICommandHandler)content);
                    }
                    else
                    {
                        // Falls back to searching the content's visual children. If the window is
                        // neither a DialogWindow nor an ICommandHandler, the current target is
                        // left as it was.
                        commandsService.MappedCommandsTarget = content.GetVisualChild<ICommandHandler>();
                    }
                }
                else if (window is ICommandHandler)
                {
                    commandsService.MappedCommandsTarget = ((ICommandHandler)window);
                }

                commandsService.CommandHandled += MappedCommandsService_CommandHandled;
            }

            private void MappedCommandsService_CommandHandled(object sender, OleCommandHandledEventArgs e)
            {
                commandWasHandled = true;
            }

            private void Window_Unloaded(object sender, RoutedEventArgs e)
            {
                // Stops CommandHandled from marking messages once the window leaves the tree;
                // Loaded was already removed, so it does not subscribe again.
                commandsService.CommandHandled -= MappedCommandsService_CommandHandled;
                ((Window)sender).Unloaded -= Window_Unloaded;
            }
        }
    }
}
