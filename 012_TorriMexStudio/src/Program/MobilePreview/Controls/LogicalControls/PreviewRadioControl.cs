/*
 * Previews a radio control as a row of equal-width cells, one for each button. The button count
 * comes from the display list when that list has entries, and from the item list otherwise. With
 * no buttons, nothing is painted. Each cell gets an image from the mobile image list, using the
 * selected variant for the index copied from the designer panel. Text is printed only when a
 * display list exists.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Program.Forms;

using global::Controls.com.torrimex;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    class PreviewRadioControl : PreviewLogicalControl
    {
        #region Fields

        /// <summary>
        /// -1 means no button is selected, so every cell uses the unselected image until
        /// SetPreviewControlProperties copies the designer's index.
        /// </summary>
        private int selectedImageIndex = -1;

        #endregion

        public PreviewRadioControl(ControlData controlData) : base(controlData)
        {
        }

        #region Operations

        /// <exclude />
        public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            List<string> itemList, displayList;
            this.GetRadioButtonsInfo(out itemList, out displayList);
            // Example: an item list of 3 entries and an empty display list give 3 cells with
            // images but no text.
            int radioButtonCount = displayList.Count > 0 ? displayList.Count : itemList.Count;
            if (radioButtonCount > 0)
            {
                this.PaintBackground(graphics, radioButtonCount, itemList, displayList);
                if (displayList.Count > 0)
                {
                    this.PaintForeground(graphics, radioButtonCount, displayList);
                }
            }
        }

        public override void SetPreviewControlProperties(Control control)
        {
            base.SetPreviewControlProperties(control);
            // The designer control must be a DesignerRadioPanel; any other type makes the cast
            // throw.
            this.selectedImageIndex = ((DesignerRadioPanel)control).SelectedIndex;
        }

        #endregion

        #region Private methods

        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling", MessageId="TorriMex.Studio.Program.MobilePreview.Utils.PreviewImageUtils")]
        private void PaintBackground(Graphics graphics, int radioButtonCount, List<string> itemList, List<string> displayList)
        {
            int currentLeft = this.getRectangle().X;
            // This is integer division: a 100-pixel control with 3 buttons gets 33-pixel cells,
            // leaving 1 pixel unused at the right.
            int cellWidth = this.Width / radioButtonCount;
            for (int currentRadioIndex = 0; currentRadioIndex < radioButtonCount; currentRadioIndex++)
            {
                // Without an image list file, the loop only advances the left edge, and no images
                // are drawn.
                if (!string.IsNullOrEmpty(this.propList.MobileImageListFileName))
                {
                    Rectangle imageRectangle = new Rectangle(currentLeft, this.Y, cellWidth, this.Height);

                    Image image;
                    if (this.selectedImageIndex == currentRadioIndex)
                        image = PreviewImageUtils.GetDisplayImage(this.propList.MobileImageListFileName, imageRectangle, true);
                    else
                        image = PreviewImageUtils.GetDisplayImage(this.propList.MobileImageListFileName, imageRectangle, false);

                    if (image != null)
                        graphics.DrawImage(image, imageRectangle);
                }
                currentLeft += cellWidth;
            }
        }

        private void PaintForeground(Graphics graphics, int radioButtonCount, List<string> displayList)
        {
            int currentLeft = this.getRectangle().X;
            int cellWidth = this.Width / radioButtonCount;
            for (int currentRadioIndex = 0; currentRadioIndex < radioButtonCount; currentRadioIndex++)
            {
                Rectangle titleRectangle = new Rectangle(currentLeft, this.Y, cellWidth, this.Height);
                // Indexing is in range because DoPaint calls this only when the display list is
                // non-empty, and in that case the count was taken from the display list.
                this.PrintText(graphics, titleRectangle, this.ForeGroundColor, displayList[currentRadioIndex]);
                currentLeft += cellWidth;
            }
        }

        private void GetRadioButtonsInfo(out List<string> itemList, out List<string> displayList)
        {
            // Item labels and display texts are parsed separately; the last flag is set only for
            // the display list.
            itemList = ChoiceControlUtils.GetItemsList(this.propList.Label, false, false).ToList();
            displayList = ChoiceControlUtils.GetItemsList(this.propList.DisplayList, false, true).ToList();
        }

        #endregion
    }
}
