using com.torrimex.controls;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable;
using global::Controls.com.torrimex;

namespace TorriMex.Studio.Program.MobilePreview.Controls
{
    /// <summary>
    /// A factory for creating table coordinators in the 'Mobile design preview'.
    /// </summary>
    internal class TableCoordinatorFactory : ICoordinatorFactory
    {
        private ITableManager tableManager;
        private int layer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCoordinatorFactory" /> class.
        /// </summary>
        /// <param name="tableManager">The table manager.</param>
        /// <param name="layer">The layer.</param>
        public TableCoordinatorFactory(ITableManager tableManager, int layer)
        {
            this.tableManager = tableManager;
            this.layer = layer;
        }

        /// <summary>
        /// Creates the specified preview control.
        /// </summary>
        /// <param name="previewControl">The preview control.</param>
        /// <returns></returns>
        public ICoordinator Create(IPreviewControl previewControl)
        {
            // The caller must pass a PlacementDrivenLogicalControl, or the cast throws. Each
            // coordinator shares the same table manager and layer.
            return new PreviewTableCoordinator(tableManager, (PlacementDrivenLogicalControl)previewControl, layer);
        }
    }
}
