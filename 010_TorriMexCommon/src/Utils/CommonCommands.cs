/*
 * Defines one shared set of WPF routed commands for the program's views. Each field is created
 * once, when the type initializes, with a name, an owner type and no input gestures, so a command
 * does nothing by itself. Invoking one raises routed events that bubble up from the target element
 * until a CommandBinding for that same instance handles them, and bindings match by instance, not
 * by name.
 */
using System.Windows.Input;

namespace TorriMex.Common.Utils
{
    public static class CommonCommands
    {
        /// <summary>
        /// The string becomes the command's Name property and may differ from the field name, as
        /// "Accept" does here.
        /// </summary>
        public static readonly RoutedCommand AcceptCommand = new RoutedCommand("Accept", typeof(CommonCommands));
        public static readonly RoutedCommand CancelCommand = new RoutedCommand("Cancel", typeof(CommonCommands));
        public static readonly RoutedCommand CancelEditCommand = new RoutedCommand("CancelEdit", typeof(CommonCommands));
        /// <summary>
        /// nameof yields "CloseCommand", which keeps the suffix its neighbours drop.
        /// </summary>
        public static readonly RoutedCommand CloseCommand = new RoutedCommand(nameof(CloseCommand), typeof(CommonCommands));
        public static readonly RoutedCommand CommitEditCommand = new RoutedCommand("CommitEdit", typeof(CommonCommands));
        /// <summary>
        /// Its Name is "Create", without "Item".
        /// </summary>
        public static readonly RoutedCommand CreateItemCommand = new RoutedCommand("Create", typeof(CommonCommands));
        public static readonly RoutedCommand PickItemCommand = new RoutedCommand("PickItem", typeof(CommonCommands));
        public static readonly RoutedCommand ResumeEditCommand = new RoutedCommand("ResumeEdit", typeof(CommonCommands));
        public static readonly RoutedCommand ZoomCommand = new RoutedCommand("Zoom", typeof(CommonCommands));
        public static readonly RoutedCommand HelpCommand = new RoutedCommand("Help", typeof(CommonCommands));
        public static readonly RoutedCommand ModifyCommand = new RoutedCommand("Modify", typeof(CommonCommands));
        public static readonly RoutedCommand DeleteCommand = new RoutedCommand("Delete", typeof(CommonCommands));
        public static readonly RoutedCommand ValidateCommand = new RoutedCommand("Validate", typeof(CommonCommands));
        /// <summary>
        /// Here the Name carries the Command suffix but the field does not.
        /// </summary>
        public static readonly RoutedCommand StartAutocompleteSession = new RoutedCommand("StartAutocompleteSessionCommand", typeof(CommonCommands));
        public static readonly RoutedCommand WrapTextCommand = new RoutedCommand("WrapText", typeof(CommonCommands));
        public static readonly RoutedCommand ShowCommentCommand = new RoutedCommand("ShowComment", typeof(CommonCommands));
    }
}
