using System.Collections.Generic;

namespace Torrimex.iBolt.Common.Controls.PickList
{
    /// <summary>
    /// One tab of a PickListWithTabs: its header, the window title while it is selected, its rows
    /// and its columns.
    /// </summary>
    public interface ITabbedPickListProvider
    {
        string PickListTabHeader { get; }
        string PickListWindowTitle { get; }
        List<IPickListItem> Items { get; }
        List<PickListColumnDefinition> PickListColumns { get; }
    }

    /// <summary>
    /// A row of a pick list; the list numbers the rows through Index.
    /// </summary>
    public interface IPickListItem
    {
        int Index { get; set; }
    }

    /// <summary>
    /// A text column of a pick list: its header and the row property it shows.
    /// </summary>
    public class PickListColumnDefinition
    {
        public string Header { get; set; }
        public string BindingPath { get; set; }
    }
}
