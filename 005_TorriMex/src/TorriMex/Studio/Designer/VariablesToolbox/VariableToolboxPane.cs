/*
 * Tool window listing the variables that can be used in a form, for a task and each of its
 * ancestor tasks, grouped under expander headers. RefreshPane walks up from the task through its
 * parents, and from a non-main root on to the main program's root task. It builds a list with the
 * outermost task first and fills both the visible list and a full copy, AllItemsListBox. A filter
 * box, created on the first init, rebuilds the visible list from that full copy; emptying it
 * restores the grouped view. Keys typed in the list are forwarded to the filter box.
 */
using log4net;
using TorriMex.Studio.Controls;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Studio.VSIntegration.Designer.ToolboxItems;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Interop;

namespace TorriMex.Studio.Designer.VariablesToolbox {

	[Guid(Guids.guidVariableToolboxWindowPane)]
	public class VariableToolboxPane : ToolboxPane {
		/// <summary>
		/// Task last shown; RefreshPane moves it while walking up parents and restores it
		/// afterwards.
		/// </summary>
		private Program.Task currentTask;
		/// <summary>
		/// Set in OnToolWindowCreated; RefreshPane(task, force) reads it, so that setup must come
		/// first.
		/// </summary>
		public EnvDTE.Window window;
		private ToolStrip toolStrip;
		/// <summary>
		/// Text before the latest change, compared in InnerTextBox_TextChanged to skip updates that
		/// change nothing.
		/// </summary>
		private string oldFilterText;

		public VariableToolboxPane()
			: base(Properties.Resources.TaskVariables_s) {
			this.ToolboxHost.ItemsListBox.KeyPress += ItemsListBox_KeyPress;
		}

		#region Events

