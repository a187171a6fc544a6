using System.Drawing;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
    /// <summary>
    /// An entry of the studio's toolbox panes (an item or a group header): how it is drawn,
    /// clicked, expanded and filtered.
    /// </summary>
    public interface IMagicToolBoxPaneItem
    {
        void ItemClicked(ToolboxHost toolBoxHost);

        void DrawItem(Graphics g, Rectangle rect, StringFormat format, Font font);

        void DrawSelectedItem(Graphics g, Rectangle rect);

        void PaintBackground(Graphics g, Rectangle rect);

        void ExpandCollapse(bool shouldExpand, ToolboxHost toolBoxHost);

        bool MeetsCondition(string filter);
    }
}
