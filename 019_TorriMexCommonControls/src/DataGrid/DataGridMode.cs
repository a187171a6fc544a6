/*
 * Three grid layouts: table, hierarchy, or a single column.
 */
namespace TorriMex.Common.Controls.DataGrid
{
    enum DataGridMode
    {
        Table,
        Hierarchy,
        SingleColumn
    }
}
