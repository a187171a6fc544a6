/*
 * Builds the grid column for color names, giving it a proportional share of the grid width and a
 * maximum width.
 */
using System.Reflection;
using System.Windows.Controls;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.Dialog.Color;

namespace TorriMex.Studio.Environment
{
    class ColorNameColumnFactory : IColumnFactory
    {
        #region IColumnFactory Members

        public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            ColorNameColumn column = new ColorNameColumn();
            
            column.ShowLongTextToolTip = true;

            // A weight of 1 gives this column one share when the grid divides spare width among
            // proportional columns.
            ProportionalColumnDistribution.SetColumnLayoutRule(column, new ProportionalColumnLayoutRule(1D));

            // The cap is the rendered width of 30 'W' characters in the owning grid, and
            // ShowLongTextToolTip is set for text that runs past it.
            column.MaxWidth = AttributeAwareColumnBuilder.GetTextRenderWidth(new string('W', 30), null, columnOwner);

            return column;
        }

        #endregion
    }
}
