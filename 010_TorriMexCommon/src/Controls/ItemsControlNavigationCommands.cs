/*
 * Declares four routed commands, owned by this class, for moving to the next, previous, first or
 * last item; no gestures or handlers are attached here.
 */
using System.Windows.Input;

namespace TorriMex.Common.Controls
{
  public static class ItemsControlNavigationCommands
  {
    public static RoutedCommand MoveToNextItemCommand = new RoutedCommand("MoveToNextItem", typeof(ItemsControlNavigationCommands));

    public static RoutedCommand MoveToPreviousItemCommand = new RoutedCommand("MoveToPreviousItem", typeof(ItemsControlNavigationCommands));

    public static RoutedCommand MoveToFirstItemCommand = new RoutedCommand("MoveToFirstItem", typeof(ItemsControlNavigationCommands));

    public static RoutedCommand MoveToLastItemCommand = new RoutedCommand("MoveToLastItem", typeof(ItemsControlNavigationCommands));
  }
}
