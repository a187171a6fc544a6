/*
 * Hosts the preview of one form. The constructor builds the logical form through the factory,
 * initialises it and turns on scrolling. CreateControls walks the form's control data once; for
 * each entry Createcontrol picks the parent and creates the child if it is visible. It enforces
 * the tab rules, and at the end it asks a table control to create its rows. DoPaint sets
 * form-based locations for all children, draws the title bar outside the clip, and then paints the
 * form and each child clipped to the form's bounds. When a tab control is present, placement
 * layout is turned off and the tab is resized with the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;

using com.torrimex.controls;
using com.torrimex.util;
using com.torrimex.support;

using global::Controls.com.torrimex;

using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
    /// <exclude />
    public class PreviewForm : PreviewContainerControlBase
    {
        #region Properties

        /// <exclude />
        internal static OSType Platform { get; set; }
        /// <exclude />
        private PreviewControlFactory previewControlFactory;

        /// <exclude />
        public PreviewLogicalForm PreviewLogicalForm
        {
            get
            {
                return this.PreviewLogicalControl as PreviewLogicalForm;
            }
        }
        private Size deviceSize { get; set; }

        #endregion

        /// <exclude />
        public PreviewForm(PreviewControlFactory previewControlFactory, FormData formData, Size deviceSize) : base(previewControlFactory.CreatePreviewLogicalForm(formData, deviceSize))
        {
            this.previewControlFactory = previewControlFactory;
            this.AutoScroll = true; 
            this.PreviewLogicalControl.Initialize(null, null);
            this.deviceSize = deviceSize;
        }

        internal void CreateControls(FormData formData, ComponentCollection designerComponentCollection, int? selectedIndex = null)
        {
            // The form is expected to be empty; this is checked only in debug builds.
            Debug.Assert(this.Children.Count == 0);
            bool containsTab = false;
            PreviewTableControl previewTableControl = null;
            foreach (ControlData controlData in formData.ControlsDataMEM.Items)
            {
                IPreviewControl child = this.Createcontrol(designerComponentCollection, controlData, selectedIndex);
                if (child != null)
                {
                    // Only the first tab control found is checked for an empty ItemList.
                    if (containsTab == false && child is PreviewTabControl)
                    {
                        containsTab = true;
                        if (((PreviewTabControl)child).HasItemsInItemList() == false)
                            throw new PreviewControlException("Tab control cannot have empty ItemList");
                    }
                    // The check reads the form's own Children count after the child was created.
                    // Once a tab has been seen, a count above one raises the error.
                    if (containsTab && this.Children.Count > 1)
                    {
                        String message = Properties.Resources.ControlOutsideContainerControlError_s;
                        throw new PreviewControlException(message);
                    }
                    // If there are several tables, only the last one found gets its rows created.
                    if (child is PreviewTableControl)
                        previewTableControl = (PreviewTableControl) child;
                }
            }

            // Row creation waits until every entry in the control list has been processed.
            if (previewTableControl != null)
                previewTableControl.TableManager.CreateRows(this.previewControlFactory);
        }

        private IPreviewControl Createcontrol(ComponentCollection designerComponentCollection, ControlData controlData, int? selectedIndex = null)
        {
            bool isVisible = true;
            IDesignerComponent designerComponent = null;
            LogicalControlsContainer logicalControlsContainer = null;
            IPreviewContainer parentControl;
            IPreviewControl child = null;

            // Without a designer collection no component is found, so visibility stays true unless
            // selectedIndex is given.
            if (designerComponentCollection != null)
                designerComponent = this.FindComponentByControlData(designerComponentCollection, controlData);

            // A tab control with a non-zero ContainerParentIsn, meaning one placed inside a
            // container, is refused.
            if (controlData.ContainerParentIsn != 0 && controlData.PropList.ModelType == Property.ModelType.CtrlRichClientTab)
                throw new PreviewControlException(Properties.Resources.TabInContainerControlError_s);

            if (designerComponent != null && designerComponent is Control)
                isVisible = ((Control)designerComponent).Visible;

            // A selected index overrides the designer control's Visible flag with the control
            // data's visibility for that index.
            if(selectedIndex.HasValue)
                isVisible = controlData.IsVisible(selectedIndex.Value);

            // Components that are neither a Control nor a TableColumn are skipped, as are
            // invisible ones, and null is returned for them.
            if ((designerComponent == null || designerComponent is Control || designerComponent is TableColumn) && isVisible)
            {
                if (controlData.ContainerParentIsn == 0)
                {
                    parentControl = this;
                    logicalControlsContainer = this.LogicalControlsContainer;
                }
                else
                {
                    // The override below replaces a tab control found as parent with its inner
                    // panel. A parent that is not a PreviewContainerControl leaves the logical
                    // container null, and a parent that is not found leaves the child null.
                    parentControl = this.GetContainerByIsn(this, controlData.ContainerParentIsn);
                    if (parentControl != null && parentControl is PreviewContainerControl)
                        logicalControlsContainer = ((PreviewContainerControl)parentControl).LogicalControlsContainer;
                }

                if(parentControl != null)
                    child = parentControl.CreateChild(controlData, designerComponent, logicalControlsContainer,  this.previewControlFactory);

                // Tab controls get the device size that was passed to the constructor.
                if (child is PreviewTabControl)
                    ((PreviewTabControl)child).UpdateDeviceSize(this.deviceSize);
            }
            return child;
        }

        private IDesignerComponent FindComponentByControlData(ComponentCollection designerComponentCollection, ControlData controlData)
        {
            IDesignerComponent designerComponent = null;
            foreach (Object component in designerComponentCollection)
            {
                IDesignerComponent currentComponent = component as IDesignerComponent;
                // Matching is by ControlData equality with each component's peer. The first match
                // wins, and entries that are not IDesignerComponent are skipped.
                if (currentComponent != null && controlData.Equals(currentComponent.DesignerComponentPeer.ControlData))
                {
                    designerComponent = currentComponent;
                    break;
                }
            }
            return designerComponent;
        }

        private PreviewTabControl GetPreviewTabControl()
        {
            // Matches PreviewTabControl and its subclasses, searching only direct children of the
            // form.
            return this.Children.Where(x => x.GetType() == typeof(PreviewTabControl) || x.GetType().IsSubclassOf(typeof(PreviewTabControl)))
                                .FirstOrDefault() as PreviewTabControl;
        }

        /// <exclude />
        public override void SetChildFormBasedLocation(PreviewContainerControlBase parentContainer)
        {
            // The form's own form-based origin is its control location.
            this.PreviewLogicalControl.FormBasedLocation = new Point(this.Location.X, this.Location.Y);
        }

        /// <exclude />
        public override void DoPaint(Graphics graphics)
        {
            // Locations are set before anything is painted, so children draw at form coordinates.
            this.SetAllChildFormBasedLocation(graphics, this);
            // The title bar is drawn before the clip is set because it sits TITLE_BAR_HEIGHT above
            // the form rectangle, which would place it outside the bounds clip.
            this.PreviewLogicalForm.PaintTitleBar(graphics);

            Region previousClip = graphics.Clip;
            graphics.SetClip(this.Bounds, CombineMode.Intersect);
            base.DoPaint(graphics);
            this.PaintChildren(graphics);
            // The caller's clip is restored so that painting done after this form is not limited
            // to its bounds.
            graphics.Clip = previousClip;
        }

        private void PaintChildren(Graphics graphics)
        {
            foreach (IPreviewControl childNode in this.Children)
            {
                try
                {
                    childNode.DoPaint(graphics);
                }
                catch (Exception ex)
                {
                    graphics.DrawRectangle(Pens.Red, childNode.GetBounds());
                    // A failing child is outlined in red with its exception text, and the
                    // remaining children still paint.
                    graphics.DrawString(ex.ToString() + ex.StackTrace, this.Font, Brushes.Red, childNode.GetBounds());
                }
            }
        }

        /// <exclude />
        protected override void OnSizeChanged(EventArgs e)
        {
            // Keeps the logical form's rectangle, which is used for painting the background,
            // wallpaper and title bar, in step with this control's position and size.
            PreviewLogicalControl.SetBounds(new Rectangle(this.Location, this.Size));

            PreviewTabControl tabControl = GetPreviewTabControl();
            // A tab control that is a direct child always fills the whole form.
            if (tabControl != null) 
                tabControl.Size = this.Size;
            
            base.OnSizeChanged(e);
        }

        /// <exclude />
        protected override bool ShouldPerformPlacementLayout()
        {
            // Placement layout runs only when no tab control is a direct child of the form.
            return GetPreviewTabControl() == null;
        }

        /// <exclude />
        protected override IPreviewContainer GetContainerByIsn(IPreviewContainer searchIn, int parentIsn)
        {
            IPreviewContainer container = base.GetContainerByIsn(searchIn, parentIsn);

            // Children of a tab are created inside its inner panel rather than in the tab itself.
            if (container is PreviewTabControl)
                container = ((PreviewTabControl)container).InnerPanel;
              
            return container;
        }

        /// <exclude />
        internal void HandlePlacementInvocation()
        {
            // A new layout with an empty rectangle is built on each call, and computeSize returns
            // the form's size as a Point.
            this.PreviewPlacementLayout = new PreviewPlacementLayout(this, Rectangle.Empty);
            Point size = this.PreviewPlacementLayout.computeSize(this);
            this.PreviewPlacementLayout.PrevRect = this.PreviewLogicalForm.GetInitalRect(size);
            // Both rectangles come from the logical form's bounds strategy. In WinForms, setting
            // Bounds raises OnSizeChanged when the size changes, which updates the logical form's
            // rectangle.
            this.Bounds = this.PreviewLogicalForm.GetDisplayRect(size);
        }
    }
}
