/*
 * Builds a BasicCoordinator for a preview control, except for rich client table models, where
 * Create returns null. Create first unwraps the preview control to the
 * PlacementDrivenLogicalControl that the coordinator drives. Tab controls also get a second
 * coordinator for their inner panel. Other containers hand over their logical control, and any
 * other control is cast directly. Both fields are set once in the constructor and shared by every
 * coordinator this factory creates.
 */
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Property;
using global::Controls.com.torrimex;
namespace TorriMex.Studio.Program.MobilePreview.Controls
{
    /// <summary>
    /// A factory for creating coordinators based on control properties in the 'Mobile design preview'.
    /// </summary>
    internal class BasicCoordinatorFactory : ICoordinatorFactory
    {
        private global::Controls.com.torrimex.LogicalControlsContainer logicalControlsContainer;
        /// <summary>
        /// Only its model type is read, to decide whether Create builds a coordinator at all.
        /// </summary>
        private ControlData controlData;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicCoordinatorFactory" /> class.
        /// </summary>
        /// <param name="controlData"></param>
        /// <param name="logicalControlsContainer"></param>
        public BasicCoordinatorFactory(ControlData controlData, LogicalControlsContainer logicalControlsContainer)
        {
            this.logicalControlsContainer = logicalControlsContainer;
            this.controlData = controlData;
        }

        /// <summary>
        /// Creates a coordinator for the specified control.
        /// </summary>
        /// <param name="previewControl">The preview control.</param>
        /// <returns></returns>
        public ICoordinator Create(IPreviewControl previewControl)
        {
            ICoordinator coordinator = null;
            // For a rich client table model nothing is built and the initial null is returned.
            if (controlData.PropList.ModelType != ModelType.CtrlRichClientTable)
            {
                 PlacementDrivenLogicalControl logicalControl = null;
                if (previewControl is PreviewContainerControl)
                {
                    // A tab is only recognised here when it is also a PreviewContainerControl,
                    // because this test sits inside that branch.
                    if (previewControl is PreviewTabControl)
                    {
                        // The tab's inner panel gets its own coordinator, installed on the tab,
                        // while the tab's logical control receives the one built below, so one tab
                        // ends up with two coordinators sharing the same container.
                        var tabCoordinator = new BasicCoordinator((PlacementDrivenLogicalControl)((PreviewTabControl)previewControl).InnerPanel.PreviewLogicalControl, logicalControlsContainer);
                        ((PreviewTabControl)previewControl).SetInnerPanelCoordinator(tabCoordinator);
                        logicalControl = ((PreviewTabControl)previewControl).PreviewLogicalControl;
                    }
                    else
                    {
                        logicalControl = ((PreviewContainerControl)previewControl).PreviewLogicalControl;
                    }
                }
                else
                {
                    // A non-container control must itself be a PlacementDrivenLogicalControl, or
                    // this cast throws InvalidCastException.
                    logicalControl = (PlacementDrivenLogicalControl)previewControl;
                }
                coordinator = new BasicCoordinator(logicalControl, logicalControlsContainer);
            }
            return coordinator;
        }
    }
}
