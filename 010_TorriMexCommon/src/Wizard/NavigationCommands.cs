/*
 * Defines four WPF routed commands for wizard navigation: next, back, finish and cancel.
 * NavigationCommands owns all four, so buttons and handlers can bind to the same shared instances.
 */
namespace TorriMex.Common.Wizard
{
    using System.Windows.Input;

    public static class NavigationCommands
    {
        public static readonly RoutedCommand NextCommand =
            new RoutedCommand(@"Next", typeof(NavigationCommands));

        public static readonly RoutedCommand BackCommand =
            new RoutedCommand(@"Back", typeof(NavigationCommands));

        public static readonly RoutedCommand FinishCommand =
            new RoutedCommand(@"Finish", typeof(NavigationCommands));

        public static readonly RoutedCommand CancelCommand =
               new RoutedCommand(@"Cancel", typeof(NavigationCommands));
    }
}
