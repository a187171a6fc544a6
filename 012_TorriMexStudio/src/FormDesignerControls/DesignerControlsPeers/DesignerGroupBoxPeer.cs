/*
 * Designer-side peer for a group box that adds three property setters (top border margin, border
 * color, wrap text) to the setter table inherited from the base peer, keyed by property type. The
 * two boolean setters change the control only between unregistering and re-registering event
 * handlers on the children of designerControl. Border color turns a 1-based index into a color
 * from the application color collection. It also limits the 3D style to three allowed values, and
 * it tightens the base parenting rules whenever any ancestor container is a table.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using com.torrimex.controls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using com.torrimex.controls.designers;
using System.Drawing;
using System.Runtime;
using Controls.com.torrimex;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerGroupBoxPeer : DesignerContainerPeer
    {
        public DesignerGroupBoxPeer(IDesignerComponent control)
            : base(control)
        {
            // Each delegate added here sits alongside the setters registered by the base
            // constructors.
            propertySetterMethods.Add(Property.PropType.TopBorderMargin, new DesignerComponentPeer.SetPropertyDelegate(SetTopBorderMarginProperty));
            propertySetterMethods.Add(Property.PropType.BorderColor, new DesignerComponentPeer.SetPropertyDelegate(SetBorderColorProperty));
            propertySetterMethods.Add(Property.PropType.WrapText, new DesignerComponentPeer.SetPropertyDelegate(SetWrapTextProperty));
        }
        private void SetTopBorderMarginProperty(object propertyValue)
        {
            // The handlers on the children are detached before the property changes and attached
            // again afterwards, so they are not active while the new value is applied.
            UnregisterEventsWithChildren(designerControl);
            ((MgGroupBox)Control).TopBorderMargin = (bool)propertyValue;
            RegisterEventsWithChildren(designerControl);
        }

        private void SetWrapTextProperty(object propertyValue)
        {
            UnregisterEventsWithChildren(designerControl);
            ((MgGroupBox)Control).WrapText = (bool)propertyValue;
            RegisterEventsWithChildren(designerControl);
        }

        private void SetBorderColorProperty(object propertyValue)
        {
            // The value arrives as a boxed long. It is unboxed before being narrowed, because
            // casting a boxed long directly to int throws InvalidCastException.
            int iIndex = (int)(long)propertyValue;
            Color color = Color.Empty;
            // An index of 0 leaves Color.Empty. Positive indices are 1-based, so an index of 3
            // reads element 2 of the color collection.
            if (iIndex > 0)
            {
                color = StudioEnvironment.ApplicationColorItemCollection[iIndex - 1].GetForeColor();
            }
            ((MgGroupBox)Control).BorderColor = color;
        }
        /// <summary>
        /// Only manual, standard and 3D styles pass through unchanged. Any other style is replaced
        /// by the standard style before the base class applies it.
        /// </summary>
        public override void SetStyle3DProperty(Object value)
        {
            ControlStyle controlStyle = (ControlStyle)value;
            switch (controlStyle)
            {
                case ControlStyle.StyleManual:
                case ControlStyle.StyleStd:
                case ControlStyle.Style3d:
                    break;

                default:
                    controlStyle = ControlStyle.StyleStd;
                    break;
            }
            base.SetStyle3DProperty(controlStyle);
        }
        protected override bool CheckParentingRules(CanParentArgs allowDragDropArgs)
        {
            // The table restriction is checked only when the base rules already allow the child. A
            // refusal from the base rules is never overturned here.
            bool canParent = base.CheckParentingRules(allowDragDropArgs);
            if (canParent)
            {
                bool isTableParent = false;
                // The loop walks up from ParentControlData through each ContainerParent and stops
                // at the first ancestor that is a table.
                for (ControlData currParent = ParentControlData; currParent != null; currParent = currParent.ContainerParent)
                {
                    if (currParent.IsTable)
                    {
                        isTableParent = true;
                        break;
                    }
                }
                if (isTableParent)
                {
                    canParent = ControlIsAllowedOnTable(allowDragDropArgs.ChildControlType);
                    // Even when the table rules allow it, a DesignerRadioPanel is refused anywhere
                    // below a table.
                    if (allowDragDropArgs.ChildControlType == typeof(DesignerRadioPanel))
                    {
                        canParent = false;
                    }
                }
            }
            return canParent;
        }
    }
}
