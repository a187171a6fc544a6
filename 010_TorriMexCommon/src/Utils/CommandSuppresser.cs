namespace TorriMex.Common.Utils
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Suppresses a particular command within part of an application
    /// by registering a routed "can execute" event handler which
    /// sets CanExecute to false. The event is handled for the specified
    /// element and all its children.
    /// </summary>
    /// <remarks>
    /// The effect is that any controls which use the specified command
    /// will see that it can not execute, and therefore appear disabled.
    /// (If the command is not disabled properly and the user performs the
    /// keyboard gesture associated with the command, then the keyboard
    /// event will not be suppressed by this class, and the gesture will
    /// therefore lead to command execution. Only explicit command invocation
    /// is suppressed.)
    /// </remarks>
    public class CommandSuppresser : IDisposable
    {
        private readonly FrameworkElement lockedElement;
        private readonly RoutedCommand suppressedCommand;

        public CommandSuppresser(RoutedCommand suppressedCommand,
            FrameworkElement lockedElement)
        {
            this.lockedElement = lockedElement;
            this.suppressedCommand = suppressedCommand;
            // A preview handler on this element runs while the event tunnels down, before handlers
            // on descendants, and marking it handled stops them from re-enabling the command.
            CommandManager.AddPreviewCanExecuteHandler(
                lockedElement, PreviewCanExecute);
        }

        public void Dispose()
        {
            // Until this runs, the element holds a reference to this instance through the handler
            // delegate.
            CommandManager.RemovePreviewCanExecuteHandler(
                this.lockedElement, this.PreviewCanExecute);
        }

        private void PreviewCanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            // Compared by reference, so only this exact command instance is suppressed and all
            // other commands pass through untouched.
            if (this.suppressedCommand == e.Command)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }
    }
}
