/*
 * Text column whose editing cells load the DateTextEditingCellTemplate resource.
 */
namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class DateColumn : BaseTextColumn
    {
        protected internal override string CellEditingTemplateName { get { return "DateTextEditingCellTemplate"; } }
    }
}
