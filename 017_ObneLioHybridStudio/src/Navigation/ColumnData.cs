using System;

namespace ObneLio.HybridStudio.Navigation
{
    /// <summary>
    /// A window id and a column id together pick out one column.
    /// </summary>
    struct ColumnData
    {
        // window id
        public Int32 WinId;
        // column id
        public Int32 ColumnId;
    }

}
