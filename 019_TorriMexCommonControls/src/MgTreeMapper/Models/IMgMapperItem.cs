/*
 * A node in a mapper schema tree with a name, a kind, a settable color and child nodes. It carries
 * flags for condition, expression and filter, and actions to select it and show its properties.
 */
using System.Collections.ObjectModel;

namespace TorriMex.Common.Controls.MgTreeMapper.Models
{
    public interface IMgMapperItem
    {
        string Name { get; }
        MapperItemType Type { get; }
        int Color { get; set; }
        void Select();
        void ShowProperties();
        ObservableCollection<IMgMapperItem> Children { get; }
        bool HasCondition { get; }
        bool HasExpression { get; }
        bool HasFilter { get; }
    }
}
