/*
 * Adapts a table for the form designer: the outer DesignerTableControlPanel takes location and
 * size, while the DesignerTableControl inside it takes every table setting, column and child
 * control. Property changes reach the table through setters registered per PropType, and table
 * events (column moves, row or title height changes, drag and drop) are written back to the form
 * data through ParentForm and ControlsDataMEM. Columns are matched to form data by a one-based
 * layer that runs backwards when RightToLeftLayout is on. Table event handlers are detached while
 * a setter or a column move changes the table, so that change is not written back as if the user
 * had made it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.controls.designers;
using com.torrimex.util;
using com.torrimex.util.notifyCollection;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DragOverTable;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	/// <summary>
	/// The peer's designerControl is the panel; the table is the panel's first child. Members that
	/// read TableControl return null or throw until that child has been added.
	/// </summary>
	public class DesignerTablePanelPeer : DesignerContainerPeer
	{
		/// <summary>
		/// Registers one setter per table-specific PropType. It also listens for the table control
		/// being added to the panel so the drag handlers can be hooked up then.
		/// </summary>
		public DesignerTablePanelPeer(IDesignerComponent control) : base(control)
		{
			propertySetterMethods.Add(PropType.TitleHeight, SetTitleHeightProperty);
			propertySetterMethods.Add(PropType.ScrollBar, SetScrollBarProperty);
			propertySetterMethods.Add(PropType.ColumnDivider, SetColumnDividerProperty);
			propertySetterMethods.Add(PropType.LineDivider, SetLineDividerProperty);
			propertySetterMethods.Add(PropType.RowHeight, SetRowHeightProperty);
			propertySetterMethods.Add(PropType.SetColorBy, SetColorByProperty);
			propertySetterMethods.Add(PropType.AlternatingBgColor, SetAlternatingBgColorProperty);
			propertySetterMethods.Add(PropType.TitleColor, SetTitleColorProperty);
			propertySetterMethods.Add(PropType.DividerColor, SetDividerColorProperty);
			propertySetterMethods.Add(PropType.BottomPositionInterval, SetBottomPositionIntervalProperty);
		    propertySetterMethods.Add(PropType.ShowLastDivider, SetLastDividerProperty);
		    propertySetterMethods.Add(PropType.ShowEllipisis,ShowEllipsis);
			propertySetterMethods.Add(PropType.HebrewTemp, SetRightToLeftProperty);
			propertySetterMethods.Add(PropType.NumberFrozenColumns, SetNumberFrozenColumns);
			propertySetterMethods.Add(PropType.FrozenColumnsDivColor, SetLastFrozenColumnDividerColorProperty);
			((Control)Component).ControlAdded += Control_ControlAdded;
		}

		/// <summary>
		/// Pixel width added to the client-area offset when the table has a border.
		/// </summary>
		private const int BORDER_WIDTH = 2;

		/// <summary>
		/// Hit-test helper for drags over the table. It is created only when the table control is
		/// added to the panel.
		/// </summary>
		private TableConrolDesignerDrag dragOverTable;

		/// <summary>
		/// Sets the table's Width to one more pixel and then back to the original value, so its
		/// width ends unchanged but it goes through a resize. The panel's SizeChanged handler is
		/// detached during this so the round trip is not treated as a designer resize.
		/// </summary>
		private void UpdateTableHorizontalScrollbar()
		{
			int originalWidth = Control.Width;
			TableControlPanel.SizeChanged -= Control_SizeChanged;
			this.Control.Width = originalWidth + 1;
			this.Control.Width = originalWidth;
			TableControlPanel.SizeChanged += Control_SizeChanged;
		}

		private IDesignerHost DesignerHost 
		{ 
			get { return TableControl.GetDesignerHost(); } 
		}

		private DesignerTableControlPanel TableControlPanel
		{
			get { return (DesignerTableControlPanel)designerControl; }
		}

		private DesignerTableControl TableControl
		{
			// Null when the panel has no children. Otherwise it is the first child, or null if
			// that child is not a DesignerTableControl.
			get { return TableControlPanel.HasChildren ? TableControlPanel.Controls[0] as DesignerTableControl : null; }
		}

		/// <summary>
		/// The base peer works on the inner table, while location, size and parent (see the
		/// overrides below) go through the panel.
		/// </summary>
		protected override Control Control
		{
			get { return TableControl; }
		}

		public override Control GetControlForLocation()
		{
			return TableControlPanel;
		}

		protected override void SetControlLocation(Point location)
		{
			TableControlPanel.Location = location;
		}

		public override Control GetParent()
		{
			return TableControlPanel.Parent;
		}
		
		/// <summary>
		/// Only children that are designer components are listed, in the table's Controls order.
		/// </summary>
		public override List<Control> Children
		{
			get
			{
				var result = new List<Control>();
				foreach (Control ctrl in Control.Controls)
				{
					if (ctrl is IDesignerComponent)
					{
						result.Add(ctrl);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Columns are reordered to match their layers first, so the outline shows them in layer
		/// order.
		/// </summary>
		public override IList<IComponent> DocumentOutlineChildren
		{
			get
			{
				ReorderChildren();
				var children = new List<IComponent>();
				foreach (TableColumn column in TableControl.Columns)
				{
					children.Add(column);
				}
				return children;
			}
		}

		/// <summary>
		/// Adds the child to the correct position according to the layer property.
		/// </summary>
		/// <param name="child">The child.</param>
		public override void AddChild(Component child)
		{
			// Layer is one-based, so a column with Layer 1 is inserted at position 0 and Layer 3
			// at position 2.
			var tableControl = (TableControl) Control;

			if (child is DesignerTableColumn)
			{
				int layerPosition = ((DesignerTableColumn)child).DesignerComponentPeer.ControlData.PropList.Layer-1;
				tableControl.Columns.Insert(layerPosition, (DesignerTableColumn)child);
			}
			else
			{
				base.AddChild(child);
			}
		}

		/// <summary>
		/// Finds the child control in this container control whose control data matches the predicate
		/// </summary>
		/// <param name="matchChild">Predicate used to match the child.</param>
		/// <returns></returns>
		public override IComponent FindChildControl(Predicate<ControlData> matchChild)
		{
			// Columns are not found by the base search, so when it returns nothing each column's
			// ControlData is tested against the predicate in column order, and the first match is
			// returned.
			var component = (Component) base.FindChildControl(matchChild);

			// continue searching in columns (cannot call DesignerContainerPeer.FindChildControl since column has no relation to ControlsData since not designer component)
			if (component == null)
			{
				foreach (TableColumn column in TableControl.Columns)
				{
					IDesignerComponent designerColumn = column as IDesignerComponent;
					if (designerColumn != null)
					{
						ControlData colCntlData = designerColumn.DesignerComponentPeer.ControlData;
						if (colCntlData != null && matchChild(colCntlData))
						{
							return (IComponent)designerColumn;
						}
					}
				}
			}

			return component;
		}

		/// <summary>
		/// Refreshes the properties to display on the client in the properties models
		/// </summary>
		public override void RefreshProperties()
		{
			//Batch notifications for this instance.
			//Suspending notification significantly improves the performance and prevents flicker
			TableControlPanel.SuspendLayout();
			// Suspending the panel's layout keeps the individual property updates from each
			// causing a layout pass.
			base.RefreshProperties();
			TableControlPanel.ResumeLayout();
		}

		/// <summary>
		/// Refreshes the children.
		/// </summary>
		public override void RefreshChildren()
		{
			// Sorts the columns to match their layers. Each pass moves the first misplaced column
			// to its target index and starts over, and the loop ends after a pass that moves
			// nothing. Example with 3 columns and RightToLeftLayout off: a column with Layer 3
			// found at index 0 is moved to index 2.
			bool foundColumnsOutOfOrder;
			do
			{
				foundColumnsOutOfOrder = false;
				for (int columnIndex = 0; columnIndex < TableControl.ColumnCount; columnIndex++)
				{
					var columnControlData = (ControlData)((DesignerTableColumn)TableControl.Columns[columnIndex]).DesignerComponentPeer.GetDesignerComponentData();
					// RightToLeftLayout: target index is Count - Layer, so with 4 columns Layer 1
					// goes to index 3. Otherwise it is Layer - 1.
					var columnNewIdx = TableControl.RightToLeftLayout ? TableControl.Columns.Count - columnControlData.PropList.Layer : columnControlData.PropList.Layer - 1;

					if (columnIndex != columnNewIdx)
					{
						// Handlers are detached around Move so the resulting
						// CollectionChanged(Move) does not call ParentForm.MoveColumn for a
						// reorder that comes from the form data itself.
						UnRegisterEventHandlers();
						UnregisterEvents();
						TableControl.Columns.Move(columnIndex, columnNewIdx);
						RegisterEventHandlers();
						RegisterEvents();
						foundColumnsOutOfOrder = true;
						break;
					}
				}
			} while (foundColumnsOutOfOrder);

			// Every column is assumed to be a DesignerTableColumn; the cast throws otherwise.
			foreach (DesignerTableColumn column in TableControl.Columns)
			{
				var peer = column.DesignerComponentPeer;
				//Some properties may only become available after the column is set into a form data object
				//such as the data type of the control
				if (peer.PropertyListContainer is ControlData) peer.RefreshControl();
			}

			base.RefreshChildren();
		}

		#region Register event handlers

		public override void RegisterEventHandlers()
		{
			base.RegisterEventHandlers();
			// Table-level events are attached here, and the panel's location and size events in
			// RegisterEvents. Callers detach and reattach both pairs together, as RefreshChildren
			// does.
			TableControl.CollectionChanged += TableControl_CollectionChanged;
			TableControl.RowHeightChanged += TableControl_RowHeightChanged;
			TableControl.TitleHeightChanged += TableControl_TitleHeightChanged;
			TableControl.BeginTrack += TableControl_BeginTrack;
		}

		#endregion

		#region Register events
		public override void RegisterEvents()
		{
			TableControlPanel.LocationChanged += Control_LocationChanged;
			TableControlPanel.SizeChanged += Control_SizeChanged;
		}
		#endregion

		#region Unregister event handlers

		public override void UnRegisterEventHandlers()
		{
			base.UnRegisterEventHandlers();
			// The table may be missing while the peer is torn down, so only the panel-independent
			// base handlers are always removed.
			if (TableControl != null)
			{
				TableControl.CollectionChanged -= TableControl_CollectionChanged;
				TableControl.RowHeightChanged -= TableControl_RowHeightChanged;
				TableControl.TitleHeightChanged -= TableControl_TitleHeightChanged;
				TableControl.BeginTrack -= TableControl_BeginTrack;
			}
		}
		#endregion

		#region Unregister events
		public override void UnregisterEvents()
		{
			TableControlPanel.LocationChanged -= Control_LocationChanged;
			TableControlPanel.SizeChanged -= Control_SizeChanged;
		}
		#endregion

		/// <summary>
		/// Updates the form data when a column is moved.
		/// </summary>
		private void TableControl_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
            // Only Move is written to the form data. Every action, including Move, then refreshes
            // the horizontal scrollbar.
            NotifyCollectionChangedAction action = e.Action;


			if (action == NotifyCollectionChangedAction.Move)
			{
				// The move runs in a designer transaction so it is recorded as one "Move Column"
				// step. Both indexes are turned into layers with the table's current direction.
				using (DesignerTransaction transaction = TableControl.GetDesignerHost().CreateTransaction("Move Column"))
				{
					/*
					 * Moving the action to MoveColumn is needed when moving the column was done by dragging inside the table.
					 * Therefore, the changed collection event, which handles the dragging, should call MoveColumn.
					 */
					ParentForm.MoveColumn(ColumnIndexToLayer(e.OldStartingIndex), ColumnIndexToLayer(e.NewStartingIndex));
					transaction.Commit();
				}
			}

            UpdateTableHorizontalScrollbar();
		}

        private void TableControl_RowHeightChanged(object sender, EventArgs e)
        {
            // Detached while running, because applying BottomPositionInterval can change the
            // table's height and row layout again and would re-enter this handler.
            this.TableControl.RowHeightChanged -= new System.EventHandler(this.TableControl_RowHeightChanged);
            
            // Pixel row height is converted back to the form's unit of measure and stored in the
            // property list.
            ControlData.PropList.RowHeight = this.TransformPixToUom(PropType.RowHeight, this.TableControl.RowHeight, false);
            if (ControlData.PropList.IsPropertyExistsInModel(PropType.BottomPositionInterval) ||
                ControlData.PropList.ModelType == ModelType.CtrlGui1Table)
            {
                // CtrlGui1Table always uses fromNBottom. Other models reapply their own
                // BottomPositionInterval, so the table height snaps to whole rows again after the
                // row height changes.
                ApplyProperty(PropType.BottomPositionInterval, ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? BottomPositionInterval.fromNBottom : ControlData.PropList.BottomPositionInterval);
            }

            this.TableControl.RowHeightChanged += new System.EventHandler(this.TableControl_RowHeightChanged);
        }

        private void TableControl_TitleHeightChanged(object sender, EventArgs e)
        {
            // Same self-detach as the row height handler. Here the new value goes through
            // PropertiesViewModel.SetPropertyValue instead of being written straight to PropList.
            TableControl.TitleHeightChanged -= TableControl_TitleHeightChanged;
            var titleHeight = TransformPixToUom(PropType.TitleHeight, TableControl.TitleHeight, false);

            ControlData.PropertiesViewModel.SetPropertyValue(PropType.TitleHeight, titleHeight, false);
            if (ControlData.PropList.IsPropertyExistsInModel(PropType.BottomPositionInterval) ||
                ControlData.PropList.ModelType == ModelType.CtrlGui1Table)
            {
                ApplyProperty(PropType.BottomPositionInterval, ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? BottomPositionInterval.fromNBottom : ControlData.PropList.BottomPositionInterval);
            }
            TableControl.TitleHeightChanged += TableControl_TitleHeightChanged;
        }

		private void TableControl_BeginTrack(object sender, TableColumnArgs e)
		{
			//Select the form if a control of the table or the table itself is selected.
			//This is done in-order that when changing properties in the properties window we won't
			//affect the selected columns as we move the columns.
			var selectionService = (ISelectionService)Component.Site.GetService(typeof(ISelectionService));
			foreach (object component in selectionService.GetSelectedComponents())
			{
				// A selected control whose parent is the table, or the panel itself, triggers the
				// switch. The first match replaces the whole selection with the containing form,
				// and the loop stops there.
				if ((component is Control && ((Control)component).Parent == TableControl) || component is DesignerTableControlPanel)
				{
					selectionService.SetSelectedComponents(new object[] { TableControl.FindForm() }, SelectionTypes.Replace);
					return;
				}
			}
		}

		#region Child Control drag handling
		protected override void Control_ControlAdded(object sender, ControlEventArgs e)
		{
			// The panel's own ControlAdded sees the inner table arrive. This is where the drag
			// helper is built and the table's designer drag events are wired. Any other added
			// control goes to the base handling.
			if (e.Control is TableControl)
			{
				dragOverTable = new TableConrolDesignerDrag(TableControl);
				if (TableControl != null)
				{
					TableControl.DragDrop += TableControl_DragDrop;
					TableControl.DesignerDragOver += TableControl_DragOver;
					TableControl.DesignerDragEnter += TableControl_DragEnter;
					TableControl.DesignerDragStop += TableControl_DragLeave;
				}
			}
			else
			{
				base.Control_ControlAdded(sender, e);
			}
		}
		#endregion

		internal override int GetClientAreaOffsetInPixels(Axis axis)
		{
			// Starts from the table's scroll corner. Example: corner X 30, right-to-left with a
			// vertical scrollbar 17 wide, and a border gives an X offset of 30 + 17 + 2 = 49.
			Point scrollPos = GetScrollPosition();
			int offset = axis == Axis.X ? scrollPos.X : scrollPos.Y;
			// In right-to-left layout the vertical scrollbar is on the left, so it pushes the
			// client area right and counts only on the X axis.
			if (axis == Axis.X && TableControl.VerticalScrollBar && TableControl.RightToLeftLayout)
			{
				offset += SystemInformation.VerticalScrollBarWidth;
			}

			if (TableControl.BorderStyle != BorderStyle.None)
			{
				offset += BORDER_WIDTH; //The scroll position always maintains the border (2 pixels)
			}

			return offset;
		}

		/// <summary>
		/// Gets the clients scroll postion
		/// </summary>
		public override Point GetScrollPosition()
		{
			return TableControl.GetCorner();
		}

		internal override void Lock()
		{
			// The panel's "Locked" design-time property is set only when the panel exposes one.
			// The table's column reorder and resize are turned off in any case.
			var locked = TypeDescriptor.GetProperties(designerControl)["Locked"];
			if (locked != null)
			{
				locked.SetValue(designerControl, true);
			}
			base.Lock();

			TableControl.AllowColumnReorder = false;
			TableControl.AllowColumnResize = false;
		}

		internal override void Unlock()
		{
			var locked = TypeDescriptor.GetProperties(designerControl)["Locked"];
			if (locked != null)
			{
				locked.SetValue(designerControl, false);
			}
			base.Unlock();

			TableControl.AllowColumnReorder = true;
			TableControl.AllowColumnResize = true;
		}

		/// <summary>
		/// A sibling only counts as the previous sibling when it is in the same column layer as the
		/// component.
		/// </summary>
		protected override bool CheckExtraPreviousSiblingCondition(IDesignerComponent component,
			IDesignerComponent sibling)
		{
			return component.DesignerComponentPeer.IsSameLayer(sibling);
		}

		protected override bool CheckParentingRules(CanParentArgs allowDragDropArgs)
		{
			// Base rules come first and then the table's allowed types. The two checks below can
			// only turn the result to false: DesignerGroup only on web client forms,
			// DesignerRadioPanel only on Gui0 forms.
			var result = base.CheckParentingRules(allowDragDropArgs);

			if (result)
			{

				result = ControlIsAllowedOnTable(allowDragDropArgs.ChildControlType);
			}

			if ((!ParentForm.IsWebClient) && (allowDragDropArgs.ChildControlType == typeof(DesignerGroup)))
			{
				result = false;
			}

			if (!ParentForm.IsGui0 && allowDragDropArgs.ChildControlType == typeof(DesignerRadioPanel))
			{
				result = false;
			}

			return result;
		}

		protected override void DesignerContainerPeer_ComponentDropped(object sender, ComponentDroppedArgs e)
		{
			//Controls dropped from the toolbox are not handled here.
			if (e.IsDroppedFromToolbox || e.Components.Count == 0)
			{
				return;
			}

			#region drag controls already in table

			// The first drop location alone decides the action and the column for the whole
			// dropped set.
			DragHitTestResult dragHitTestResult = dragOverTable.DragHitTest(e.Components, TableControl.PointToClient(e.Locations[0]));
			// A move inside the same column needs no form-data change, so nothing is done for it.
			if (dragHitTestResult.DragAction != DesignerDragAction.MoveControlInSameColumn)
			{
				int columnIndex = dragHitTestResult.BeforeColumn;
				var children = new List<IDesignerComponent>();
				// Components that are not designer components are left out of the attach.
				e.Components.ForEach(x =>
                {
                    if (x is IDesignerComponent)
				    {
				        children.Add((IDesignerComponent) x);
				    }
				});

				bool considerAsTableHeaderChild = false;
				// A drop on the title area that attaches to a column makes the controls
				// table-header children.
				if (dragHitTestResult.TableHitTestResult.Area == TableHitTestArea.Title &&
					dragHitTestResult.DragAction == DesignerDragAction.AttachToColumn)
				{
					considerAsTableHeaderChild = true;
				}
				
				AddComponentToColumn(children, columnIndex, dragHitTestResult.DragAction, considerAsTableHeaderChild);
				if (considerAsTableHeaderChild)
				{
					// Header children keep their dropped position, converted to form units. Every
					// component except the first then gets its layer recalculated from its new
					// bounds.
					UpdateTableHeaderControlLocation(e);

					// The control that dropped on table header should get the table layer
					for (int i = 0; i < e.Components.Count; i++)
					{
						if (i == 0) continue;
						var component = e.Components[i] as IDesignerComponent;
						UpdateControlLayer(component);
					}
				}
			}

			#endregion
		}

		#region Drag handling
		void TableControl_DragDrop(object sender, DragEventArgs e)
		{
			// Both a drop and a drag stop end the helper's drag tracking.
			dragOverTable.OnDragStop();
		}

		void TableControl_DragEnter(object sender, DragEventArgs e)
		{
			dragOverTable.OnDragEnter();
		}

		void TableControl_DragLeave(object sender, EventArgs e)
		{
			dragOverTable.OnDragStop();
		}

		void TableControl_DragOver(object sender, DragEventArgs e)
		{
			// The helper gets client coordinates and whether the form is a web client.
			var draggedComponents = ControlUtils.GetDraggedComponents(e);
			var clientPoint = TableControl.PointToClient(new Point(e.X, e.Y));

			dragOverTable.OnDragOver(draggedComponents, clientPoint, ParentForm.IsWebClient);

			// on web client, dropping on this area is not allowed
			TableHitTestResult hitTestResult = this.TableControl.HitTest(clientPoint);
			// Web client forms refuse drops on the table's title area by clearing the drag effect.
			if (ParentForm.IsWebClient && hitTestResult.Area == TableHitTestArea.Title)
			{
				e.Effect = DragDropEffects.None;
			}
		}
		#endregion

		#region Columns

		/// <summary>
		/// Create a column if needed and return its layer.
		/// </summary>
		public int CreateAndGetColumnLayer(Point Location, string columnTitle,ref bool isTableHeaderChild)
		{
			int columnIndex = 0;
			// An empty component list is passed because only the location matters for this hit
			// test.
			DragHitTestResult dragHitTestResult = dragOverTable.DragHitTest(new List<IComponent>(), TableControl.PointToClient(Location));
			columnIndex = dragHitTestResult.BeforeColumn;
			int columnLayer = CreateAndGetColumnLayer(dragHitTestResult.DragAction, columnTitle, columnIndex);
			// Scrolls the resulting column into view.
			ShowColumn(columnLayer);
			if (dragHitTestResult.TableHitTestResult.Area == TableHitTestArea.Title &&
					dragHitTestResult.DragAction == DesignerDragAction.AttachToColumn)
			{
				isTableHeaderChild = true;
			}
			return columnLayer;
		}

		/// <summary>
		/// See CreateAndGetColumnLayer()
		/// </summary>
		/// <param name="dragAction">type of the drag action (attach, insert or column(
		/// <param name="columnTitle">the name of the column (from the title of control if attached</param>
		/// <param name="columnIndex">The insert index for new column or for dragged controls</param>
		/// <returns></returns>
		private int CreateAndGetColumnLayer(DesignerDragAction dragAction, string columnTitle, int columnIndex)
		{
			// Example: 3 columns, index 1 gives layer 2 left-to-right and layer 2 right-to-left (3
			// - 1). For insertion the layer is recomputed by CreateColumn with a width of 20.
			int columnLayer = ColumnIndexToLayer(columnIndex);
			if(dragAction == DesignerDragAction.InsertColumn)
			{
				columnLayer = CreateColumn(columnIndex, columnTitle, 20);
			}
			return columnLayer;
		}

		
		/// <summary>
		/// Add row editing buttons and refresh the form data
		/// </summary>
		private void AddRowEditingButtons()
		{
			var formData = ParentForm;

			// Row editing buttons are created in the form data, and the designer controls are then
			// rebuilt from it.
			formData.ControlsDataMEM.CreateRowEditingButtons();
			formData.InitControlsInfo(true);
			formData.RefreshCollection();
		}

		

		/// <summary>
		/// Create column on the location index 'columnIndex', with the initialWidth of the column.
		/// </summary>
		/// <param name="columnIndex">The column index.</param>
		/// <param name="name">The name.</param>
		/// <param name="initialWidth">The desired column's width in Uom.</param>
		/// <returns>The layer of the added column</returns>
		private int CreateColumn(int columnIndex, string name, int initialWidth)
		{
			var formData = ParentForm;
			// The layer passed to AddColumn is ColumnCount - columnIndex right-to-left and the
			// plain columnIndex left-to-right. Example: 4 columns, right-to-left, columnIndex 1
			// gives 3.
			int layer = ((TableControl)Control).RightToLeftLayout ? ((TableControl)Control).ColumnCount - columnIndex : columnIndex;
			// A positive return value is the new column's ISN, and anything else counts as
			// failure. On failure the computed layer is returned unchanged.
			int index = formData.ControlsDataMEM.AddColumn(layer, name, initialWidth);
			if (index > 0)
			{
				//Called back so we can parse the data from the previous command
				formData.InitControlsInfo(true);
				formData.RefreshCollection();

				// After the form data is re-read, the real layer is taken from the new column's
				// ControlData found by its ISN, because it can differ from the requested value.
				layer = ((ControlData)formData.ControlsDataMEM.DataElementCollection.ByIsn(index)).PropList.Layer;
				log.DebugFormat("Created ControlData in c++ succeeded ISN = {0}", index);
			}
			else
			{
				log.DebugFormat("Created ControlData in c++ failed");
			}
			return layer;
		}

		/// <summary>
		/// Puts dragged controls into the table's columns in the form data. InsertColumn creates
		/// one new column per child at consecutive indexes. Any other action attaches all children
		/// to the existing column at columnIndex.
		/// </summary>
		private void AddComponentToColumn(List<IDesignerComponent> children, int columnIndex, DesignerDragAction dragAction, bool considerAsTableHeaderChild)
		{
			if (dragAction == DesignerDragAction.InsertColumn)
			{
				//Create a new column
				string dragedControlLegend = string.Empty;
				int columnLayer = -1;
				foreach (IDesignerComponent iDesignerGroup in children)
				{
					var executioner = iDesignerGroup.DesignerComponentPeer;
					var draggedProperties = executioner.PropertyListContainer.PropList;
					// use the name of the dragged control's data as the column title
					if (draggedProperties != null && draggedProperties.IsPropertyExistsInModel(PropType.Data) && draggedProperties.Data != null)
					{
						// The column title is the display name of the control's Data reference, or
						// its description when that is empty. Controls without Data get an empty
						// title, or the title left by the previous child.
						dragedControlLegend =
							MgVar.ReferencedKey2DisplayName(executioner.ParentForm.Task, draggedProperties.Data);
						if (string.IsNullOrEmpty(dragedControlLegend))
						{
							dragedControlLegend =
								MgVar.ReferencedKey2Description(executioner.ParentForm.Task, draggedProperties.Data);
						}
					}

					columnLayer = CreateAndGetColumnLayer(dragAction, dragedControlLegend, columnIndex);
					int newColumnIsn = ParentForm.GetColumnByLayer(columnLayer).Isn;
					ParentForm.AttachControls(newColumnIsn, new List<int> { executioner.ControlData.Isn }, columnLayer, considerAsTableHeaderChild);
					// The next child's column is created one index further, so three children
					// dropped at index 2 land in new columns at indexes 2, 3 and 4.
					columnIndex++;
				}
				//Show the column in order to add a sample cell to the new column in the designer since the dragged controlsIsns are added after the end of task
				ShowColumn(columnLayer);
			}
			else //attach to an existing table
			{
				// All children share one column, and their ISNs are sent in a single
				// AttachControls call.
				int columnLayer = ColumnIndexToLayer(columnIndex);
				int columnIsn = ParentForm.GetColumnByLayer(columnLayer).Isn;
				var childrenIsns  = new List<int>();
				children.ForEach(x => childrenIsns.Add(x.DesignerComponentPeer.ControlData.Isn));
				ParentForm.AttachControls(columnIsn, childrenIsns, columnLayer, considerAsTableHeaderChild);
			}
		}

		/// <summary>
		/// Counts the children after movedControl that share its layer, in Children order. index
		/// receives the Children position of the first such child, or 0 when there is none. If
		/// movedControl is not in Children, IndexOf gives -1 and the scan starts at 0.
		/// </summary>
		private int CountControlsInColumnAfterControl(Control movedControl, out int index)
		{
			var children = Children;
			int movedControlIndex = children.IndexOf(movedControl);
			int retCount = 0;
			index = 0;

			for (int i = movedControlIndex + 1; i < children.Count; i++)
			{
				var designerComponent = children[i] as IDesignerComponent;
				if (designerComponent != null && designerComponent.DesignerComponentPeer.IsSameLayer((IDesignerComponent)movedControl))
				{
					retCount++;
					if (index == 0)
					{
						index = i;
					}
				}
			}
			return retCount;
		}

		/// <summary>
		/// Counts same-layer children that come before movedControl in Children order. If
		/// movedControl is absent, every child is scanned. Every child is cast to
		/// IDesignerComponent, which Children guarantees.
		/// </summary>
		private int CountColumnControlsBeforeControl(Control movedControl)
		{
			var children = Children;
			int count = 0;
			foreach (Control child in children)
			{
				if (child == movedControl)
				{
					break;
				}
				if (((IDesignerComponent)child).DesignerComponentPeer.IsSameLayer((IDesignerComponent)movedControl))
				{
					count++;
				}
			}
			return count;
		}

		public void ShowColumn(int layer)
		{
			int index = ColumnLayerToIndex(layer);
			// Layers that map outside the current column range are ignored.
			if (index >= 0 && index < TableControl.ColumnCount)
			{
				var column = TableControl.Columns[index];
				TableControl.showColumn(column);
			}
		}

		public int ColumnIndexToLayer(int columnIndex)
		{
			// Left-to-right: index 0 is layer 1. Right-to-left: index 0 is layer ColumnCount. With
			// 4 columns, index 1 is layer 2 or layer 3.
			return TableControl.RightToLeftLayout ? TableControl.ColumnCount - columnIndex : columnIndex + 1;
		}

		public int ColumnLayerToIndex(int columnLayer)
		{
			// Inverse of ColumnIndexToLayer. With 4 columns, layer 3 is index 2 left-to-right and
			// index 1 right-to-left.
			return TableControl.RightToLeftLayout ? TableControl.ColumnCount - columnLayer : columnLayer - 1;
		}

		/// <summary>
		/// This function: Updates the layer of the control to the column that contains the control to match the location of the control.
		/// </summary>
		public void UpdateControlLayer(IDesignerComponent control)
		{
			// Skipped while the table itself is in a drag and drop, because the drag handling sets
			// the layers then.
			if(!TableControl.InDragDrop)
			{
				int propertyListControlLayer = control.DesignerComponentPeer.PropertyListContainer.PropList.Layer;
				int index = ColumnLayerToIndex(propertyListControlLayer);
				if (index >= 0 && index < TableControl.ColumnCount)
				{
					//Only check for the row (top,height) so we won't reorder in-case we move the control horizontally (left)
					var columnRectagle = TableControl.GetColumnRectangle(index, true);
					columnRectagle.Y = 0;
					columnRectagle.Height = TableControl.ClientRectangle.Height;
					// The layer changes only when the control has left its current column's strip,
					// which covers the table's full client height.
					if (!((Control)control).Bounds.IntersectsWith(columnRectagle))
					{
						// 0 means no column strip intersects the control.
						char layer = ReCalculateLayer((Control)control);
						bool needToDetachControl = false;
						// A control that touches no column and lies outside the table rectangle is
						// detached from the table in the form data, and its layer is left alone.
						if (layer == 0 && ShouldControlBeContainedInTable((Control)control) == false)
						{
							needToDetachControl = true;
						}
						if (needToDetachControl)
						{
							var controlData = ((ControlData)control.DesignerComponentPeer.PropertyListContainer);
							var controlIsns = new List<int>();
							controlIsns.Add(controlData.Isn);
							ParentForm.ControlsDataMEM.DetachControls(controlIsns);
						}
						else if (layer == 0)
						{
							// A control inside the table but outside every column goes to the last
							// column: layer ColumnCount left-to-right, layer 1 right-to-left.
							layer = TableControl.RightToLeftLayout ? (char)1 : (char)TableControl.ColumnCount;
						}

						if (layer != 0 && propertyListControlLayer!=layer)
						{
							control.DesignerComponentPeer.PropertyListContainer.PropList.Layer = layer;
						}
					}
				}
			}
		}

		private bool ShouldControlBeContainedInTable(Control control)
		{
			// Uses the table's position with its client size, so the border and any area outside
			// the client rectangle are not counted.
			var tableControlRect = new Rectangle(TableControl.Left, TableControl.Top, TableControl.ClientRectangle.Width, TableControl.ClientRectangle.Height);
			if (control.Bounds.IntersectsWith(tableControlRect)) 
				return true;
			return false;
		}

		public char ReCalculateLayer(Control control)
		{
			// Returns index + 1 of the first column strip (full client height) that the control
			// intersects, or '\0' when none does. The value is a one-based index, not converted
			// for right-to-left layout.
			char result = '\0';
			for (int index = 0; index < TableControl.ColumnCount; index++)
			{
				var columnRectagle = TableControl.GetColumnRectangle(index, false);
				columnRectagle.Y = 0;
				columnRectagle.Height = TableControl.ClientRectangle.Height;
				if (columnRectagle.IntersectsWith(control.Bounds))
				{
					result = (char) (index + 1);
					break;
				}
			}
			return result;
		}

		#endregion

		/// <summary>
		/// The peer asks for the location to be set before the control is actually created.
		/// </summary>
		protected override bool SetLocationBeforeRealCreate
		{
			get { return true; }
		}

		public override void OnControlSizeChanged()
		{
			base.OnControlSizeChanged();

			// For Hebrew the column positions depend on the width, so the columns are re-sorted
			// when the width changes. prevWidth is kept in step by SetWidthProperty.
			if (PropListBaseExtention.IsHebrew(ControlData.PropList))
			{
				//On Hebrew, while changint the size of the control, we need to refresh the position fo the columns
				if (TableControl.Width != prevWidth)
				{
					prevWidth = TableControlPanel.Width;
					RefreshChildren();
				}
			}
			//BottomPositionInterval is not valid when the child is a GUI-0 table
			if (ControlData.PropList.IsPropertyExistsInModel(PropType.BottomPositionInterval) || ControlData.PropList.ModelType == ModelType.CtrlGui1Table)
			{
				var bottomPositionInterval = ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? BottomPositionInterval.fromNBottom : ControlData.PropList.BottomPositionInterval;
				ApplyProperty(PropType.BottomPositionInterval, bottomPositionInterval);
			}
			else
			{
				TableControl.Height = TableControlPanel.Height;
			}
		}

		protected override Point GetControlLocation()
		{
			return TableControlPanel.Location;
		}

		protected override int GetControlHeight()
		{
			return TableControlPanel.Height;
		}

		protected override int GetControlWidth()
		{
			return TableControlPanel.Width;
		}

		/// <summary>
		/// Only the panel's height is set. The table's height follows through OnControlSizeChanged
		/// or SetHeightProperty, because it may be snapped to whole rows.
		/// </summary>
		protected override void SetControlHeight(int heightInPixels)
		{
			
			TableControlPanel.Height = heightInPixels;

		}

		/// <summary>
		/// Width is set on both the panel and the table, since the table's width is never snapped.
		/// </summary>
		protected override void SetControlWidth(int widthInPixels)
		{
			TableControlPanel.Width = widthInPixels;
			TableControl.Width = TableControlPanel.Width;
		}

		protected override void SetWidthProperty(object propertyValue)
		{
			//Table does not support negative width so no need to check for IsValidWidth
			TableControlPanel.SizeChanged -= Control_SizeChanged;
            var width = calcWidth((long)propertyValue);
            SetControlWidth(width);
			TableControlPanel.SizeChanged += Control_SizeChanged;
			prevWidth = TableControlPanel.Width;

		}

		public override void SetHeightProperty(object propertyValue)
		{
			base.SetHeightProperty(propertyValue);

			
			// Unlike the other callers, the Gui1 model alone does not trigger the snap here. It
			// needs BottomPositionInterval in its model.
			if (ControlData.PropList.IsPropertyExistsInModel(PropType.BottomPositionInterval))
			{
                ApplyProperty(PropType.BottomPositionInterval, ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? BottomPositionInterval.fromNBottom : ControlData.PropList.BottomPositionInterval);
			}
			else
			{
				TableControl.Height = TableControlPanel.Height;
			}
			
		}

		protected override void UpdateLinkedControlsVisibility()
		{
		}

		/// <summary>
		/// True while the Alt key is held, read from the current keyboard modifiers.
		/// </summary>
		private static bool AltPressed()
		{
			return Control.ModifierKeys.HasFlag(Keys.Alt);
		}

		private void SetColorByProperty(object value)
		{
			TableControl.ColorBy = (TableColorBy)value;
		}

		protected override void SetColorProperty(object value)
		{
			// The value is a boxed long holding a one-based index into the application color
			// collection. 0 or less leaves the table's colors unchanged, whereas the other color
			// setters below reset to Color.Empty.
			int intColor = (int)(long)value;
			if (intColor > 0)
			{
				var colorItem = Environment.StudioEnvironment.ApplicationColorItemCollection[(intColor - 1)];
				TableControl.MagicBgColor = colorItem.GetBackColor(false, true);
				TableControl.IsMagicBackGroundColorTransparent = colorItem.IsBackGroundColorTransparent;
				TableControl.ForeColor = colorItem.GetForeColor();
			}
		}

		private void SetTitleColorProperty(object value)
		{
			int intColor = (int)(long)value;

			if (intColor > 0)
			{

				var colorItem = Environment.StudioEnvironment.ApplicationColorItemCollection[intColor - 1];
				// The title background is read with transparency and alpha both off. The
				// alternating color below uses the peer's own support flags.
				TableControl.TitleColor = colorItem.GetBackColor(false, false);
			}
			else
			{
				TableControl.TitleColor = Color.Empty;
			}
		}

		private void SetAlternatingBgColorProperty(object value)
		{
			int intColor = (int)(long)value;
			if (intColor > 0)
			{

				var colorItem = Environment.StudioEnvironment.ApplicationColorItemCollection[intColor - 1];
				TableControl.AlternateColor = colorItem.GetBackColor(SupportsTransparency, SupportsAlpha);
			}
			else
			{
				TableControl.AlternateColor = Color.Empty;
			}
		}

		#region Setters

		private void SetBottomPositionIntervalProperty(object value)
		{
			// Detached because changing the table height must not be written back as a panel
			// resize.
			TableControlPanel.SizeChanged -= Control_SizeChanged;
			if ((BottomPositionInterval)value == BottomPositionInterval.fromNBottom)
			{
				//If control is big enough (at least title height) the below modification will apply
				if (TableControlPanel.Height > TableControl.TitleHeight)
				{
					// Example: panel 200 px, title 20 px, BorderHeight 2 gives a border of 4 and a
					// row area of 176. With 25 px rows that is 7 rows, so the table height is 20 +
					// 175 + 4 = 199. CtrlGui1Table uses no border and at least one row, and a row
					// height of 0 or less gives no rows.
					int controlBorderHeight = ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? 0 : 2 * TableControl.BorderHeight;
					long dataRowsAreaHeight = Math.Max(0, TableControlPanel.Height - (TableControl.TitleHeight + controlBorderHeight));
					int rowHeight = TableControl.RowHeight;
					int minimumRowsHeight = ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? 1 : 0;
					int numRows = rowHeight <= 0 ? 0 : Math.Max(minimumRowsHeight, (int)(dataRowsAreaHeight / rowHeight));
					TableControl.Height = TableControl.TitleHeight + (numRows * rowHeight) +
																	 controlBorderHeight;
				}
			}
			else
			{
				// Without fromNBottom the table fills the panel.
				TableControl.Height = TableControlPanel.Height;
			}
			TableControlPanel.SizeChanged += Control_SizeChanged;
		}

		private void SetLastDividerProperty(object value)
		{
			TableControl.ShowLastDivider = (bool)value;
		}

		private void ShowEllipsis(object value)
		{
			TableControl.AddEndEllipsesFlag = (bool)value;
		}

		protected override void SetRightToLeftProperty(object value)
		{
			base.SetRightToLeftProperty(value);

			// Right-to-left layout clears the frozen columns, and SetNumberFrozenColumns ignores
			// new values while it is on.
			if (TableControl.RightToLeftLayout)
			{
				TableControl.NoOfFrozenColumns = 0;
			}
		}

		private void SetNumberFrozenColumns(object value)
		{
			if (!TableControl.RightToLeftLayout)
			{
				// The unboxing cast expects the property value to be boxed as a short.
				TableControl.NoOfFrozenColumns = (short) value;
			}
		}

		private void SetLastFrozenColumnDividerColorProperty(object value)
		{
			int intColor = (int)(long)value;
			if (intColor > 0)
			{
				var colorItem = Environment.StudioEnvironment.ApplicationColorItemCollection[(intColor - 1)];
				TableControl.LastFrozenColumnDividerColor = colorItem.GetForeColor();
			}
			else
			{
				TableControl.LastFrozenColumnDividerColor = Color.Empty;
			}
		}

		private void SetColumnDividerProperty(object value)
		{
			TableControl.ShowColumnDividers = (bool)value;
		}

		private void SetDividerColorProperty(object value)
		{
			int intColor = (int)(long)value;

			if (intColor > 0)
			{
				var colorItem = Environment.StudioEnvironment.ApplicationColorItemCollection[(intColor - 1)];
				TableControl.DividerColor = colorItem.GetForeColor();
			}
			else
			{
				TableControl.DividerColor = Color.Empty;
			}
		}

		private void SetLineDividerProperty(object value)
		{
			TableControl.ShowLineDividers = (bool)value;
		}

		private void SetScrollBarProperty(object value)
		{
			TableControl.VerticalScrollBar = (bool)value;
		}

		private void SetRowHeightProperty(object value)
		{
			// The handler is detached so setting RowHeight here does not write the pixel value
			// back to the property list.
			TableControl.RowHeightChanged -= TableControl_RowHeightChanged;
			TableControl.RowHeight = (int)FormDesignerUtils.WinUomToPix(ParentForm, (long)value, Axis.Y, FormUom);

			if (ControlData.PropList.IsPropertyExistsInModel(PropType.BottomPositionInterval) || ControlData.PropList.ModelType == ModelType.CtrlGui1Table)
			{
				ApplyProperty(PropType.BottomPositionInterval, ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? BottomPositionInterval.fromNBottom : ControlData.PropList.BottomPositionInterval);
			}
			TableControl.RowHeightChanged += TableControl_RowHeightChanged;
		}

		private void SetTitleHeightProperty(object value)
		{
			TableControl.TitleHeightChanged -= TableControl_TitleHeightChanged;
			TableControl.TitleHeight = (int)FormDesignerUtils.WinUomToPix(ParentForm, (long)value, Axis.Y, FormUom);
			// The title handler is reattached before the bottom interval is applied, unlike the
			// row height setter, which reattaches after it.
			TableControl.TitleHeightChanged += TableControl_TitleHeightChanged;

            if (ControlData.PropList.IsPropertyExistsInModel(PropType.BottomPositionInterval) || ControlData.PropList.ModelType == ModelType.CtrlGui1Table)
			{
				ApplyProperty(PropType.BottomPositionInterval, ControlData.PropList.ModelType == ModelType.CtrlGui1Table ? BottomPositionInterval.fromNBottom : ControlData.PropList.BottomPositionInterval);
			}
		}
		#endregion

		#region helpers
		private void UpdateTableHeaderControlLocation(ComponentDroppedArgs e)
		{
			// ControlLocations and Components are read at the same index, so both lists must line
			// up.
			for (int i = 0; i < e.Components.Count; i++)
			{
				var component = e.Components[i] as IDesignerComponent;
				if (component != null)
				{
					var point = ((Control)GetParentForm()).PointToClient(e.ControlLocations[i]);
					// Locations are converted to the form's client coordinates, and the table's
					// horizontal corner is added so the position takes the table's horizontal
					// scroll into account.
					point.X = point.X + TableControl.getXCorner();
					long left = FormDesignerUtils.TransformPixToUom(component.DesignerComponentPeer.ControlData, ParentForm, PropType.Left, point.X, true);
					long top = FormDesignerUtils.TransformPixToUom(component.DesignerComponentPeer.ControlData, ParentForm, PropType.Top, point.Y, true);
					// The values are written to the property list and also applied to the control,
					// so data and display stay in step.
					component.DesignerComponentPeer.PropertyListContainer.PropList.Left = left;
					component.DesignerComponentPeer.PropertyListContainer.PropList.Top = top;
					component.DesignerComponentPeer.ApplyProperty(PropType.Left, left);
					component.DesignerComponentPeer.ApplyProperty(PropType.Top, top);
				}
			}
		}
		#endregion

		#region DocumentOutline drag handling
		public override void AddComponentFromDocumentOutline(IDesignerComponent child, IDesignerComponent targetComponent, Point location)
		{
			int columnIndex = 0;
			DesignerDragAction dragAction = DesignerDragAction.InsertColumn;

			// A drop on the table panel itself keeps the defaults: insert a new column at index 0.
			if (!(targetComponent is DesignerTableControlPanel))
			{
				if (targetComponent == null)
				{
					columnIndex = 0;
					// With no target, the child is attached to the first column when there is at
					// least one, and a new column is inserted otherwise.
					if (PropertyListContainer.PropList.Columns > 0)
					{
						dragAction = DesignerDragAction.AttachToColumn;
					}
				}
				else
				{
					columnIndex = ColumnLayerToIndex(targetComponent.DesignerComponentPeer.PropertyListContainer.PropList.Layer);

					int childLayer = child.DesignerComponentPeer.PropertyListContainer.PropList.Layer;
					// A target in the child's own column means a move within that column, which
					// needs no attach. Any other target's column receives the child.
					if (columnIndex == ColumnLayerToIndex(childLayer))
					{
						dragAction = DesignerDragAction.MoveControlInSameColumn;
					}
					else
					{
						dragAction = DesignerDragAction.AttachToColumn;
					}
				}
			}

			if (dragAction != DesignerDragAction.MoveControlInSameColumn)
			{
				AddComponentToColumn(new List<IDesignerComponent> { child }, columnIndex, dragAction, false);
			}

			// The child's properties view is refreshed in every case, including the same-column
			// move.
			child.DesignerComponentPeer.PropertiesPresenter.RefreshPropertiesPresenter();
		}
		
		public void CalculateDocumentOutlineMoveTarget(Control movedControl, bool moveUp, out Component component, out int index)
		{
			component = null;
			index = 0;
			// The one-based layer minus 1 is used directly as the index into Columns, without
			// right-to-left conversion.
			int controlLayer = ((IDesignerComponent) movedControl).DesignerComponentPeer.PropertyListContainer.PropList.Layer - 1;

			// With WindowSort, a move goes to the neighbouring column, and component stays null at
			// either end.
			if (ParentForm.PropList.WindowSort)
			{
				if (moveUp)
				{
					if (controlLayer != 0)
					{
						component = TableControl.Columns[controlLayer - 1];
					}
				}
				else
				{
					if (controlLayer != TableControl.ColumnCount - 1)
					{
						component = TableControl.Columns[controlLayer + 1];
					}
				}
			}
			else
			{
				if (moveUp)
				{
					// Without WindowSort, the control first moves within its own column: up to
					// position count - 1 while same-layer controls come before it, down while some
					// come after it (index is set by the count helper). Only at the edge of its
					// column does it move to the neighbouring column.
					int count = CountColumnControlsBeforeControl(movedControl);
					if (count != 0)
					{
						component = TableControl.Columns[controlLayer];
						index = count - 1;
					}
					else if (controlLayer != 0)
					{
						component = TableControl.Columns[controlLayer - 1];
					}
				}
				else
				{
					if (CountControlsInColumnAfterControl(movedControl, out index) != 0)
					{
						component = TableControl.Columns[controlLayer];
					}
					else if (controlLayer != TableControl.ColumnCount - 1)
					{
						component = TableControl.Columns[controlLayer + 1];
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets the last child, or the table control panel when the last child is not a designer component.
		/// </summary>
		/// <returns></returns>
		internal override Control GetLastChild()
		{
			var result = base.GetLastChild();
			// When the last child is not a designer component, the table panel is returned
			// instead.
			return !(result is IDesignerComponent) ? (designerControl as Control) : result;
		}

		/// <summary>
		/// Create row editing buttons
		/// </summary>
		public void CreateRowEditingButtons()
		{
			// Wrapped in a designer transaction so the creation is recorded as one step.
			DesignerTransaction transaction = DesignerHost.CreateTransaction("Create Row Editing Buttons");
			AddRowEditingButtons();
			transaction.Commit();
		}

		/// <summary>
		/// Add a column to the table.
		/// </summary>
		/// <param name="afterLayer">Index in the columns' collection: inserted after</param>
		public void AddColumn(int afterLayer)
		{
			DesignerTransaction transaction = DesignerHost.CreateTransaction("Add Column");
			// The new column gets columnIndex afterLayer + 1, an empty title and a width of 100 in
			// the form's units.
			CreateColumn(afterLayer + 1, string.Empty, 100);
			transaction.Commit();
		}

		/// <summary>
		/// Remove a column of the grid.
		/// Called when smart tags is used to remove the column.
		/// </summary>
		/// <param name="index">Index of column in grid's columns collection</param>
		public void RemoveColumn(int index)
		{
			var column = TableControl.Columns[index];
			DesignerTransaction transaction = DesignerHost.CreateTransaction("Remove Column");
            // The column is removed by deleting its ControlData from the form, inside a single
            // transaction.
            ParentForm.DeleteControl((ControlData)((IDesignerComponent)column).DesignerComponentPeer.PropertyListContainer);
			transaction.Commit();
		}

		#region Dispose, unregisters the event handlers
		public override void Dispose(IDesignerHost host)
		{
			((Control)Component).ControlAdded -= Control_ControlAdded;
			if (TableControl != null)
			{
				TableControl.DragDrop -= TableControl_DragDrop;
				TableControl.DesignerDragOver -= TableControl_DragOver;
				TableControl.DesignerDragEnter -= TableControl_DragEnter;
				TableControl.DesignerDragStop -= TableControl_DragLeave;
			}

			base.Dispose(host);
		}
		#endregion
		
		public override void SetInitialized()
		{
			base.SetInitialized();

			// Gui1 tables have no horizontal scrollbar, draw dividers at the end and never add
			// ellipses. Web client tables always get a single fixed border.
			if (ControlData.PropList.ModelType == ModelType.CtrlGui1Table)
			{
				TableControl.HorizontalScrollBar = false;
			    TableControl.PaintDidvidersInEnd = true;
			    TableControl.AddEndEllipsesFlag = false;
			}

			if (ControlData.PropList.ModelType == ModelType.CtrlWebClientTable)
			{
				TableControl.BorderStyle = BorderStyle.FixedSingle; 
			}
			
		}
    }
}
