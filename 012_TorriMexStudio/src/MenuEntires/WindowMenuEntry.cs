/*
 * Menu entry for the window list, with no fields beyond the common ones.
 */
using static TorriMex.Studio.Bridge.MenuEntries;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A menu entry that lists the open windows.
  /// </summary>
  public class WindowMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<WINDOWLIST_MENU_ENTRY_ITEM>
  {
    protected override void ConvertToDllElement(WINDOWLIST_MENU_ENTRY_ITEM dllElement)
    {
      throw new System.NotImplementedException();
    }

    protected override void ConvertFromDllElement(WINDOWLIST_MENU_ENTRY_ITEM dllElement)
    {
      // Only the common Isn, Type and Name are read.
      base.ConvertFromDllElement(dllElement);
    }
  }
}
