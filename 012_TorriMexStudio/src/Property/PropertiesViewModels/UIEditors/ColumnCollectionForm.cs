/*
 * Modal form and its UITypeEditor for editing a designer table's columns. A list box bound through
 * a BindingSource to TableColumns shows column names, and a property grid shows the selected
 * column. Collection changes and each column's dirty-properties event set isDirty, and closing
 * with a Cancel result while dirty asks whether to save. The title-change listener is attached
 * only to the column currently in the grid and is moved in UpdateSelection.
 * ColumnCollectionUIEditor saves the task state before showing the form, then drops it on OK and
 * restores it, with the old dirty flag, on any other result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorriMex.Studio.DataElement;
using Design = com.torrimex.controls;
using com.torrimex.util.notifyCollection;
using com.torrimex.controls;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class ColumnCollectionForm : Form
    {
        private TableColumns tableColumns;
        /// <summary>
        /// Sits between tableColumns and the list box; ResetBindings on it is how renamed or
        /// reordered columns show up in the list.
        /// </summary>
        private BindingSource listBoxBindingSource = new BindingSource();
        private DesignerTableControlPanel tableControlPanel;
        private TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerTablePanelPeer designerTableControlPeer;
        private PropertyGridHelper propertyGridHelper = new PropertyGridHelper();
        /// <summary>
        /// Set by SetDirty from column property events and collection changes; read only in
        /// OnFormClosing.
        /// </summary>
        private bool isDirty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button UpButton;
        private System.Windows.Forms.Button DownButton;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cancelButton;

        public ColumnCollectionForm(TableColumns tableColumns)
        {
            this.InitializeComponent();
            this.propertyGridHelper.SetPropertyGrid(propertyGrid1);
            this.tableColumns = tableColumns;
            // The cast throws if the table control's parent is not a DesignerTableControlPanel.
            this.tableControlPanel = (DesignerTableControlPanel)tableColumns.TableControl.Parent;
            this.designerTableControlPeer = tableControlPanel.DesignerTablePanelPeer;
            this.propertyGrid1.CommandsVisibleIfAvailable = false;

            this.listBoxBindingSource.DataSource = tableColumns;
            this.listBox1.DataSource = listBoxBindingSource;
            this.listBox1.DisplayMember = "Name";

            this.listBox1.SelectedValueChanged += new EventHandler(listBox1_SelectedValueChanged);
            this.OKButton.Click += new EventHandler(OKButton_Click);
            this.AddButton.Click += new EventHandler(AddButton_Click);
            this.RemoveButton.Click += new EventHandler(RemoveButton_Click);
            this.DownButton.Click += new EventHandler(DownButton_Click);
            this.UpButton.Click += new EventHandler(UpButton_Click);
            tableColumns.CollectionChanged += new NotifyCollectionChangedEventHandler(tableColumns_CollectionChanged);            

            // With an empty collection nothing is selected; UpdateSelection then sees index -1 and
            // disables Remove, Down (-1 < -1 is false) and Up.
            if (tableColumns.Count > 0)
            {
                listBox1.SelectedIndex = 0;
                propertyGrid1.SelectedObject = listBox1.SelectedItem;
            }
            UpdateSelection();
            // Subscribes only the columns present when the form opens; OnClosed unsubscribes each
            // column in the collection at close.
            foreach(Design.TableColumn tableColumn in tableColumns)
                ((DesignerTableColumn)tableColumn).DesignerComponentPeer.ControlData.PropList.DirtyPropertiesEvent += new SetDirtyDelegate(this.SetDirty);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Title listeners are removed for every column, not only the selected one.
            foreach (DesignerTableColumn tableColumn in tableColumns)
            {
                UnRegisterTextChangeEvent(tableColumn);                
                tableColumn.DesignerComponentPeer.ControlData.PropList.DirtyPropertiesEvent -= new SetDirtyDelegate(this.SetDirty);
            }
            base.OnClosed(e);
        }

        public void SetDirty()
        {
            isDirty = true;
        }

        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            // Prompts only when something changed and the result is Cancel: Yes turns it into OK,
            // No keeps Cancel, and Cancel stops the close so the form stays open; an unchanged
            // form closes without asking.
            if (isDirty && this.DialogResult == DialogResult.Cancel)
            {
                switch (TorriMex.Studio.Utils.MgMessageBox.ConfirmationBoxYesNoCancel(TorriMex.Studio.Properties.Resources.ConfirmSaveChanges_s))
                {
                    case System.Windows.MessageBoxResult.Yes:
                        this.DialogResult = DialogResult.OK;
                        break;
                    case System.Windows.MessageBoxResult.No:
                        this.DialogResult = DialogResult.Cancel;
                        break;
                    case System.Windows.MessageBoxResult.Cancel:
                        e.Cancel = true;
                        return;
                }
            }
            base.OnFormClosing(e);
        }        

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape alone or with Shift is handled here, while Ctrl or Alt combinations go to the
            // base class; setting Cancel first routes the close through the save prompt in
            // OnFormClosing.
            if ((keyData & (Keys.Control | Keys.Alt)) == 0 && ((keyData & Keys.KeyCode) == Keys.Escape))
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        PropertiesPresenters.DesignPropertyDescriptor GetDesignPropertyDescriptor(DesignerTableColumn column, string name)
        {
            // The name must exist in the column presenter's property collection, or the caller
            // gets null and fails when it adds the handler.
            return (PropertiesPresenters.DesignPropertyDescriptor)((PropertiesPresenter)column.DesignerComponentPeer.PropertyListContainer.Properties).GetProperties()[name];
        }

        private void RegisterTextChangeEvent(DesignerTableColumn column)
        {            
            PropertiesPresenters.DesignPropertyDescriptor headerTitlePdp = GetDesignPropertyDescriptor(column, "ColumnTitle");
            // The descriptor is passed as its own component, and removal uses the same pair so the
            // handler can be matched.
            headerTitlePdp.AddValueChanged(headerTitlePdp, new EventHandler(PropertyChangedEventHandler));            
        }

        private void UnRegisterTextChangeEvent(DesignerTableColumn column)
        {            
            PropertiesPresenters.DesignPropertyDescriptor headerTitlePdp = GetDesignPropertyDescriptor(column, "ColumnTitle");
            headerTitlePdp.RemoveValueChanged(headerTitlePdp, new EventHandler(PropertyChangedEventHandler));

        }

        public void PropertyChangedEventHandler(object sender, EventArgs e)
        {
            // Passing false tells the binding source that only item values changed, so the list
            // redraws the new title without reloading its schema.
            listBoxBindingSource.ResetBindings(false);            
        }

        private void tableColumns_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the column collection both refreshes the list and marks the form
            // dirty.
            listBoxBindingSource.ResetBindings(false);
            SetDirty();
        }

        void RemoveButton_Click(object sender, EventArgs e)
        {
            // Selection moves one item up; when the first item was selected and items remain, it
            // goes back to index 0, for example index 3 becomes 2 and index 0 stays 0.
            int orgSel = listBox1.SelectedIndex;
            listBox1.SelectedIndex = orgSel - 1;
            if (orgSel == 0 && listBoxBindingSource.Count > 0)
            {
                listBox1.SelectedIndex = 0;
            }
            else
            {
                listBox1.SelectedIndex = orgSel - 1;                
            }
        }

        void AddButton_Click(object sender, EventArgs e)
        {
            int orgSel = listBox1.SelectedIndex;
            listBox1.SelectedIndex = orgSel + 1;  
            listBoxBindingSource.ResetBindings(false);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // The OK button's DialogResult is set to OK in the designer, so this close does not
            // meet the Cancel check in OnFormClosing.
            this.Close();            
        }

        private void listBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            // The old column's listener is removed before the grid object is replaced, so at most
            // the shown column has one.
            if (this.propertyGrid1.SelectedObject is DesignerTableColumn)
            {
                UnRegisterTextChangeEvent((DesignerTableColumn)propertyGrid1.SelectedObject);
            }
            propertyGrid1.SelectedObject = listBox1.SelectedItem;
            if (propertyGrid1.SelectedObject != null)
            {
                RegisterTextChangeEvent((DesignerTableColumn)propertyGrid1.SelectedObject);
            }
            // Example with 3 columns and index 2 selected: Remove on, Down off (2 < 2 is false),
            // Up on; these bounds keep MoveColumn indices inside the collection.
            RemoveButton.Enabled = (listBox1.SelectedIndex >= 0);
            DownButton.Enabled = (listBox1.SelectedIndex < this.tableColumns.Count - 1);
            UpButton.Enabled = (listBox1.SelectedIndex > 0);
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            MoveColumn(listBox1.SelectedIndex, listBox1.SelectedIndex + 1);
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            MoveColumn(listBox1.SelectedIndex, listBox1.SelectedIndex - 1);
        }

        private void MoveColumn(int orgIndex, int newIndex)
        {
            tableColumns.Move(orgIndex, newIndex);
            // Moving the selection to the new index raises SelectedValueChanged, which runs
            // UpdateSelection for the moved column.
            listBox1.SelectedIndex = newIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.UpButton = new System.Windows.Forms.Button();
            this.DownButton = new System.Windows.Forms.Button();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.AddButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 29);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(218, 225);
            this.listBox1.TabIndex = 0;
            // 
            // UpButton
            // 
            this.UpButton.Image = TorriMex.Studio.Properties.Resources.BatchUpButton;
            this.UpButton.Location = new System.Drawing.Point(236, 29);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(28, 28);
            this.UpButton.TabIndex = 1;
            this.UpButton.UseVisualStyleBackColor = true;
            // 
            // DownButton
            // 
            this.DownButton.Image = TorriMex.Studio.Properties.Resources.BatchDownButton;
            this.DownButton.Location = new System.Drawing.Point(236, 63);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(28, 28);
            this.DownButton.TabIndex = 2;
            this.DownButton.UseVisualStyleBackColor = true;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.Location = new System.Drawing.Point(294, 29);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(235, 263);
            this.propertyGrid1.TabIndex = 3;
            // 
            // AddButton
            // 
            this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AddButton.Location = new System.Drawing.Point(12, 265);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(106, 27);
            this.AddButton.TabIndex = 4;
            this.AddButton.Text = "Add";
            this.AddButton.UseVisualStyleBackColor = true;
            // 
            // RemoveButton
            // 
            this.RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RemoveButton.Location = new System.Drawing.Point(124, 265);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(106, 27);
            this.RemoveButton.TabIndex = 5;
            this.RemoveButton.Text = "Remove";
            this.RemoveButton.UseVisualStyleBackColor = true;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(328, 298);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(92, 27);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Columns:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(291, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Properties:";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.cancelButton.Location = new System.Drawing.Point(437, 298);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(92, 27);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = TorriMex.Studio.Properties.Resources.Cancel_s;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ColumnCollectionForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(410, 260);
            this.ClientSize = new System.Drawing.Size(541, 337);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.DownButton);
            this.Controls.Add(this.UpButton);
            this.Controls.Add(this.listBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(557, 375);
            this.Name = "ColumnCollectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Collection of Columns";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    class ColumnCollectionUIEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Holds the form created by the last EditValue call.
        /// </summary>
        private ColumnCollectionForm columnCollection = null;
        public ColumnCollectionUIEditor()
        {
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {            
            return false;
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {            
            // Modal makes the property grid show an ellipsis button that calls EditValue.
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // The value must be a TableColumns whose table control sits in a
            // DesignerTableControlPanel; otherwise the next lines throw on null.
            TableColumns tableColumns = (value as TableColumns);
            DesignerTableControlPanel tableControlPanel = tableColumns.TableControl.Parent as DesignerTableControlPanel;
            Task task = tableControlPanel.DesignerComponentPeer.ControlData.Task;

            // Recorded before editing because the restore path puts this flag back by hand.
            bool wasTaskDirty = task.IsDirty;
            // Saved state is dropped only on OK; any other result, including the Abort result of
            // the cancel button, restores it and rebuilds the controls info for the property grid.
            StudioDllWrapper.Instance.StateSave(task.Handle, false);
            columnCollection = new ColumnCollectionForm(tableColumns);
            if (columnCollection.ShowDialog() == DialogResult.OK)
            {
                StudioDllWrapper.Instance.StateDrop(task.Handle);
            }
            else
            {
                StudioDllWrapper.Instance.StateRestore(task.Handle);
                task.IsDirty = wasTaskDirty;
                tableControlPanel.DesignerComponentPeer.ControlData.ParentForm.InitControlsInfo(false);    //refresh property grid				
            }
            // The same collection instance is returned; edits were made on it in place.
            return value;
        }
    }
}
