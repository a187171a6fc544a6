/*
 * Abstract logical form. The constructor reads the form's gradient, title bar, pop-up and startup
 * position settings, converts its design rectangle to pixels, and picks a pop-up or regular bounds
 * strategy. That strategy turns a computed layout size into the initial and display rectangles,
 * and both are moved down by the title bar height when a title bar is shown. Initialize must run
 * before painting because it creates the colour and wallpaper strategies that painting uses.
 * Subclasses supply the title bar's foreground.
 */
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using System;
using System.Linq;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using com.torrimex.controls;
using global::Controls.com.torrimex;

using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
    /// <exclude />
    public abstract class PreviewLogicalForm : PreviewLogicalContainerControlBase
    {
        /// <exclude />
        public const int TITLE_BAR_HEIGHT = 25;
        /// <exclude />
        protected static Font ArialFont = new Font("Arial", 10);

        /// <exclude />
        private Rectangle formRectangle;
        /// <exclude />
        private Rectangle designRect;
        /// <exclude />
        private Size deviceSize;
        /// <exclude />
        private SystemNonSystemColorStrategy systemNonSystemColorStrategy;
        /// <exclude />
        private PreviewFormWallpaperStrategy wallpaperStrategy;

        /// <exclude />
        public bool ShowTitleBar { get; private set; }
        /// <exclude />
        public bool IsPopUp { get; set; }

        /// <exclude />
        [SuppressMessage("Microsoft.Maintainability", 
            "CA1506:AvoidExcessiveClassCoupling", MessageId="TorriMex.Studio.FormDesignerControls.SystemNonSystemColor")]
        protected Color TitleBarBackGroundColor
        {
            get
            {
                // Light gray is passed as the fallback background and black as the fallback
                // foreground for the title bar colour.
                return this.systemNonSystemColorStrategy.BackgroundColor(this.propList.TitleBarColor, Color.LightGray, true, true);
            }
        }

        /// <exclude />
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling", MessageId="TorriMex.Studio.FormDesignerControls.SystemNonSystemColor")]
        protected Color TitleBarForeGroundColor
        {
            get
            {
                return systemNonSystemColorStrategy.ForegroundColor(this.propList.TitleBarColor, Color.Black, true);
            }
        }

        /// <exclude />
        public string FormName
        {
            get
            {
                return this.propList.FormName;
            }
        }

        private IBoundsStrategy BoundsStrategy { get; set; }

        /// <exclude />
        protected abstract void PaintTitleBarForeGround(Graphics graphics, Rectangle rect);

        /// <exclude />
        public PreviewLogicalForm(ControlData controlData, FormData formData, Size deviceSize) : base(controlData)
        {
            // The property list is taken from the form data rather than from the control data.
            this.propList = formData.PropList;
            this.GradientStyle = this.propList.GradientStyle;
            this.GradientColor = this.propList.GradientColor;
            this.ShowTitleBar = this.propList.TitleBar;
            this.IsPopUp = this.propList.PopUp;
            this.deviceSize = deviceSize;

            if (this.IsPopUp)
                this.BoundsStrategy = new PopUpBoundsStrategy(this.ShowTitleBar, this.propList.StartupPosition == com.torrimex.util.WindowPosition.CENTERED);
            else
                this.BoundsStrategy = new FormBoundsStrategy(this.ShowTitleBar);

            int x = (int)FormDesignerUtils.WinUomToPix(formData, formData.PropList.Left, com.torrimex.util.Axis.X, formData.PropList.Uom);
            int y = (int)FormDesignerUtils.WinUomToPix(formData, formData.PropList.Top, com.torrimex.util.Axis.Y, formData.PropList.Uom);
            // Right and bottom are converted from left plus width and top plus height, so the size
            // is the difference between two converted edges.
            int right = (int)FormDesignerUtils.WinUomToPix(formData, formData.PropList.Left + formData.PropList.Width, com.torrimex.util.Axis.X, formData.PropList.Uom);
            int bottom = (int)FormDesignerUtils.WinUomToPix(formData, formData.PropList.Top + formData.PropList.Height, com.torrimex.util.Axis.Y, formData.PropList.Uom);

            this.designRect = new Rectangle(x, y, right - x, bottom - y);
        }

        /// <exclude />
        public override void Initialize(Control designerControl, ICoordinator coordinator)
        {
            // Overrides the base Initialize without calling it. PreviewForm calls this with null
            // arguments, which are not used here.
            this.CreatePropertiesStrategies();

            this.systemNonSystemColorStrategy = new SystemNonSystemColorStrategy();
            this.wallpaperStrategy = new PreviewFormWallpaperStrategy(this.propList.Wallpaper, this.propList.WallpaperStyle);
        }

        /// <exclude />
        protected override com.torrimex.util.ControlStyle Style
        {
            // The control style is always EXPLICIT_DEFINITION, whatever the properties say.
            get { return com.torrimex.util.ControlStyle.EXPLICIT_DEFINITION; }
        }

        /// <exclude />
        public override void SetBounds(Rectangle bounds)
        {
            // Only stores the rectangle; unlike the base version, X, Y, Width and Height are not
            // updated.
            this.formRectangle = bounds;
        }

        /// <exclude />
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling", MessageId="TorriMex.Studio.FormDesignerControls.SystemNonSystemColor")]
        public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            // Paints only the form background and wallpaper, over the stored form rectangle rather
            // than a passed-in one.
            this.PaintBackground(graphics, this.formRectangle, backgroundColor, foregroundColor, keepColor);
        }

        /// <exclude />
        public void PaintTitleBar(Graphics graphics)
        {
            if (this.ShowTitleBar)
            {
                // Example: a form rectangle at (0,25) that is 320 wide on a 240-wide device gives
                // a title bar at (0,0) sized 240 by 25.
                Point location = new Point(this.formRectangle.Left, this.formRectangle.Top - TITLE_BAR_HEIGHT);
                Size titleBarSize = new Size(Math.Min(this.formRectangle.Width, this.deviceSize.Width), TITLE_BAR_HEIGHT);

                Rectangle titleBarRectangle = new Rectangle(location, titleBarSize);
                ControlRenderer.PaintBackGround(graphics, titleBarRectangle, this.TitleBarBackGroundColor);
                this.PaintTitleBarForeGround(graphics, titleBarRectangle);
            }
        }

        internal override void PaintBackground(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, bool keepColor)
        {
            base.PaintBackground(graphics, rect, bgColor, fgColor, keepColor);
            // The wallpaper is drawn over the base background, using the stored form rectangle.
            this.wallpaperStrategy.PaintBackground(graphics, this.formRectangle);
        }

        internal Rectangle GetInitalRect(Point logicalSize)
        {
            // Example: if the strategy returns Y=0 and a title bar is shown, the rectangle starts
            // at Y=25, leaving room for PaintTitleBar.
            Rectangle displayRectangle = this.BoundsStrategy.GetInitalRect(logicalSize, this.designRect, this.deviceSize);
            if(ShowTitleBar)
                displayRectangle.Y += TITLE_BAR_HEIGHT;
            return displayRectangle;
        }

        internal Rectangle GetDisplayRect(Point logicalSize)
        {
            // Same shift as GetInitalRect, so the displayed form lines up with the initial layout
            // rectangle.
            Rectangle displayRectangle = this.BoundsStrategy.GetDisplayRect(logicalSize, this.designRect, this.deviceSize);
            if (ShowTitleBar)
                displayRectangle.Y += TITLE_BAR_HEIGHT;
            return displayRectangle;
        }
    }
}
