/*
 * Turns a pointer to a native menu entry into the managed entry class that matches its type. It
 * first reads only the common MENU_ENTRY_ITEM header to learn the type. The chosen entry then
 * unmarshals its full structure from the same pointer, and the property change callback is
 * attached last.
 */
using static TorriMex.Studio.Bridge.MenuEntries;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using System;
using System.Runtime.InteropServices;

namespace TorriMex.Studio.MenuEntires
{
  public class MenuEntryFactory : IDataElementFactory
  {
    public IDataElement Create(IntPtr marshalledData, object dataElementManager, PropertyChangeCallback propertyChangeCallback)
    {
      // The header alone is enough to pick the class, because each entry structure derives from
      // MENU_ENTRY_ITEM.
      MENU_ENTRY_ITEM header = (MENU_ENTRY_ITEM)Marshal.PtrToStructure(marshalledData, typeof(MENU_ENTRY_ITEM));

      IMenuEntry menuEntry;
      switch ((MenuEntryType)header.type)
      {
        case MenuEntryType.Menu:
          menuEntry = new MenuTypeMenuEntry();
          break;
        case MenuEntryType.Program:
          menuEntry = new ProgramMenuEntry();
          break;
        case MenuEntryType.Event:
          menuEntry = new EventMenuEntry();
          break;
        case MenuEntryType.OS:
          menuEntry = new OSMenuEntry();
          break;
        case MenuEntryType.Line:
          menuEntry = new LineMenuEntry();
          break;
        case MenuEntryType.Appl:
          menuEntry = new ApplMenuEntry();
          break;
        case MenuEntryType.WindowList:
          menuEntry = new WindowMenuEntry();
          break;
        default:
          menuEntry = null;
          break;
      }

      // The factory passes itself as the manager argument.
      menuEntry.UnmarshalData(marshalledData, this);
      menuEntry.PropertyChangeDelegate = propertyChangeCallback;
      return menuEntry;
    }
  }
}
