/*
 * Menu entry holding a trigger, an event code and a destination context, filled from the native
 * EVENT_MENU_ENTRY_ITEM.
 */
using static TorriMex.Studio.Bridge.MenuEntries;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A menu entry that raises an event.
  /// </summary>
  public class EventMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<EVENT_MENU_ENTRY_ITEM>
  {
    public TriggerClass Trigger;

    public EventMenuEntry()
    {
      // Created up front so that ConvertFromDllElement can fill it in place.
      Trigger = new TriggerClass(null);
    }

    public int Code { get; set; }

    public string DestinationContext { get; set; }

    protected override void ConvertFromDllElement(EVENT_MENU_ENTRY_ITEM dllElement)
    {
      base.ConvertFromDllElement(dllElement);
      // The trigger converts its own nested structure after the common fields are read.
      Trigger.ConvertFromDllElement(dllElement.trigger);
      Code = dllElement.code;
      DestinationContext = MarshalObject.UnmarshalAndFreeAnsi(dllElement.destinationContext);
    }

    protected override void ConvertToDllElement(EVENT_MENU_ENTRY_ITEM dllElement)
    {
      throw new System.NotImplementedException();
    }
  }
}
