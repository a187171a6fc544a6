/*
 * Numbers each control by its TabOrder designer property and grays the label of any control that
 * is not a tab stop or whose referenced key is null or has a nonzero Parent.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using TorriMex.Studio.FormDesignerControls;
using System.ComponentModel;
using System.Drawing;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;


namespace ShowOrderHelper
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class TabOrder : ShowOrderBase
    {
        public TabOrder(IDesignerHost host)
            : base(host)
        {
            GrayHighlightTextBrush = new SolidBrush(Color.Gray);
        }
        /// <summary>
        /// Reads the TabOrder property through TypeDescriptor; its value is a ComplexValue whose
        /// Value is cast to long. Controls without the property return 0 and so get no label.
        /// </summary>
        protected override long GetOrder(Control control)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(control)["TabOrder"];
            if (prop != null)
            {
                return (long)((TorriMex.Studio.Property.ComplexValues.ComplexValue)prop.GetValue(control)).Value;
            }
            return 0;
        }

        /// <summary>
        /// Sets the color of the order number background to gray for controls with TabStop == false and REFERENCED_KEY.Parent != 0
        /// </summary>
        /// <param name="control"></param>
        protected override void SetHighlightTextBrushColor(Control control)
        {
            MagicPropList propList = ((IDesignerComponent)control).DesignerComponentPeer.PropertyListContainer.PropList;
            // If either property is absent from the model, the brush is left untouched, so the
            // label keeps the color used for the previously drawn control.
            if (!(propList.IsPropertyExistsInModel(TorriMex.Studio.Property.PropType.TabStop) && propList.IsPropertyExistsInModel(TorriMex.Studio.Property.PropType.REFERENCED_KEY)))
                return;
            bool tabstop = (bool)propList.GetPropertyValue(TorriMex.Studio.Property.PropType.TabStop);
            ReferencedKey referencedKey = (ReferencedKey)propList.GetPropertyValue(TorriMex.Studio.Property.PropType.REFERENCED_KEY);
            // Gray when tabstop is false, the key is null or its Parent is nonzero; otherwise the
            // system highlight brush.
            if (!tabstop || referencedKey == null || referencedKey.Parent != 0)
                highlightTextBrush = GrayHighlightTextBrush;
            else
                highlightTextBrush = SystemBrushes.Highlight;
        }

        private Brush GrayHighlightTextBrush;
        protected override void Dispose(bool disposing)
        {
            // The gray brush is owned by this class and is released after the base cleanup.
            base.Dispose(disposing);
            GrayHighlightTextBrush.Dispose();
        }
    }
}
