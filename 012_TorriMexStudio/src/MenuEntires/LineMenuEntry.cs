using static TorriMex.Studio.Bridge.MenuEntries;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A separator line in a menu.
  /// </summary>
  public class LineMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<LINE_MENU_ENTRY_ITEM>
  {
  }
}
