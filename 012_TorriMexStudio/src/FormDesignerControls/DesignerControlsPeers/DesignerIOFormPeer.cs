/*
 * Designer peer for an IO form that lives in a panel inside an EnhancedSplitContainer. Sizes are
 * read from the parent panel and written to both the panel and the form, so the two stay the same
 * size. A width change unregisters events on the form of every panel in the split container,
 * applies the width, raises IOFormWidthChanged, and then registers the events again. Locking and
 * disposal also act on the enclosing split container. Text-based forms reapply Hebrew and Font on
 * initialization and derive the grid size in pixels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using Controls.com.torrimex.support;
using Panel = System.Windows.Forms.Panel;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    public class DesignerIOFormPeer : DesignerFormPeer
    {
        /// <summary>
        /// Raised from SetWidthProperty after the new width is applied, while every form in the
        /// split container still has its events unregistered.
        /// </summary>
        public event EventHandler IOFormWidthChanged;
        private IODesignerForm IODesignerForm
        {
            get { return (IODesignerForm)Control; }
        }

        /// <summary>
        /// Invokes the subscribers with this peer as sender. If there are no subscribers, nothing
        /// happens.
        /// </summary>
        public void OnIOFormWidthChanged()
        {
            if (IOFormWidthChanged != null)
            {
                IOFormWidthChanged(this, EventArgs.Empty);
            }

        }
        public DesignerIOFormPeer(IDesignerComponent control) : base(control) { }
        protected override void SetControlHeight(int heightInPixels)
        {
            // The panel is resized first and the form second. The panel is then matched to the
            // height the form actually ended up with.
            Control.Parent.Height = heightInPixels;
            Control.Height = heightInPixels;

            Control.Parent.Height = Control.Height; // in case the Autoscroll turned on when the height was set
        }

        override protected void SetControlWidth(int widthInPixels)
        {
            // The width is clamped to MAX_VALUE before it is applied to the panel and the form,
            // but prevWidth stores the requested value before clamping.
            int newWidth = Math.Min(MAX_VALUE, widthInPixels);

            Control.Parent.Width = newWidth;
            Control.Width = newWidth;


            Control.Parent.Width = Control.Width;// in case the Autoscroll turned on when the height was set

            prevWidth = widthInPixels;
        }

        /// <summary>
        /// Both getters read the parent panel, not the form, which matches the panel-last order
        /// used by the setters.
        /// </summary>
        protected override int GetControlHeight()
        {
            return Control.Parent.Height;
        }

        protected override int GetControlWidth()
        {
            return Control.Parent.Width;
        }

        override protected void FormControl_Shown(Object sender, EventArgs e)
        {
            base.FormControl_Shown(sender, e);
            // After the base Shown handling, the Hebrew property is applied again to the shown
            // form.
            ApplyProperty(PropType.Hebrew);
        }

        /// <summary>
        /// A minimum is reported only for Width or Height, and only while the matching scrollbar is
        /// hidden. It is the form's own minimum in pixels, converted to the form's unit of measure.
        /// Every other case returns 0.
        /// </summary>
        override public long GetMinimumValue(PropType propType)
        {
            if (propType == PropType.Width)
            {
                if (!IODesignerForm.HorizontalScroll.Visible)
                    return TransformPixToUom(propType, IODesignerForm.GetMinimumWidth());
            }
            else
            {
                if (propType == PropType.Height && !IODesignerForm.VerticalScroll.Visible)
                    return TransformPixToUom(propType, IODesignerForm.GetMinimumHeight());
            }
          
            return 0;
        }

        public override void SetInitialized()
        {
            base.SetInitialized();
            // Only text-based model forms get this extra step. The grid spacing is converted from
            // form units to pixels on each axis and becomes GridSize.
            if (ParentForm.PropList.ModelType.IsFormTextBased())
            {
                ApplyProperty(PropType.Hebrew);
                ApplyProperty(PropType.Font);

                int gridX = (int)FormDesignerUtils.WinUomToPix((FormData)PropertyListContainer, PropertyListContainer.PropList.GridX, Axis.X, FormUom);
                int gridY = (int)FormDesignerUtils.WinUomToPix((FormData)PropertyListContainer, PropertyListContainer.PropList.GridY, Axis.Y, FormUom);
                GridSize = new Size(gridX, gridY);
            }
        }
        protected override void SetLocked(bool value)
        {
            // After the base class locks, the grandparent split container refreshes its read-only
            // state and the BehaviorService resyncs the selection. This requires Control.Site to
            // be set.
            base.SetLocked(value);
            ((EnhancedSplitContainer)Control.Parent.Parent).UpdateIsReadOnly();
            ((BehaviorService)(Control.Site.GetService(typeof(BehaviorService)))).SyncSelection();
        }

        protected override void DisposeControl()
        {
            ((EnhancedSplitContainer)Control.Parent.Parent).RemoveChild((Panel)Control.Parent);

            base.DisposeControl();

        }

        override protected void SetWidthProperty(object propertyValue)
        {
            var split = ((EnhancedSplitContainer)Control.Parent.Parent as IOFormSplitContainer);
            // The first control of each panel is treated as a DesignerForm, so this form is
            // covered as well. Its events stay off until the width event has fired.
            split.Panels.ForEach(x => ((DesignerForm)x.Controls[0]).DesignerComponentPeer.UnregisterEvents());
            
            // calcWidth turns the property value into the pixel width that SetControlWidth clamps
            // and applies.
            var newWidth = calcWidth((long)propertyValue);
            SetControlWidth(newWidth);

            OnIOFormWidthChanged();

            split.Panels.ForEach(x => ((DesignerForm)x.Controls[0]).DesignerComponentPeer.RegisterEvents());

        }
    }
}
