/*
 * Shows where controls will land while they are dragged over a designer table. OnDragOver records
 * the web-client flag and runs DragHitTest. DragHitTest turns the pointer position into a
 * DragHitTestResult: insert a column, attach to a column, or move within the same column, plus a
 * column index. IndicateDragOver then sizes and shows the one DesignerDragIndicator owned by this
 * object. CalculateColumnSide splits a column's width into zones of 20, 60 and 20 percent, which
 * choose between inserting before, attaching and inserting after. OnDragStop hides the indicator.
 */
using com.torrimex.controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DD = TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable;
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable
{
	public class TableConrolDesignerDrag
	{
		#region Members
		DesignerTableControl tableControl;
		DesignerDragIndicator dragIndicator;
		/// <summary>
		/// None is only a starting value in CalculateColumnSide, where every branch replaces it.
		/// </summary>
		internal enum ColumnSide
		{
			None,//No column exists
			Beggining,
			Middle,
			End
		}
		private bool isWebClient;

		#endregion //Members
		#region Methods

		public TableConrolDesignerDrag(DesignerTableControl tableControl)
		{
			this.tableControl = tableControl;
			this.dragIndicator = new DesignerDragIndicator();
		}

		/// <summary>
		/// x is the offset reported by findColumnByX for the pointer shifted by the table's
		/// horizontal corner. It is compared with the column width: for a width of 100, x = 15
		/// gives Beggining, 50 gives Middle and 85 gives End.
		/// </summary>
		ColumnSide CalculateColumnSide(Point pt, TableColumn tableColumn) 
		{
			int x;
			tableControl.findColumnByX(tableControl.getXCorner() + pt.X, out x);
			ColumnSide result = ColumnSide.None;
			int width = tableColumn.Width;
			if (x < (width * 0.2))
			{
				result = ColumnSide.Beggining;
			}
			else if (x < (width * 0.8))
			{
				result = ColumnSide.Middle;
			}
			else
			{
				result = ColumnSide.End;
			}
			return result;
		}
		
		/// <summary>
		/// The web-client flag is stored before hit testing, because IndicateDragOver reads it to
		/// choose how the header indicator is shown.
		/// </summary>
		public void OnDragOver(List<IComponent> components, Point pt, bool isWebClient=false)
		{
			if (dragIndicator != null)
			{
				this.isWebClient = isWebClient;
				DragHitTestResult dragHitTest = DragHitTest(components, pt);
				IndicateDragOver(components, dragHitTest);
			}
		}
		
		private void IndicateDragOver(List<IComponent> components, DragHitTestResult dragHitTest)
		{
			//Indicate status
			if (dragIndicator != null)
			{
				// A same-column move shows the indicator here, then falls through so the rectangle
				// can be set below.
				if (dragHitTest.DragAction == DesignerDragAction.MoveControlInSameColumn)
				{
					if (dragHitTest.TableHitTestResult.Area == TableHitTestArea.Header)
					{
						this.dragIndicator.ShowOnHeader(this.tableControl);
					}
					else
					{
						this.dragIndicator.Show(this.tableControl);
					}
				}

				// An index at or past the column count means "after the last column" and is
				// represented by Int32.MaxValue.
				int beforeColumn = (dragHitTest.BeforeColumn < tableControl.ColumnCount ? dragHitTest.BeforeColumn : Int32.MaxValue);
				bool atTheEnd = false;
				// With a horizontal scroll bar, the end position is drawn on the last column's
				// rectangle and flagged as atTheEnd, so the bar goes on that column's far edge.
				if (beforeColumn == Int32.MaxValue && tableControl.IsHorizontalScrollBarVisible && tableControl.ColumnCount > 0)
				{
					beforeColumn = tableControl.ColumnCount - 1;
					atTheEnd = true;
				}
				Rectangle rect = tableControl.GetColumnRectangle(beforeColumn, true);
				// Attaching or moving over the header highlights the whole column width across the
				// header height. A web-client table uses Show, while other tables use
				// ShowOnHeader, and the method returns here.
				if (dragHitTest.TableHitTestResult.Area == TableHitTestArea.Header)
				{
					if (dragHitTest.DragAction == DesignerDragAction.AttachToColumn ||
						dragHitTest.DragAction == DesignerDragAction.MoveControlInSameColumn)
					{
						rect = tableControl.GetColumnRectangle(beforeColumn, false);
						Rectangle headerRect = tableControl.GetHeaderRectangle();
						this.dragIndicator.Rectangle =  new Rectangle(rect.Left, headerRect.Top, rect.Width, headerRect.Height);
						if (this.isWebClient)
							this.dragIndicator.Show(this.tableControl);
						else
						this.dragIndicator.ShowOnHeader(this.tableControl);
						return;
					}
				}
				// Inserts become a bar INSERT_INDICATOR_WIDTH pixels wide. With right-to-left
				// layout the side flips. For a column at X = 200 with width 120 and atTheEnd set,
				// the bar starts at 200 + 120 - 8 = 312.
				if (dragHitTest.DragAction != DesignerDragAction.AttachToColumn &&
					dragHitTest.DragAction != DesignerDragAction.MoveControlInSameColumn)
				{
					if (tableControl.RightToLeftLayout)
						atTheEnd = !atTheEnd;
					if (atTheEnd)
						rect.X = rect.X + rect.Width - DesignerDragIndicator.INSERT_INDICATOR_WIDTH;
					rect.Width = DesignerDragIndicator.INSERT_INDICATOR_WIDTH;
					// When there is no scroll bar, the end-of-table bar is clamped into the client
					// area. With a client width of 500 and a bar starting at 497, X becomes 492.
					if (beforeColumn == tableControl.ColumnCount || beforeColumn == Int32.MaxValue)
					{
						//drag beyond right edge, we should ensure that dragging indicator width stay visible
						if (!tableControl.IsHorizontalScrollBarVisible)
						{
							if (rect.X + rect.Width > tableControl.ClientSize.Width)
							{
								rect.X = tableControl.ClientSize.Width - rect.Width;
							}
							else if (rect.X < 0)
							{
								rect.X = 0;
							}
						}
					}
				}
				this.dragIndicator.Rectangle  = rect;
				this.dragIndicator.Show(this.tableControl);
			}
		}

		/// <summary>
		/// The default action is an inserted column. The move check looks only at the first dragged
		/// IDesignerComponent and returns early with that column's index. Otherwise the column side
		/// sets BeforeColumn: Beggining keeps the column's index, Middle keeps it and switches to
		/// attaching, and End uses index + 1. A miss on every column targets Columns.Count, the
		/// position after the last column.
		/// </summary>
		internal DragHitTestResult DragHitTest(List<IComponent> components, Point pt)
		{
			TableHitTestResult tableHitTest = tableControl.HitTest(pt);
			DragHitTestResult dragHitTestResult = new DragHitTestResult();
			dragHitTestResult.TableHitTestResult = tableHitTest;
			TableColumn tableColumn = tableHitTest.TableColumn;
			dragHitTestResult.DragAction = DesignerDragAction.InsertColumn; 
			if (tableColumn != null)
			{
				ColumnSide columnSide = CalculateColumnSide(pt, tableColumn);
				if (components.Count > 0)
				{
					if (IsMoveAction(components.Where(x => x is IDesignerComponent).FirstOrDefault() as IDesignerComponent, tableColumn.Index))
					{
						dragHitTestResult.DragAction = DesignerDragAction.MoveControlInSameColumn;
						dragHitTestResult.BeforeColumn = tableColumn.Index;
						return dragHitTestResult;
					}
				}
				switch (columnSide)
				{
					case ColumnSide.None:
						//We will insert the control into the last column
						dragHitTestResult.BeforeColumn = tableControl.Columns.Count;
						break;
					case ColumnSide.Beggining:
						dragHitTestResult.BeforeColumn = tableColumn.Index;
						break;
					case ColumnSide.Middle:
						dragHitTestResult.BeforeColumn = tableColumn.Index;
						dragHitTestResult.DragAction = DesignerDragAction.AttachToColumn;
						break;
					case ColumnSide.End:
						dragHitTestResult.BeforeColumn = tableColumn.Index + 1;
						break;
				}
			}
			else
			{
				//We will insert the control into the last column
				dragHitTestResult.BeforeColumn = tableControl.Columns.Count;
			}
			
			return dragHitTestResult;
		}

		/// <summary>
		/// A move requires a component that is already a child of this table and not a linked
		/// control, with a layer equal to the one the parent panel maps the column index to. The
		/// char layer is compared with the int layer as a number.
		/// </summary>
		private bool IsMoveAction(IDesignerComponent mainComponent,int columnIndex)
		{
			if (mainComponent != null &&
				mainComponent.DesignerComponentPeer.GetParent() == this.tableControl &&
				!mainComponent.DesignerComponentPeer.ControlData.IsLinkedControl)
			{
				char componentLayer = mainComponent.DesignerComponentPeer.PropertyListContainer.PropList.Layer;
				
				DesignerTableControlPanel tablePanel = this.tableControl.Parent as DesignerTableControlPanel;
				int layer= tablePanel.DesignerTablePanelPeer.ColumnIndexToLayer(columnIndex);

				if (componentLayer == layer)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Hides the indicator once the drag ends; DragHitTest computes its result fresh on each
		/// OnDragOver call.
		/// </summary>
		public void OnDragStop()
		{
			if (dragIndicator != null)
				dragIndicator.Hide();
		}

		#endregion //Methods
		internal void OnDragEnter()
		{
		}
	}
}
