namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable
{
    public enum DesignerDragAction
    {
        /// <summary>
        /// Each value says how a dropped control joins the table layout: as a new column, beside an
        /// existing column, or moved within its own column.
        /// </summary>
        InsertColumn, //if the control is to be inserted as a new column
        AttachToColumn, //if the control is to be appended to an existing column (either to the column's right or left) 
        MoveControlInSameColumn, //if the control is remain in the same column alone, and only its location in that column is to be changed
    }
}
