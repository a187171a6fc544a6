/*
 * Lets a template column return the element it hosts in a DataGridCell.
 */
using System.Windows.Controls;
using System.Windows;

namespace TorriMex.Common.Controls
{
    public interface IDataGridTemplateBaseColumn
    {
        FrameworkElement GetContainedElementFromCell(DataGridCell cell);
    }
}
