/*
 * Peer for one split-container node in a frame-set tree. Its children are the first control of
 * each panel, which can be frames or nested frame sets. Once the peer is initialized, event
 * registration cascades down to those children. A CanResize handler holds the splitter between
 * minimum limits derived from the form's unit factors. Height and width are applied to the parent
 * control. The document outline flattens nested frame sets so that only frames appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls.designers;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Property;
using PropType = TorriMex.Studio.Property.PropType;
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    public class DesignerFrameSetPeer : DesignerContainerPeer
    {
        #region Fields
        /// <summary>
        /// Minimum panel sizes in form units. CanResize multiplies them by the form's horizontal or
        /// vertical factor and converts the result to pixels.
        /// </summary>
        public const int MIN_WIDTH = 2;
        public const Double MIN_HEIGHT = 0.5;
        #endregion

        public DesignerFrameSetPeer(IDesignerComponent control)
            : base(control)
        {

        }

        #region Properties
        private DesignerFrameSet designerFrameSet
        {
            get { return (DesignerFrameSet)Control; }
        }

        private DesignerFormFremeSetPeer designerFormFrameSetPeer
        {
            // Finds the hosting form and casts its peer, so the form's peer has to be a
            // DesignerFormFremeSetPeer.
            get { return (DesignerFormFremeSetPeer)((IDesignerComponent)designerFrameSet.FindForm()).DesignerComponentPeer; }
        }
        #endregion

        #region Add Child
        public override void AddChild(Component child)
        {
            IDesignerComponent childAsDesignComponent = (IDesignerComponent)child;
            designerFrameSet.AddChild(child);
        }
        #endregion

        #region Refresh Children
        /// <summary>
        /// Always true: any component change makes the children refresh.
        /// </summary>
        public override bool NeedRefreshChildren(IDesignerComponent designerComponent)
        {
            return true;
        }

        public override List<Control> Children
        {
            get
            {
                // Panel 1 comes before panel 2, and only the first control of each panel is
                // listed.
                List<Control> children = new List<Control>();
                if (designerFrameSet.Panel1.Controls.Count > 0)
                    children.Add(designerFrameSet.Panel1.Controls[0]);
                if (designerFrameSet.Panel2.Controls.Count > 0)
                    children.Add(designerFrameSet.Panel2.Controls[0]);
                return children;
            }
        }

        protected override void ReorderChildren()
        {
        }
        #endregion

        #region Refresh Properties
        public override void RefreshPropertiesAfterAddParent()
        {
            base.RefreshPropertiesAfterAddParent();
            // After the base refresh, the frame set reapplies its own properties.
            designerFrameSet.SetProperties();
        }
        #endregion

        #region Properties

        #region Height, Width

        public override void SetHeightProperty(object propertyValue)
        {
            // Height goes to the parent control. OriginalControlHeight is then read back from the
            // control rather than taken from the requested value.
            Control.Parent.Height = calcHeight((long)propertyValue);
            OriginalControlHeight = GetControlHeight();
        }

        protected override void SetWidthProperty(object propertyValue)
        {
            int width = calcWidth((long)propertyValue);
            Control.Parent.Width = width;
        }
        #endregion

        #endregion

        #region Events

        public override void UnregisterEvents()
        {
            base.UnregisterEvents();
            designerFrameSet.CanResizeEvent -= designerFrameSet_CanResizeEvent;
            // Before initialization the children are not touched; afterwards unregistering also
            // detaches every child frame or nested frame set.
            if (initialized)
            {
                foreach (Control child in Children)
                {
                    ((IDesignerComponent)child).DesignerComponentPeer.UnregisterEvents();
                }
            }
        }

        public override void RegisterEvents()
        {
            base.RegisterEvents();
            designerFrameSet.CanResizeEvent += designerFrameSet_CanResizeEvent;
            if (initialized)
            {
                foreach (Control child in Children)
                {
                    ((IDesignerComponent)child).DesignerComponentPeer.RegisterEvents();
                }
            }
        }
        #endregion

        #region Resize Event

        private bool designerFrameSet_CanResizeEvent(object sender, CanResizeArgs canResizeArgs)
        {
            // The width limit multiplies MIN_WIDTH by HorizontalFactor as integers. The height
            // limit multiplies 0.5 by VerticalFactor and then truncates. Example: a VerticalFactor
            // of 3 gives 1.5, which becomes 1 form unit before the conversion to pixels.
            long widthMinLimit = FormDesignerUtils.WinUomToPix(designerFormFrameSetPeer.ParentForm, (long)(MIN_WIDTH) * designerFormFrameSetPeer.ParentForm.PropList.HorizontalFactor,
                                                              Axis.Horizontal, WinUom.Icon);

            long hightMinLimit = FormDesignerUtils.WinUomToPix(designerFormFrameSetPeer.ParentForm, (long)(MIN_HEIGHT * designerFormFrameSetPeer.ParentForm.PropList.VerticalFactor),
                                                              Axis.Vertical, WinUom.Icon);

            // In a horizontal split the panels are stacked, so the proposed size is checked
            // against the form's client height. Example: a height of 400 and a limit of 10 allow
            // sizes from 10 to 390; width is checked the same way for vertical splits.
            if (designerFrameSet.Orientation == Orientation.Horizontal)
                return canResizeArgs.Size <= designerFrameSet.FindForm().ClientRectangle.Height - hightMinLimit && canResizeArgs.Size >= hightMinLimit;
            else
                return canResizeArgs.Size <= designerFrameSet.FindForm().ClientRectangle.Width - widthMinLimit && canResizeArgs.Size >= widthMinLimit;

        }
        #endregion

        #region RefreshProperties
        public override void RefreshProperties()
        {
            // Once the peer is initialized, events are detached during the refresh so property
            // changes don't fire the resize handlers; before initialization the base refresh runs
            // directly.
            if (initialized && PropertiesPresenter != null)
            {
                UnregisterEvents();
                base.RefreshProperties();
                RegisterEvents();
            }
            else
            {
                base.RefreshProperties();
            }
        }
        #endregion

        public override IList<IComponent> DocumentOutlineChildren
        {
            get
            {
                List<IComponent> children = new List<IComponent>();
                // Frames are added as they are and nested frame sets contribute their own
                // flattened list. Any other control type is left out.
                foreach (Control childControl in Children)
                {
                    if (childControl is DesignerFrame)
                    {
                        children.Add((IComponent)childControl);
                    }
                    else if (childControl is DesignerFrameSet)
                    {
                        children.AddRange(((DesignerFrameSet)childControl).DesignerComponentPeer.DocumentOutlineChildren);
                    }
                }
                return children;
            }
        }
    }
}
