using static TorriMex.Studio.Bridge.MenuEntries;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A Menu-type menu entry in the menu component. If the user selects it, a submenu appears
  /// and the entries inside of it are displayed.
  /// </summary>
  public class MenuTypeMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<MENU_TYPE_MENU_ENTRY>
  {
    public bool IsWindowsMenu;

    protected override void ConvertToDllElement(MENU_TYPE_MENU_ENTRY dllElement)
    {
      throw new System.NotImplementedException();
    }

    /// <summary>
    /// Reads the shared fields first, then the IsWindowsMenu flag.
    /// </summary>
    protected override void ConvertFromDllElement(MENU_TYPE_MENU_ENTRY dllElement)
    {
      base.ConvertFromDllElement(dllElement);
      IsWindowsMenu = dllElement.isWindowsMenu;
    }
  }
}
