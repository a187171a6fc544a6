using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// When the control is in table mode, its items panel and cells behave according to traditional
    /// grid behavior.
    /// When the control is in Hierarchy mode, the control items panel is styled to show
    /// the items in the hierarcalc data source.There are no fixed rows or frozen columns.
    /// </summary>
    internal enum DataGridMode
    {
        /// <summary>
        /// Table keeps fixed rows and frozen columns; Hierarchy drops both and restyles the items
        /// panel for the hierarchical source.
        /// </summary>
        Table, Hierarchy, SingleColumn
    }
}
