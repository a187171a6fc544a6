/*
 * Adapts the shared placement layout to preview controls by supplying the hooks the base class
 * calls. These hooks find a tab's inner panel, read logical containers, saved bounds and placement
 * data, and forward table placement to the preview table manager. Several hooks cast their
 * argument directly, so every control passed in must be of the expected preview type. Any other
 * type throws InvalidCastException.
 */
using Controls.com.torrimex;
using TorriMex.Studio.Program.MobilePreview.Controls;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;

namespace TorriMex.Studio.Program.MobilePreview
{
    public class PreviewPlacementLayout : PlacementLayoutBase
    {
        /// <summary>
        /// Exposes the base class's _prevRect field.
        /// </summary>
        public System.Drawing.Rectangle PrevRect
        {
            get
            {
                return _prevRect;
            }
            set
            {
                _prevRect = value;
            }
        }

        public PreviewPlacementLayout(System.Windows.Forms.Control mainComposite, System.Drawing.Rectangle rectangle)
            : base(mainComposite, rectangle, false)
        {
        }

        /// <summary>
        /// The preview performs no recalculation or refresh here.
        /// </summary>
        protected override void ReCalculateAndRefresh()
        {
        }

        /// <summary>
        /// Tabs place their children in an inner panel; any other container is used as it is.
        /// </summary>
        protected override Control GetInnerControl(Control container)
        {
            Control innerContainer = container;
            if (container is PreviewTabControl)
            {
                innerContainer = ((PreviewTabControl)container).InnerPanel;
            }
            return innerContainer;
        }

        protected override LogicalControlsContainer GetLogicalControlsContainer(Control container)
        {
            return ((PreviewContainerControlBase)container).LogicalControlsContainer;
        }

        protected override Rectangle? GetSavedBounds(Control control)
        {
            return ((IPreviewContainer)control).SavedBounds;
        }

        protected override void SetBounds(Control control, Rectangle rect)
        {
              ((IPreviewContainer)control).SetBounds(rect);
        }

        /// <summary>
        /// Tables are tested first and report saved bounds, other controls report current bounds,
        /// and logical controls use the base calculation; anything else yields an empty rectangle.
        /// </summary>
        protected override Rectangle Bounds(object obj)
        {
            Rectangle rect = new Rectangle();
            if (obj is PreviewTableControl)
            {
                rect = ((PreviewTableControl)obj).SavedBounds;
            }
            else if (obj is Control)
            {
                rect = ((Control)obj).Bounds;
            }
            else if (obj is PreviewLogicalControl)
            {
                rect = base.Bounds(obj);
            }
            return rect;
        }
        
        protected override PlacementData PlacementData(object obj)
        {
            return ((IPreviewControl)obj).PlacementData;
        }

        protected override bool IsTabControl(Control control)
        {
            return control is PreviewTabControl;
        }

        /// <summary>
        /// Passes the same arguments on to the preview table's manager.
        /// </summary>
        protected override void ExecuteTablePlacement(com.torrimex.controls.TableControl control, int prevWidth, int dx, Rectangle rect)
        {
            ((PreviewTableControl)control).TableManager.ExecuteTablePlacement(prevWidth, dx, rect);
        }

        protected override ITableManager GetTableManager(com.torrimex.controls.TableControl control)
        {
            return ((PreviewTableControl)control).TableManager;
        }
    }
}
