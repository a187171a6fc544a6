/*
 * Drives a combo box that sits inside a DesignerFlexiHeightComboBox wrapper. The Control property
 * returns the inner MgComboBox, so property-driven styling from the base peer reaches the combo.
 * Location, size, visibility, parent and locking are applied to the wrapper instead.
 * RegisterEvents moves the size and location handlers from the inner combo to the wrapper, so
 * geometry changes are tracked on the wrapper. Height depends on the combo's mode. Owner-drawn
 * fixed or 3D-resizable combos accept any height through their item height. In every other mode
 * the wrapper is sized to match the combo's own height.
 */
using com.torrimex.controls;
using com.torrimex.controls.designers;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


/* 
 *  Flexi Combo Box includes: Flexible Height Combo box, Ext Combo box 
 *  and resizable Combo box (some can also be editable)
 */
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerFlexiComboBoxPeer : DesignerListControlPeer
    {
        /// <summary>
        /// Base code that works through Control (fonts, styles) therefore touches the inner combo,
        /// not the wrapper panel.
        /// </summary>
        protected override Control Control
        {
            get { return ((DesignerFlexiHeightComboBox)designerControl).MgComboBox; }
        }

        private DesignerFlexiHeightComboBox DesignerFlexiHeightComboBox
        {
            get { return (DesignerFlexiHeightComboBox)designerControl; }
        }
        
        protected override bool IncreaseHeightWhenSetFromProperty
        {
            // True only when the control data marks a rich client combo box.
            get { return ControlData.IsRichClientComboBox; }
        }

        public DesignerFlexiComboBoxPeer(IDesignerComponent control)
          : base(control)
        {
        }
      
        #region overrides

        public override void SetStyle3DProperty(object value)
        {
            // The flag is set before the base styling runs so that the styling sees the current
            // value. When ControlData is null the flag is left as it was.
            if (ControlData != null)
                (Control as MgComboBox).Is3DResizableComboBox = ControlData.IsRichClientComboBox;
            base.SetStyle3DProperty(value);
        }

        public override void RegisterEvents()
        {
            base.RegisterEvents();
            // After the base subscribes, the handlers are taken off the inner combo and attached
            // to the wrapper. Without this, geometry events from the inner control would be
            // tracked instead of the wrapper's.
            Control.SizeChanged -= Control_SizeChanged;
            Control.LocationChanged -= Control_LocationChanged;
            DesignerFlexiHeightComboBox.SizeChanged += Control_SizeChanged;
            DesignerFlexiHeightComboBox.LocationChanged += Control_LocationChanged;
        }

        public override void UnregisterEvents()
        {
            // Detaches only the wrapper subscriptions that RegisterEvents added; the base detaches
            // its own.
            base.UnregisterEvents();
            DesignerFlexiHeightComboBox.SizeChanged -= Control_SizeChanged;
            DesignerFlexiHeightComboBox.LocationChanged -= Control_LocationChanged;
        }

        protected override IChoiceControl GetIChoiceControl()
        {
            // The wrapper itself is the choice control; the cast throws if it does not implement
            // IChoiceControl.
            return (IChoiceControl)designerControl;
        }

        public override Control GetParent()
        {
            return DesignerFlexiHeightComboBox.Parent;
        }

        internal override Control GetLastChild()
        {
            return (Control)designerControl;
        }

        public override Control GetControlForLocation()
        {
            // Locations are measured against the inner combo's parent rather than against the
            // wrapper's parent.
            return Control.Parent;
        }

        protected override void SetControlLocation(Point location)
        {
           DesignerFlexiHeightComboBox.Location = location;
        }

        protected override void SetControlWidth(int widthInPixels)
        {
            DesignerFlexiHeightComboBox.Width = widthInPixels;
            // Records the width actually applied, which can differ from the requested width if the
            // control constrains it.
            prevWidth = DesignerFlexiHeightComboBox.Width;
        }

        protected override void SetControlHeight(int heightInPixels)
        {
            // In this mode the requested height is applied both to the item height and to the
            // wrapper. In the other branch the requested height is ignored and the wrapper follows
            // the combo's own height.
            if (DesignerFlexiHeightComboBox.MgComboBox.DrawMode == DrawMode.OwnerDrawFixed ||
                DesignerFlexiHeightComboBox.MgComboBox.Is3DResizableComboBox)
            {
                DesignerFlexiHeightComboBox.MgComboBox.SetItemHeight(heightInPixels);
                DesignerFlexiHeightComboBox.Height = heightInPixels;
            }
            else
            {
                SetPanelHeight();
            }
        }

        private void SetPanelHeight()
        {
            DesignerFlexiHeightComboBox.Height = DesignerFlexiHeightComboBox.MgComboBox.Height;
        }

        protected override void SetFontProperty(object value)
        {
            base.SetFontProperty(value);
            // In normal draw mode a font change can change the combo's height, so the wrapper is
            // resized to match. Events are detached meanwhile so that the resize is not handled as
            // a user change.
            if (!DesignerFlexiHeightComboBox.MgComboBox.Is3DResizableComboBox && DesignerFlexiHeightComboBox.MgComboBox.DrawMode == DrawMode.Normal)
            {
                UnregisterEvents();
                SetPanelHeight();
                RegisterEvents();
            }
        }

        protected override Point GetControlLocation()
        {
            return DesignerFlexiHeightComboBox.Location;
        }

        protected override int GetControlWidth()
        {
            return DesignerFlexiHeightComboBox.Width;
        }

        protected override int GetControlHeight()
        {
            return DesignerFlexiHeightComboBox.Height;
        }

        protected override void SetVisible(bool visible)
        {
            DesignerFlexiHeightComboBox.Visible = visible;
        }

        internal override void Lock()
        {
            // Locked is read through TypeDescriptor, so it only takes effect if the wrapper
            // exposes such a property; if it is missing, nothing happens.
            var lockedProperty = TypeDescriptor.GetProperties(DesignerFlexiHeightComboBox)["Locked"];
            if (lockedProperty != null)
            {
                lockedProperty.SetValue(DesignerFlexiHeightComboBox, true);
            }
        }

        internal override void Unlock()
        {
            var lockedProperty = TypeDescriptor.GetProperties(DesignerFlexiHeightComboBox)["Locked"];
            if (lockedProperty != null)
            {
                lockedProperty.SetValue(DesignerFlexiHeightComboBox, false);
            }
        }
        #endregion
    }
}
