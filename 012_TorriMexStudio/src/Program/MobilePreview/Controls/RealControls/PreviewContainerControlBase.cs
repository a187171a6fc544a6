/*
 * A base panel for preview containers that keeps three views of its children in step: the WinForms
 * Controls collection, the Children list, and the logical control's Children, where container
 * children are replaced by their logical control. Initialisation, painting and bounds are
 * forwarded to the PreviewLogicalContainerControlBase given at construction. Each layout pass runs
 * the PreviewPlacementLayout once one is assigned. Form-based locations are computed by walking
 * the tree from parents to children, mapping through screen coordinates into the renderer
 * control's client area and adding the parent's border width.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Property;
using global::Controls.com.torrimex;

namespace TorriMex.Studio.Program.MobilePreview.Controls.RealControls
{
    /// <summary>
    /// Represents a base class for the mobile preview panel.
    /// </summary>
    public class PreviewContainerControlBase : System.Windows.Forms.Panel, IPreviewContainer
    {
        /// <summary>
        /// Set once in the constructor; every forwarded call goes to this object.
        /// </summary>
        public PreviewLogicalContainerControlBase PreviewLogicalControl { get; private set; }

        public List<IPreviewControl> Children { get; private set; }

        public PreviewPlacementLayout PreviewPlacementLayout { get; set; }

        /// <summary>
        /// Created in the constructor with this panel as its owner.
        /// </summary>
        public LogicalControlsContainer LogicalControlsContainer { get; private set; }

        public System.Drawing.Rectangle SavedBounds { get; set; }

        public IList ControlList
        {
            get { return Controls; }
        }

        public virtual Forms.ControlData ControlData
        {
            get
            {
                // The base reports no control data; PreviewContainerControl overrides this with
                // its own.
                return null;
            }
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewContainerControlBase" /> class.
        /// </summary>
        public PreviewContainerControlBase(PreviewLogicalContainerControlBase previewLogicalContainerControl)
        {
            Children = new System.Collections.Generic.List<IPreviewControl>();
            LogicalControlsContainer = new LogicalControlsContainer(this);
            PreviewLogicalControl = previewLogicalContainerControl;
        }
        #endregion Constructors

        /// <summary>
        /// The child enters Controls only if it is a WinForms control, but it always enters
        /// Children.
        /// </summary>
        internal void AddChild(IPreviewControl control)
        {
            if (control is System.Windows.Forms.Control)
            {
                Controls.Add((System.Windows.Forms.Control)control);
            }
            Children.Add(control);

            IPreviewControl controlToPassOn = control;
            if (control is PreviewContainerControlBase)
            {
                // Container children are represented in the logical tree by their logical control,
                // while other children are added as they are.
                controlToPassOn = ((PreviewContainerControlBase)control).PreviewLogicalControl;
            }
            PreviewLogicalControl.Children.Add(controlToPassOn);

        }

        public virtual void Initialize(System.Windows.Forms.Control designerControl, global::Controls.com.torrimex.ICoordinator coordinator)
        {
            PreviewLogicalControl.Initialize(designerControl, coordinator);

        }


        public virtual void DoPaint(System.Drawing.Graphics graphics)
        {
            PreviewLogicalControl.DoPaint(graphics);
        }

        public virtual void SetChildFormBasedLocation(PreviewContainerControlBase parentContainer)
        {
            // Maps this panel's top-left corner from the parent's client coordinates to the
            // screen, then to the renderer control's client area.
            System.Drawing.Point parentLocation = parentContainer.PointToScreen(new System.Drawing.Point(this.Left, this.Top));
            parentLocation = MobilePreviewRenderer.MobilePreviewRendererControl.PointToClient(parentLocation);

            int borderWidth = 0;
            // Only PreviewContainerControl parents contribute a border; otherwise the width stays
            // 0. For example, with a border of 2, a child at (10,20) in a parent that maps to
            // (60,80) moves to (12,22) and gets FormBasedLocation (62,82).
            if (parentContainer is PreviewContainerControl)
            {
                borderWidth = (int)((PreviewContainerControl)parentContainer).PreviewLogicalControl.BorderWidth;
                // For being consistent with generated code.
                this.SuspendLayout();
                this.Location = new System.Drawing.Point(this.Location.X + borderWidth, this.Location.Y + borderWidth);
                this.ResumeLayout();
            }

            // The renderer point was taken before the Location shift, so the border is added here
            // only once.
            PreviewLogicalControl.FormBasedLocation = new System.Drawing.Point(parentLocation.X + borderWidth, parentLocation.Y + borderWidth);
        }

        protected virtual bool ShouldPerformPlacementLayout()
        {
            return true;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Every WinForms layout pass is followed by the placement layout.
            PerformLayout(levent);
        }

        internal void PerformLayout(LayoutEventArgs levent)
        {
            // Placement layout is skipped when a subclass opts out or before a layout has been
            // assigned.
            if (ShouldPerformPlacementLayout() && this.PreviewPlacementLayout != null)
            {
                this.PreviewPlacementLayout.layout(this, levent);
            }
        }

        /// <summary>
        /// Depth-first search over ControlList that only descends into IPreviewContainer children.
        /// Each container is checked before its own children, and the first match by Isn is
        /// returned, or null if none matches.
        /// </summary>
        protected virtual IPreviewContainer GetContainerByIsn(IPreviewContainer searchIn, int parentIsn)
        {
            IPreviewContainer parent = null;
            foreach (Control control in searchIn.ControlList)
            {
                var previewContainer = control as IPreviewContainer;
                if (previewContainer != null)
                {
                    if (previewContainer.ControlData.Isn == parentIsn)
                    {
                        parent = previewContainer;
                        break;
                    }
                    else
                    {
                        parent = GetContainerByIsn(previewContainer, parentIsn);
                        if (parent != null)
                        {
                            break;
                        }
                    }
                }
            }
            return parent;
        }

        protected void SetAllChildFormBasedLocation(System.Drawing.Graphics graphics, PreviewContainerControlBase containerControl)
        {
            foreach (var child in containerControl.Children)
            {
                // Each parent is positioned before its children are visited, so grandchildren are
                // mapped relative to the child's already shifted location.
                child.SetChildFormBasedLocation(containerControl);
                if (child is PreviewContainerControlBase)
                {
                    // Run on all the child's children.
                    SetAllChildFormBasedLocation(graphics, (PreviewContainerControlBase)child);
                }
            }
        }

        public IPreviewControl CreateChild(Forms.ControlData controlData, FormDesignerControls.IDesignerComponent designerComponent, LogicalControlsContainer logicalControlsContainer, PreviewControlFactory previewControlFactory)
        {
            // Each child gets its own coordinator factory, built from its control data and the
            // supplied logical controls container.
            var coordinatorFactory = new BasicCoordinatorFactory(controlData, logicalControlsContainer);
            // The designer component is cast to a WinForms Control, so it must be one, or be null.
            IPreviewControl control = previewControlFactory.Create(controlData, (System.Windows.Forms.Control)designerComponent, coordinatorFactory);
            AddChild(control);
            return control;
        }

        /// <summary>
        /// Keeps the panel's Bounds, SavedBounds and the logical control's bounds in step with one
        /// rectangle.
        /// </summary>
        public void SetBounds(Rectangle rectangle)
        {
            Bounds = rectangle;
            SavedBounds = rectangle;
            PreviewLogicalControl.SetBounds(rectangle);
        }
    }

}
