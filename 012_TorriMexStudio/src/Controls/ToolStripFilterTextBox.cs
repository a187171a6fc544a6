/*
 * Windows Forms tool strip item that hosts a TextBox used as a filter field with a gray hint. The
 * hint is shown at construction and whenever the box loses focus while empty, and it is cleared on
 * focus. IsFilterSet is true only outside hint mode. The item widens to fill the space the strip's
 * other items leave free.
 */
using System.Drawing;
using System.Windows.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Controls
{
    public class ToolStripFilterTextBox : ToolStripControlHost
    {
        #region Constants

        /// <summary>
        /// Lower bound on the width computed in GetPreferredSize.
        /// </summary>
        private const int ToolStripTextBoxDefaultWidth = 50;

        #endregion Constants

        #region Members

        private bool watermark;
        public string Search = Resources.Search_s;

        #endregion Members

        #region Properties

        public TextBox InnerTextBox
        {
            get
            {
                return Control as TextBox;
            }
        }

        /// <summary>
        /// True once filter text has been typed; false while the hint is shown.
        /// </summary>
        public bool IsFilterSet
        {
            get
            {
                return !WaterMark;
            }
        }

        public bool WaterMark
        {
            get
            {
                return watermark;
            }
            set
            {
                // The flag is set before the hint is written but only after the text is cleared.
                // Coming from hint mode, a TextChanged handler therefore sees IsFilterSet false
                // during both changes.
                if (value)
                {
                    watermark = value;
                    InnerTextBox.Text = Search;
                    InnerTextBox.ForeColor = SystemColors.GrayText;
                }
                else
                {
                    InnerTextBox.Text = "";
                    watermark = value;
                    InnerTextBox.ForeColor = SystemColors.WindowText;
                }
            }
        }

        #endregion Properties
        public ToolStripFilterTextBox()
            : base(new TextBox())
        {
            Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            // This needs the hosted TextBox from the base constructor, since the setter writes to
            // InnerTextBox.
            WaterMark = true;

            InnerTextBox.LostFocus += textBox_LostFocus;
            InnerTextBox.GotFocus += textBox_GotFocus;
            InnerTextBox.KeyDown += textBox_KeyDown;
            InnerTextBox.SizeChanged += textBox_SizeChanged;
        }

        #region Methods

        /// <summary>
        /// Example: a strip 400 wide holding a button 80 wide with margin 2 on each side, plus this
        /// box with horizontal margin 0, gives 400 - 4 - 80 - 0 = 316. A result under 50 is raised
        /// to 50. Hidden items still subtract their margins.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // take the width of tool strip
            int width = Owner.DisplayRectangle.Width;

            // iterate throw all items
            foreach (ToolStripItem item in Owner.Items)
            {
                // minus the margin size
                width = width - item.Margin.Horizontal;

                // minus the other item width
                if (item is ToolStripFilterTextBox == false && item.Available)
                {
                    width = width - item.Width;
                }
            }

            if (width < ToolStripTextBoxDefaultWidth)
            {
                width = ToolStripTextBoxDefaultWidth;
            }

            Size parentPreferred = base.GetPreferredSize(constrainingSize);
            parentPreferred.Width = width;

            return parentPreferred;
        }

        private void textBox_LostFocus(object sender, System.EventArgs e)
        {
            if (InnerTextBox.Text.Length == 0)
            {
                WaterMark = true;
            }
        }

        private void textBox_GotFocus(object sender, System.EventArgs e)
        {
            // Hint mode is left only while the hint text is showing, so a typed filter survives
            // refocusing.
            if (InnerTextBox.Text == Search)
            {
                WaterMark = false;
            }
        }

        private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Shift == true && e.KeyCode == Keys.Delete)
            {
                e.Handled = true; // prevent shift+delete to throw BackspaceInTextBox() from UserActivitiesFilter
            }
        }

        private void textBox_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the hosted box from growing taller than the tool strip item.
            if (InnerTextBox.Size.Height > Height)
            {
                InnerTextBox.Size = new Size(InnerTextBox.Width, Height);
            }
        }

        #endregion Methods
    }
}
