/*
 * Builds navigation steps that suspend and resume editing on a data grid around other navigation
 * steps. The three step factories wrap private methods of one helper instance, so the steps share
 * its state. The cancel step locates the grid, picks an edit-mode adapter for it and saves its
 * always-in-edit setting. The restore and begin steps later act on that saved grid and adapter, so
 * the cancel step has to run before either of them on the same helper. Two nested adapters put the
 * columned grid and the line-editor grid behind one interface.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Navigation {

	public class DataGridNavigationHelper {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private DataGrid dataGrid;
		private IDataGridEditModeAdapter dataGridEditMode;
		/// <summary>
		/// Null until the cancel step runs; while it has no value the restore step changes nothing.
		/// </summary>
		private bool? savedIsAlwaysInEdit = null;

		public INavigation GetCancelDataGridEditNavigationStep() {
			return new DataGridHelperNavigationAdapter(this, CancelDataGridEdit);
		}

		public INavigation GetRestoreDataGridEditModeNavigationStep() {
			return new DataGridHelperNavigationAdapter(this, RestoreDataGridEditMode);
		}

		public INavigation GetBeginDataGridEditNavigationStep() {
			return new DataGridHelperNavigationAdapter(this, BeginDataGridEdit);
		}

		/// <summary>
		/// Accepts either the grid itself or a visual that contains one, in which case a grid is
		/// searched for below it.
		/// </summary>
		private object CancelDataGridEdit(object precedingNavigationTarget) {
			dataGrid = precedingNavigationTarget as DataGrid;

			if (dataGrid == null) {
				dataGrid = UIUtils.GetVisualChild<DataGrid>(precedingNavigationTarget as Visual);
			}

			if (dataGrid == null) {
				throw new OperationCanceledException("Failed to find data grid");
			}

			// Any grid that is not the line-editor type is cast to the columned grid type, so the
			// grid must be one of these two types.
			if (dataGrid is MgDataGrid)
				dataGridEditMode = new LineEditorEditMode((MgDataGrid)dataGrid);
			else
				dataGridEditMode = new ColumnedDataGridEditMode((TorriMex.Common.Controls.DataGrid.DataGrid)dataGrid);

			log.Debug("Canceling edit on " + dataGrid);
	
			// Always-in-edit is turned off before cancelling, and its former value is kept for the
			// restore step.
			savedIsAlwaysInEdit = dataGridEditMode.IsAlwaysInEdit;
			dataGridEditMode.IsAlwaysInEdit = false;
			dataGridEditMode.CancelEdit();

			return dataGrid;
		}

		private object RestoreDataGridEditMode(object precedingNavigationTarget) {
			if (savedIsAlwaysInEdit.HasValue) {
				log.Debug("Restoring always edit mode of " + dataGrid + " to " + savedIsAlwaysInEdit);

				dataGridEditMode.IsAlwaysInEdit = savedIsAlwaysInEdit.Value;

				// Editing is begun again only when the restored setting is on and the grid is not
				// already editing; otherwise the incoming target passes through unchanged.
				if (dataGridEditMode.IsAlwaysInEdit && !dataGridEditMode.IsEditing) {
					return BeginDataGridEdit(precedingNavigationTarget);
				}
			}
			return precedingNavigationTarget;
		}

		private object BeginDataGridEdit(object precedingNavigationTarget) {
			log.Debug("Beginning edit on " + dataGrid);
			dataGridEditMode.BeginEdit();
			return precedingNavigationTarget;
		}

		private class DataGridHelperNavigationAdapter : INavigation {

			Func<object, object> stepExecution;
			public DataGridNavigationHelper Owner { get; private set; }

			public DataGridHelperNavigationAdapter(DataGridNavigationHelper owner, Func<object, object> stepExecution) {
				Owner = owner;
				this.stepExecution = stepExecution;
			}

			/// <summary>
			/// The wrapped method's return value is dropped, so every step built here hands the
			/// next step the same target it received. This includes the cancel step, which does not
			/// pass on the grid it found.
			/// </summary>
			public object Execute(object precedingNavigationTarget) {
				stepExecution(precedingNavigationTarget);
				return precedingNavigationTarget;
			}
		}

		/// <summary>
		/// Interface used to generalize the edit mode preserving operations performed by this step.
		/// This design enables this code to support both DataGrid and MgDataGrid edit modes.
		/// </summary>
		interface IDataGridEditModeAdapter {
			bool IsAlwaysInEdit { get; set; }
			bool IsEditing { get; }
			bool BeginEdit();
			bool CancelEdit();
		}

		/// <summary>
		/// Passes the always-in-edit setting straight to the grid, and cancels through the base WPF
		/// DataGrid's CancelEdit.
		/// </summary>
		private class ColumnedDataGridEditMode : IDataGridEditModeAdapter {
			private TorriMex.Common.Controls.DataGrid.DataGrid dataGrid;

			public ColumnedDataGridEditMode(TorriMex.Common.Controls.DataGrid.DataGrid dataGrid) {
				this.dataGrid = dataGrid;
			}
			public bool IsAlwaysInEdit {
				get {
					return dataGrid.IsAlwaysInEditMode;
				}
				set {
					dataGrid.IsAlwaysInEditMode = value;
				}
			}

			public bool IsEditing {
				get { return dataGrid.IsEditingRow; }
			}

			/// <summary>
			/// The result is whether a row is in edit after the request, not a value returned by
			/// the call.
			/// </summary>
			public bool BeginEdit() {
				dataGrid.EnterEditMode();
				return IsEditing;
			}

			public bool CancelEdit() {
				return ((DataGrid)dataGrid).CancelEdit();
			}
		}

		/// <summary>
		/// Maps always-in-edit onto the line editor's edit mode: on selects AddedLine and off
		/// selects DisplayedLine.
		/// </summary>
		private class LineEditorEditMode : IDataGridEditModeAdapter {
			private MgDataGrid lineEditor;

			public LineEditorEditMode(MgDataGrid lineEditor) {
				this.lineEditor = lineEditor;
			}
			public bool IsAlwaysInEdit {
				get {
					// Reports true whatever the current edit mode is. As a result, the cancel step
					// always saves true for a line editor, and restoring always selects AddedLine.
					return true;
				}
				set {
					if (value) {
						lineEditor.EditMode = DataGridEditMode.AddedLine;
					} else {
						lineEditor.EditMode = DataGridEditMode.DisplayedLine;
					}
				}
			}

			public bool IsEditing {
				get { return lineEditor.IsInEdit; }
			}

			public bool BeginEdit() {
				bool result = lineEditor.BeginEdit();
				// Constant picked based on experimentation - may be a source of toughness
				System.Threading.Thread.Sleep(20);
				return result;
			}

			public bool CancelEdit() {
				bool result = lineEditor.CancelEdit();
				// Constant picked based on experimentation - may be a source of toughness
				System.Threading.Thread.Sleep(20);
				return result;
			}
		}
	}
}
