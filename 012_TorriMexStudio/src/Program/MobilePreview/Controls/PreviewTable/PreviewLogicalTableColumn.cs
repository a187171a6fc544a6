/*
 * Represents one table column in the preview. Width, visibility, indexes and placement are
 * forwarded to a LogicalColumnHelper bound to the table control. Init reads the column's width,
 * title, start position, placement, alignment, font and colors from the property list and writes
 * them into the helper's TableColumn. The start position is the sum of the widths of the earlier
 * columns, so those columns must already have their widths when Init runs.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using com.torrimex.controls;
using com.torrimex.support;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Property;
using PropType = TorriMex.Studio.Property.PropType;
namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    public class PreviewLogicalTableColumn : PreviewLogicalControl, ILogicalColumn
    {
        private readonly PreviewTableManager tableManager;
        private readonly PreviewTableControl tableControl;
        private LogicalColumnHelper logicalColumnHelper;

        public override int Width
        {
            // Both directions go through the helper. Setting Width updates at once and does not
            // move editors.
            get { return logicalColumnHelper.getWidth(); }
            set { setWidth(value, true, false); }
        }

        public PreviewLogicalTableColumn(ControlData controlData, ITableManager tableManager) : base(controlData) {
            this.tableManager = (PreviewTableManager)tableManager;
            tableControl = this.tableManager.TableControl;
            // The property list's Layer is one-based and the helper takes a zero-based index. For
            // example, layer 1 becomes index 0.
            logicalColumnHelper = new LogicalColumnHelper(tableControl,controlData.PropList.Layer - 1, true);
            // This runs the overridden Visible setter, which also updates the helper, so the
            // helper must be created first.
            Visible = true;
            // Columns are always visible, whether the table is visible or not.
        }

        public int getWidth()
        {
            return logicalColumnHelper.getWidth();
        }

        public void setWidthOnPlacement(int width, bool updateNow)
        {
            logicalColumnHelper.setWidthOnPlacement(width, updateNow);
        }

        public void setWidth(int width, bool updateNow, bool moveEditors)
        {
            logicalColumnHelper.setWidth(width, updateNow, moveEditors);
        }

        public bool HasPlacement()
        {
            return logicalColumnHelper.HasPlacement();
        }

        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                // The helper is updated before the base, so both always hold the same value.
                logicalColumnHelper.Visible = value;
                base.Visible = value;
            }
        }

        public int GuiColumnIdx
        {
            get { return logicalColumnHelper.GuiColumnIdx; }
        }

        public int MgColumnIdx
        {
            get { return logicalColumnHelper.MgColumnIdx; }
        }

        public com.torrimex.controls.TableColumn TableColumn
        {
            get { return logicalColumnHelper.TableColumn; }
            set { logicalColumnHelper.TableColumn = value; }
        }

        public int getDx()
        {
            return logicalColumnHelper.getDx();
        }

        public int getStartXPos()
        {
            return logicalColumnHelper.getStartXPos();
        }

        
        public void Init(Component component)
        {
            // The overridden Initialize only creates the property strategies. It does not set
            // design bounds or fetch designer text.
            Initialize(null, null);
            Visible = true;

            var form = controlData.ParentForm;

            // Converts the stored width from model units to pixels.
            int w = FormDesignerControls.FormDesignerUtils.TransformUomToPix(
                controlData, form, PropType.Width, propList.Width, false);

            setWidth(w, true, false);
            // Records the width just set as the column's original width.
            logicalColumnHelper.setOrgWidth(Width);

            // A null title becomes an empty string.
            TableColumn.Text = propList.ColumnTitle ?? string.Empty;

            int xPos = 0;
            // The start x is the sum of the helper widths of all columns with a lower index. For
            // example, earlier columns 50 and 80 wide give 130. Each entry is cast to
            // PreviewLogicalTableColumn.
            for (int mgColumIdx = 0; mgColumIdx < MgColumnIdx; mgColumIdx++) {
                var tableColumn = (PreviewLogicalTableColumn) tableManager.ColumnsManager.Columns[mgColumIdx];
                xPos += tableColumn.logicalColumnHelper.Width;
            }
            logicalColumnHelper.setStartXPos(xPos);

            logicalColumnHelper.setPlacement(propList.ColumnPlacement);

            TableColumn.ContentAlignment = Alignment;
            TableColumn.Font = Font;
            TableColumn.FontOrientation = FontOrientation;
            var systemNonSystemColorStrategy = new SystemNonSystemColorStrategy();
            // The header text color comes from the table's title color, with black passed as the
            // second color argument.
            TableColumn.FgColor = systemNonSystemColorStrategy.ForegroundColor(
                tableControl.PropList.TitleColor, Color.Black, true);
            TableColumn.BgColor = BackGroundColor;
            
        }

        /// <summary>
        /// Both arguments are ignored, so a table column gets no coordinator and no bounds from
        /// here.
        /// </summary>
        public override void Initialize(Control designerControl, global::Controls.com.torrimex.ICoordinator coordinator)
        {
            CreatePropertiesStrategies();
        }
    }
}
