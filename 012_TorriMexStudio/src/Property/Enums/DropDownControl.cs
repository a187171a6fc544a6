/*
 * A list box drop-down used by grid editors. It shows the given strings, preselects the current
 * one, and records the highlighted item in the public selectedItem field. A click closes the
 * drop-down through the editor service stored in _wfes, and Escape restores the item that was
 * selected when it opened. Callers read selectedItem after the drop-down returns.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using TorriMex.Studio.Utils;
using com.torrimex.win32;

namespace TorriMex.Studio.Property.Enums
{
    public class DropDownControl : UserControl
    {
        public string selectedItem;
        private string oldselectedItem;

        public IWindowsFormsEditorService _wfes = null;

        private IContainer components;
        private ListBox listBox1;

        public DropDownControl(string[] items, object selected)
        {
            InitializeComponent();
            listBox1.Dock = DockStyle.Fill;
            // Stored as text so that Escape can restore it; it is null when nothing was selected.
            oldselectedItem = selected != null ? selected.ToString() : null;
            listBox1.Items.AddRange(items);
            if (selected != null)
            {
                // The SelectedIndexChanged handler is already wired, so a matching preselection
                // also fills selectedItem.
                listBox1.SelectedItem = selected.ToString();
            }
            listBox1.BorderStyle = BorderStyle.None;
            BorderStyle = BorderStyle.None;
            Size = listBox1.PreferredSize;
            // Lists with more than 20 items are limited to the height of 15 rows and the list box
            // scrolls. For example, 30 items with an ItemHeight of 13 give a height of 195 pixels.
            if (listBox1.Items.Count > 20)
            {
                Height = listBox1.ItemHeight * 15;
            }
            else
            {
                Height = listBox1.PreferredHeight;
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            selectedItem = (string)listBox1.SelectedItem;
        }

        private void listBox1_Click(object sender, System.EventArgs e)
        {
            if (this._wfes != null)
            {
                this._wfes.CloseDropDown();
            }
        }

        private void ListBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Only the recorded value is reset; the highlighted row in the list box stays
                // where it was.
                selectedItem = oldselectedItem;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 95);
            this.listBox1.TabIndex = 0;
            this.listBox1.Click += new System.EventHandler(this.listBox1_Click);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ListBox1_PreviewKeyDown);
            // 
            // DropDownControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.listBox1);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
