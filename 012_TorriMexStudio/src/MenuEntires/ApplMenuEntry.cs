/*
 * Menu entry that holds an application file name plus a pre-load and a post file name, read from
 * the native APPL_MENU_ENTRY_ITEM.
 */
using static TorriMex.Studio.Bridge.MenuEntries;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A menu entry that opens another application.
  /// </summary>
  public class ApplMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<APPL_MENU_ENTRY_ITEM>
  {
    public string ApplFile { get; set; }

    public string PreLoadOperFile { get; set; }

    public string PostOperFile { get; set; }

    protected override void ConvertToDllElement(APPL_MENU_ENTRY_ITEM dllElement)
    {
      throw new System.NotImplementedException();
    }

    protected override void ConvertFromDllElement(APPL_MENU_ENTRY_ITEM dllElement)
    {
      // The base reads Isn, Type and Name first; the three file strings then go through the same
      // helper the base uses for Name.
      base.ConvertFromDllElement(dllElement);
      ApplFile = MarshalObject.UnmarshalAndFreeAnsi(dllElement.applFile);
      PreLoadOperFile = MarshalObject.UnmarshalAndFreeAnsi(dllElement.preLoadOperFile);
      PostOperFile = MarshalObject.UnmarshalAndFreeAnsi(dllElement.postOperFile);
    }
  }
}
