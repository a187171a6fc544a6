/*
 * Menu entry as a table line whose Type is shown as a combo box bound to Data.TypeOptions and
 * whose Name is an editable column; Type has no setter here.
 */
namespace TorriMex.Studio.MenuEntires
{
    using System;
    using System.Windows;
    using System.Collections.ObjectModel;
    using TorriMex.Studio.DataElement;
    using TorriMex.Studio.Property;
    using TorriMex.Studio.Builders;
    using TorriMex.Studio.Program;
    using TorriMex.Studio.Utils;

    public interface IMenuEntry:ITableElement
    {
        [ColumnProperties(ControlType = ControlTypes.ComboBox, ItemsSourceBindingPath = "Data.TypeOptions")]
        MenuEntryType Type { get; }

        ObservableCollection<ChoiceOption> TypeOptions { get; }

        [ColumnProperties()]
        string Name { get; set; }
    }
}
