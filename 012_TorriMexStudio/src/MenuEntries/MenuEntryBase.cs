/*
 * Common base of the menu entry kinds. It holds the Isn, type and name every entry shares, and it
 * reads them from any native structure derived from MENU_ENTRY_ITEM. Each derived entry that
 * overrides the conversion calls this one first and then reads its own fields. TypeOptions offers
 * the seven entry types as choices.
 */
using System.Collections.ObjectModel;
using static TorriMex.Studio.Bridge.MenuEntries;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.MenuEntires;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.MenuEntries
{
  /// <summary>
  /// Menu entry object class.
  /// </summary>
  /// <typeparam name="MenuEntryObject"> Marshalled menu entry structure </typeparam>
  public abstract class MenuEntryBase<MenuEntryObject> : DataElementBase<MenuEntryObject>, IMenuEntry where MenuEntryObject : MENU_ENTRY_ITEM, new()
  {
    public MenuEntryBase()
    {
    }

    protected override void ConvertToDllElement(MenuEntryObject dllElement)
    {
      throw new System.NotImplementedException();
    }

    protected override void ConvertFromDllElement(MenuEntryObject dllElement)
    {
      // Isn and Type are set only here, since their setters are private.
      Isn = dllElement.isn;
      Type = (MenuEntryType)dllElement.type;
      Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
    }

    public int Isn { get; private set; }

    public int HeaderIsn { get; set; }

    public MenuEntryType Type { get; private set; }

    public string Name { get; set; }

    public ObservableCollection<ChoiceOption> TypeOptions
    {
      get
      {
        // A new collection is built on each read, from these seven types in this order.
        MenuEntryType[] menuEntryTypes = { MenuEntryType.Appl, MenuEntryType.Event, MenuEntryType.Line,
                                          MenuEntryType.WindowList, MenuEntryType.Program, MenuEntryType.OS, MenuEntryType.Menu};

        return ChoiceFactory.GetChoiceOptions(typeof(MenuEntryType), menuEntryTypes, false);
      }
    }
  }
}
