using com.torrimex.controls;
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable
{
	/// <summary>
	/// Result of one drag hit test. BeforeColumn equals the column count when the control goes
	/// after the last column.
	/// </summary>
	public class DragHitTestResult
	{
		public DesignerDragAction DragAction { get; set; }
		public int BeforeColumn { get; set; } // The column index before which the control is inserted, if DragAction == InsertColumn         
		public TableHitTestResult TableHitTestResult { get; set; }
	}
}
