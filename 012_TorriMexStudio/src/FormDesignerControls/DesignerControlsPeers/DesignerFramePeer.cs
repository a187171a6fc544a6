/*
 * Peer for one frame of a frame set. The frame sits inside a split-container panel, so its owning
 * frame set is Control.Parent.Parent, and its width and height are applied to that panel. It also
 * registers a FrameVertical setter that switches the parent frame set between vertical and
 * horizontal split.
 */
using com.torrimex.controls.designers;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using System;
using System.Windows.Forms;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  class DesignerFramePeer : DesignerSubformControlPeer
	{
		public DesignerFramePeer(IDesignerComponent control)
		  : base(control)
		{
            propertySetterMethods.Add(PropType.FrameVertical, SetFrameVerticalProperty);
            this.control = control;
		}

        protected override String DefaultText
        {
            get {return String.Empty ;}
        }

		public override Control GetParent()
		{
		  // The chain runs frame, then panel, then frame set. Null is returned when the frame has
		  // no panel.
		  return Control.Parent != null ? Control.Parent.Parent : null;
		}

        public void SetFrameVerticalProperty(Object propertyValue)
        {
            DesignerFrameSet frameSetDesign = GetParent() as DesignerFrameSet;
            frameSetDesign.DesignerComponentPeer.UnregisterEvents();
            // The parent peer's events are detached while the orientation changes, so the
            // resulting relayout is not handled as a user resize.
            frameSetDesign.Orientation = (bool) propertyValue ? Orientation.Vertical : Orientation.Horizontal;
            frameSetDesign.DesignerComponentPeer.RegisterEvents();
        }

		protected override void SetWidthProperty(object propertyValue)
		{
			//split container panel resized its self because splitter move
			Control.SizeChanged -= Control_SizeChanged;
			// Resizing the panel resizes the frame itself. Its SizeChanged handler is detached
			// during the change so that resize is not fed back as a new width.
			Control.Parent.Width = calcWidth((long)propertyValue);
			Control.SizeChanged += Control_SizeChanged;
		}
        
		public override void SetHeightProperty(object propertyValue)
		{
			//split container panel resized its self because splitter move
			Control.SizeChanged -= Control_SizeChanged;
			Control.Parent.Height = calcHeight((long)propertyValue);
			Control.SizeChanged += Control_SizeChanged;
		}

		public override void RegisterEvents()
		{
			// Only SizeChanged is tracked, and the base registration is not called.
			Control.SizeChanged += Control_SizeChanged;
		}

		public override void UnregisterEvents()
		{
			Control.SizeChanged -= Control_SizeChanged;
		}
	}
}