		private void ItemsListBox_KeyPress(object sender, KeyPressEventArgs e) {
			// Only keys without Ctrl or Alt are forwarded; combinations with them stay with the
			// list.
			if (!System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Control) &&
				!System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Alt)) {
				this.ToolboxHost.ToolStripFilterTextBox.Focus();
				string sendKey = e.KeyChar.ToString();
				// SendKeys treats these characters as special, so each is wrapped in braces to be
				// sent literally, e.g. '+' becomes '{+}'.
				if ("+^%~(){}[]".IndexOf(e.KeyChar) >= 0) {
					sendKey = "{" + sendKey + "}";
				}
				// With Caps Lock on and Shift up, a {CAPSLOCK} keystroke is sent before the
				// character.
				if (Control.IsKeyLocked(Keys.CapsLock) && !System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Shift)) {
					sendKey = "{CAPSLOCK}" + sendKey;
				}
				// The key reaches the filter box, which took focus above.
				System.Windows.Forms.SendKeys.Send(sendKey);
			}
		}

		#endregion

		#region Pane functions

		public override void OnToolWindowCreated() {
			object value;
			((IVsWindowFrame)this.Frame).GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out value);
			this.window = (EnvDTE.Window)value;
		}

		public void RefreshPane(Program.Task task, bool forceRefresh) {
			// Refilling is skipped only when the same task is shown, no force is asked and the
			// task still marks its toolbox as valid.
			if (this.currentTask == task && !forceRefresh && task.VariablesToolboxIsValid) {
				// in this case we don't need to fill the items in the pane
				return;
			}
			this.currentTask = task;
			// When the window is hidden and docked, only currentTask changes and the list is left
			// as is.
			if (window.Visible || window.IsFloating) {
				this.RefreshPane();
			}
		}

		public void RefreshPane() {
			if (this.currentTask != null) {
				Program.Task saveCurrentTask = this.currentTask;
				this.ToolboxHost.ItemsListBox.BeginUpdate();
				// Each visible item is cast to IDisposable and disposed before both lists are
				// cleared.
				foreach (IDisposable disposableItem in this.ToolboxHost.ItemsListBox.Items) {
					disposableItem.Dispose();
				}
				var itemsForToolboxPane = new System.Collections.Generic.List<object>();
				this.ToolboxHost.ItemsListBox.Items.Clear();
				this.ToolboxHost.AllItemsListBox.Items.Clear();
				// Each pass inserts the task's variables and then its header at index 0, so outer
				// tasks end up above inner ones. Example: for child C of parent P, the list
				// becomes P header, P variables, C header, C variables.
				while (this.currentTask != null) {
					var variables = GetVariablesListForToolbox(this.currentTask);
					itemsForToolboxPane.InsertRange(0, variables);
					itemsForToolboxPane.Insert(0, new Program.Variables.DisplayedExpanderButtonItem(this.currentTask.Name));
					// A task with no parent that is not the main program continues with the main
					// program's root task; reaching the main program ends the walk.
					this.currentTask = (this.currentTask.Parent != null) ? this.currentTask.Parent : (this.currentTask.IsMainProgram)
						? null : TorriMex.Studio.Project.ProjectManager.Instance.MainComponent.MainProgram.RootTask;
				}
				foreach (var item in itemsForToolboxPane) {
					AddVariableToolboxItem(this.ToolboxHost, item);
				}
				this.ToolboxHost.ItemsListBox.EndUpdate();
				// currentTask is null after the loop, so it is restored before init and before the
				// validity flag is set.
				this.currentTask = saveCurrentTask;
				InitVariablesToolboxPane();
				currentTask.VariablesToolboxIsValid = true;
			}
		}

		public void InitVariablesToolboxPane() {
			if (this.currentTask != null) {
				// The tool strip and filter box are built once, on the first init with a task.
				if (null == this.toolStrip) {
					SetupToolStrip();
				}
				// Both steps rely on the current task's header being the last expander in the
				// list, as RefreshPane places it.
				CollapseAllParentExpanders();
				SetFocusOnFirstVariableInCurrentTask();
				this.ToolboxHost.ItemsListBox.Focus();
			}
		}

		public void ClearFilter() {
			if (this.ToolboxHost.ToolStripFilterTextBox != null) {
				// With the watermark off the box held user text, so the full list is restored
				// first.
				if (!this.ToolboxHost.ToolStripFilterTextBox.WaterMark) {
					ResetListAfterFilter();
				}
				this.ToolboxHost.ToolStripFilterTextBox.WaterMark = true;
			}
		}

		private void ResetListAfterFilter() {
			// Rebuilds only when the visible list is shorter than the full list, meaning a filter
			// removed items.
			if (this.ToolboxHost.AllItemsListBox.Items.Count > this.ToolboxHost.ItemsListBox.Items.Count) {
				this.ToolboxHost.ItemsListBox.BeginUpdate();
				this.ToolboxHost.ItemsListBox.Items.Clear();
				CopyItems(this.ToolboxHost.AllItemsListBox, this.ToolboxHost.ItemsListBox);
				this.ToolboxHost.ItemsListBox.EndUpdate();
			}
		}

		#endregion

		#region Private methods

		private void SetupToolStrip() {
			this.toolStrip = new ToolStrip();
			this.toolStrip.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolStrip.ShowItemToolTips = true;
			this.toolStrip.TabIndex = 1;
			this.toolStrip.TabStop = true;
			this.toolStrip.Text = "ToolBoxHostToolBar";
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);

			this.ToolboxHost.ToolStripFilterTextBox = new ToolStripFilterTextBox();
			// Starts from the box's initial text so the first change is compared against it.
			oldFilterText = this.ToolboxHost.ToolStripFilterTextBox.InnerTextBox.Text;
			this.ToolboxHost.ToolStripFilterTextBox.InnerTextBox.TextChanged += new EventHandler(this.InnerTextBox_TextChanged);
			this.ToolboxHost.ToolStripFilterTextBox.InnerTextBox.KeyDown += InnerTextBox_KeyDown;
			this.toolStrip.Items.Add(this.ToolboxHost.ToolStripFilterTextBox);
			this.ToolboxHost.ItemsListBox.Location = new System.Drawing.Point(0, this.toolStrip.Height + 2);
			this.ToolboxHost.ItemsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ToolboxHost.Controls.Add(this.toolStrip);
		}

		private void InnerTextBox_KeyDown(object sender, KeyEventArgs e) {
			// Tab moves focus from the filter box back to the list.
			if (e.KeyCode == Keys.Tab) {
				this.ToolboxHost.ItemsListBox.Focus();
			}
		}

		private void InnerTextBox_TextChanged(object sender, EventArgs e) {
			this.ToolboxHost.ItemsListBox.BeginUpdate();
			string filterText = this.ToolboxHost.ToolStripFilterTextBox.InnerTextBox.Text;

			// Changes while the watermark shows do not filter, but oldFilterText still follows
			// them.
			if (!this.ToolboxHost.ToolStripFilterTextBox.WaterMark) {
				if (oldFilterText != filterText) {
					if (filterText != string.Empty) {
						this.ToolboxHost.ItemsListBox.Items.Clear();
						this.ApplyFilter(filterText);
						SetFocusOnFirstVariableInList();
					} else {
						// An empty filter restores headers plus the items of expanded groups, then
						// collapses the groups above the current task.
						this.CopyItems(this.ToolboxHost.AllItemsListBox, this.ToolboxHost.ItemsListBox);
						CollapseAllParentExpanders();
						SetFocusOnFirstVariableInCurrentTask();
					}
				}
			}
			oldFilterText = filterText;

			this.ToolboxHost.ItemsListBox.EndUpdate();
		}

		private void CopyItems(System.Windows.Forms.ListBox source, System.Windows.Forms.ListBox destination) {
			var destinationToList = new System.Collections.Generic.List<object>();
			// All headers go in first, in source order; items are then inserted after their
			// header.
			destinationToList.AddRange(source.Items.OfType<ExpanderButtonItem>());

			// Only expanded headers contribute items; collapsed groups keep just their header.
			var expanders = source.Items.OfType<ExpanderButtonItem>().Where(x => x.IsExpanded);

			for (var i = 0; i < expanders.Count(); i++) {
				var item = expanders.ToList()[i];
				var counter = 0;
				// Items are placed right after the header, with counter keeping their order; e.g.
				// a header at 2 with items a and b puts a at 3 and b at 4.
				var indexInDestinationToList = destinationToList.IndexOf(item);
				// Scans from just after the header up to the next header or the end of the list.
				for (var j = source.Items.IndexOf(item) + 1; j < source.Items.Count; j++) {
					var poov = source.Items[j] as IMagicToolBoxPaneItem;
					if (poov is ExpanderButtonItem) {
						break;
					}
					counter++;
					destinationToList.Insert(indexInDestinationToList + counter, poov);
				}
			}
			destination.Items.Clear();
			destination.Items.AddRange(destinationToList.ToArray());
		}

		private void ApplyFilter(string filterText) {
			if (this.ToolboxHost.AllItemsListBox.Items.Count > 0) {
				for (int itemIndex = 0; itemIndex < this.ToolboxHost.AllItemsListBox.Items.Count; itemIndex++) {
					object item = this.ToolboxHost.AllItemsListBox.Items[itemIndex];
					// Each item is tested on its own, so a variable is kept by its own match
					// whether or not its header matches; a matching header is forced to expanded.
					if (((IMagicToolBoxPaneItem)item).MeetsCondition(filterText)) {
						this.ToolboxHost.ItemsListBox.Items.Add(item);
						if (item is ExpanderButtonItem) {
							((ExpanderButtonItem)item).IsExpanded = true;
						}
					}
				}
			}
		}

		private void CollapseAllParentExpanders() {
			// Starts just above the current task's header, so that header stays as it is and every
			// header above it is collapsed.
			var currentExpanderIndex = GetCurrentTaskExpanderIndex() - 1;
			for (var i = currentExpanderIndex; i >= 0; i--) {
				if (this.ToolboxHost.ItemsListBox.Items[i] is ExpanderButtonItem) {
					((ExpanderButtonItem)this.ToolboxHost.ItemsListBox.Items[i]).ExpandCollapse(false, ToolboxHost);
				}
			}
		}

		private int GetCurrentTaskExpanderIndex() {
			// Scans from the end, returning the last header, which is the current task's; -1 if
			// there is no header.
			for (int itemIndex = this.ToolboxHost.ItemsListBox.Items.Count - 1; itemIndex >= 0; itemIndex--) {
				if (this.ToolboxHost.ItemsListBox.Items[itemIndex] is ExpanderButtonItem) {
					return itemIndex;
				}
			}
			return -1;
		}

		private void SetFocusOnFirstVariableInCurrentTask() {
			// Picks the first item after the last header; if the header is the final item (a task
			// with no variables), it steps back to select the header. With no header, index 0 is
			// chosen.
			int expanderIndex = GetCurrentTaskExpanderIndex() + 1;
			if (expanderIndex > -1) {
				if (expanderIndex >= this.ToolboxHost.ItemsListBox.Items.Count) {
					expanderIndex--;
				}
				SetSelectedIndexAndScrollToIt(expanderIndex);
			}
		}

		private void SetSelectedIndexAndScrollToIt(int indexToSelect) {
			this.ToolboxHost.SelectedIndex = indexToSelect;
			this.ToolboxHost.ItemsListBox.SetSelected(indexToSelect, true);
			// TopIndex is one row above the selection, so the row before it stays visible.
			this.ToolboxHost.ItemsListBox.TopIndex = this.ToolboxHost.SelectedIndex - 1;
		}

		private void SetFocusOnFirstVariableInList() {
			int indexToSelect = 0;
			// Picks the first non-header item; if every item is a header, index 0 is kept.
			for (int i = 0; i < this.ToolboxHost.ItemsListBox.Items.Count; i++) {
				if (!(this.ToolboxHost.ItemsListBox.Items[i] is ExpanderButtonItem)) {
					indexToSelect = i;
					break;
				}
			}
			if (this.ToolboxHost.ItemsListBox.Items.Count > 0) {
				SetSelectedIndexAndScrollToIt(indexToSelect);
			}
		}

		private void AddVariableToolboxItem(ToolboxHost variableToolboxHost, object displayedVariableItem) {
			object variableToolBoxItem = CreateVariableToolBoxItem(displayedVariableItem);
			variableToolboxHost.ItemsListBox.Items.Add(variableToolBoxItem);
			// The same object goes into both lists, so the visible and full lists share instances.
			variableToolboxHost.AllItemsListBox.Items.Add(variableToolBoxItem);
		}

		private object CreateVariableToolBoxItem(object displayedVariableItem) {
			if (displayedVariableItem is Program.Variables.DisplayedExpanderButtonItem) {
				return new ExpanderButtonItem() { DisplayedExpanderButtonItem = (Program.Variables.DisplayedExpanderButtonItem)displayedVariableItem };
			}
			return new VariableToolboxItem() { DisplayedVariableItem = (Program.Variables.DisplayedVariableItem)displayedVariableItem };
		}

		/// <summary>
		/// Returns null for a null task; RefreshPane's loop stops before passing null.
		/// </summary>
		private System.Collections.ObjectModel.ReadOnlyCollection<Program.Variables.DisplayedVariableItem> GetVariablesListForToolbox(Program.Task task) {
			if (task != null) {
				var result = task.PicklistVariablesManager.Items.OfType<Program.Variables.DisplayedVariableItem>().
						Where(n => ShowVariableInVariablePane(n, task)).ToList().AsReadOnly();

				return result;
			}
			return null;
		}

		/// <summary>
		/// With no task, RefreshPane() does nothing and the next RefreshPane(task, false) refills.
		/// </summary>
		public void ResetCurrentTask() {
			this.currentTask = null;
		}

		private bool ShowVariableInVariablePane(Program.Variables.DisplayedVariableItem n, TorriMex.Studio.Program.Task task) {
			// A variable owned by a parent task is listed only under that parent's header, because
			// n.Task must equal the task being listed.
			return n.Task == task && n.CanUseInForm && !n.IsFromLogic;
		}

		#endregion
	}
}
