using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    /// <summary>
    /// A table of the form in the mobile preview. The table itself (header, dividers) is a real
    /// table control; its columns and the controls in them are logical controls that its
    /// PreviewTableManager creates once the form's controls exist, and paints row by row.
    /// </summary>
    public class PreviewTableControl : com.torrimex.controls.TableControl, IPreviewControl
    {
        #region Member Fields

        private readonly ControlData controlData;

        #endregion

        #region Properties

        public MagicPropList PropList { get; private set; }

        public PreviewTableManager TableManager { get; private set; }

        /// <summary>
        /// The bounds that placement gave the table, kept apart from the live Bounds.
        /// </summary>
        public Rectangle SavedBounds { get; set; }

        public global::Controls.com.torrimex.PlacementData PlacementData { get; set; }

        /// <summary>
        /// Tables get no coordinator from the basic factory: their cells have their own.
        /// </summary>
        public global::Controls.com.torrimex.ICoordinator Coordinator { get; set; }

        /// <summary>
        /// The table's location in the preview renderer's coordinates, where it is painted.
        /// </summary>
        public Point FormBasedLocation { get; private set; }

        public ControlData ControlData
        {
            get { return controlData; }
        }

        #endregion Properties

        #region Constructors

        public PreviewTableControl(ControlData controlData)
        {
            this.controlData = controlData;
            PropList = controlData.PropList;
            TableStyleRenderer = new PreviewTableControlRenderer(this);
            TableManager = new PreviewTableManager(this);
        }

        #endregion Constructors

        protected override Header CreateHeader()
        {
            return new PreviewHeader();
        }

        /// <summary>
        /// Takes the design bounds and placement of the table in its form; the designer's table
        /// gives its row and title heights.
        /// </summary>
        public void Initialize(Control designerControl, global::Controls.com.torrimex.ICoordinator coordinator)
        {
            Coordinator = coordinator;
            Rectangle rectangle = Rectangle.Empty;
            if (PropList.IsPropertyExistsInModel(PropType.Placement) && PropList.Placement != null)
                rectangle = new Rectangle(PropList.Placement.X, PropList.Placement.Y, PropList.Placement.DX, PropList.Placement.DY);
            PlacementData = new global::Controls.com.torrimex.PlacementData(rectangle);

            Visible = true;
            SavedBounds = Bounds = CoordinateUtils.GetDesignBounds(controlData.ParentForm, controlData);

            if (designerControl != null)
                SetPreviewControlProperties(designerControl);
        }

        public void SetPreviewControlProperties(Control designerControl)
        {
            var designerTable = designerControl as com.torrimex.controls.TableControl;
            if (designerTable != null)
            {
                RowHeight = designerTable.RowHeight;
                TitleHeight = designerTable.TitleHeight;
            }
        }

        /// <summary>
        /// The table shows no text of its own: the flag goes to its columns and cells.
        /// </summary>
        public void SetAlignment(bool platformSupportsVerticalAlignment)
        {
            foreach (IPreviewControl control in TableManager.LogicalControls)
                control.SetAlignment(platformSupportsVerticalAlignment);
        }

        public void SetChildFormBasedLocation(PreviewContainerControlBase parentContainer)
        {
            FormBasedLocation = CoordinateUtils.ConvertToFormBasedCoordinate(Location, parentContainer);
        }

        public Rectangle GetBounds()
        {
            return new Rectangle(FormBasedLocation, Size);
        }

        /// <summary>
        /// The table is drawn at its form-based location, then its rows of cells over it, clipped
        /// to the table.
        /// </summary>
        public void DoPaint(Graphics graphics)
        {
            Rectangle bounds = GetBounds();
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                DrawToBitmap(bitmap, new Rectangle(Point.Empty, bounds.Size));
                graphics.DrawImage(bitmap, bounds.Location);
            }

            Region previousClip = graphics.Clip;
            graphics.SetClip(new Rectangle(bounds.X, bounds.Y + TitleHeight, bounds.Width, Math.Max(0, bounds.Height - TitleHeight)), CombineMode.Intersect);
            TableManager.PaintRows(graphics);
            graphics.Clip = previousClip;
        }
    }
}
