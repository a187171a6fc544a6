/*
 * Menu entry for an operating system command, read with its show and wait values from the native
 * OS_MENU_ENTRY_ITEM.
 */
using static TorriMex.Studio.Bridge.MenuEntries;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A menu entry that runs an operating system command.
  /// </summary>
  public class OSMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<OS_MENU_ENTRY_ITEM>
  {
    public string Command { get; set; }

    public char Wait { get; set; }

    public int Show { get; set; }

    protected override void ConvertToDllElement(OS_MENU_ENTRY_ITEM dllElement)
    {
      throw new System.NotImplementedException();
    }

    protected override void ConvertFromDllElement(OS_MENU_ENTRY_ITEM dllElement)
    {
      // Common fields come first; the command string goes through the same helper the base uses
      // for Name, while show and wait are copied as they are.
      base.ConvertFromDllElement(dllElement);
      Command = MarshalObject.UnmarshalAndFreeAnsi(dllElement.command);
      Show = dllElement.show;
      Wait = dllElement.wait;
    }
  }
}
