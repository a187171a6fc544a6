/*
 * Logical inner panel of a tab preview that paints with the parent form's look rather than its
 * own. Its gradient, background and foreground colors and wallpaper all come from the parent
 * form's property list. SetPreviewControlProperties builds the parent-form strategies, so it must
 * run before DoPaint, which dereferences them. DoPaint fills the background, draws the wallpaper
 * over it, then lets the container base paint with the same colors.
 */
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab
{
    internal class PreviewLogicalTabInnerPanel : PreviewLogicalContainerControl
    {
        /// <summary>
        /// These three strategies are built in SetPreviewControlProperties and are null before it
        /// runs.
        /// </summary>
        private PropertyStrategies.MobilePreviewBackgroundColorStrategyBase parentFormBackgroundColorStrategy;
        private PropertyStrategies.MobilePreviewForegroundColorStrategyBase parentFormForegroundColorStrategy;
        private PreviewFormWallpaperStrategy parentFormWallpaperStrategy;

        public PreviewLogicalTabInnerPanel(ControlData controlData) :
            base(controlData)
        {
            GradientStyle = controlData.ParentForm.PropList.GradientStyle;
            GradientColor = controlData.ParentForm.PropList.GradientColor;
        }

        public override void SetPreviewControlProperties(Control control)
        {
            base.SetPreviewControlProperties(control);
            // The factory gets the parent form's property list, and the strategies are built for
            // the form type from ControlTypeForColorStrategy, so the panel's colors follow the
            // form's.
            PropertyStrategies.PreviewControlStrategyFactory factory =
                new PropertyStrategies.PreviewControlStrategyFactory(controlData.ParentForm.PropList, ShouldApplyGradientColor());
            parentFormBackgroundColorStrategy = factory.CreateBackgroundColorStrategy(ControlTypeForColorStrategy, true, true);
            parentFormForegroundColorStrategy = factory.CreateForegroundColorStrategy(ControlTypeForColorStrategy);
            parentFormWallpaperStrategy = new PreviewFormWallpaperStrategy(controlData.ParentForm.PropList.Wallpaper, controlData.ParentForm.PropList.WallpaperStyle);
        }

        public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            Rectangle rectangle = new Rectangle(FormBasedLocation.X, FormBasedLocation.Y, Width, Height);
            // The incoming colors are ignored and replaced with the parent form's colors.
            foregroundColor = parentFormForegroundColorStrategy.ForegroundColor;
            backgroundColor = parentFormBackgroundColorStrategy.BackgroundColor;
            PaintBackground(graphics, rectangle, backgroundColor, foregroundColor, keepColor);
            // The wallpaper is drawn after the background fill so the fill does not cover it, and
            // before the base paint.
            parentFormWallpaperStrategy.PaintBackground(graphics, rectangle);
            base.DoPaint(graphics, backgroundColor, foregroundColor, keepColor);
        }

        /// <summary>
        /// Reports the Android form class when the preview platform is ANDROID, and the iOS form
        /// class for every other platform.
        /// </summary>
        public override System.Type ControlTypeForColorStrategy
        {
            get
            {
                if (PreviewForm.PreviewForm.Platform == OSType.ANDROID)
                {
                    return typeof(PreviewForm.PreviewLogicalAndriodForm);
                }
                else
                {
                    return typeof(PreviewForm.PreviewLogicaliOSForm);
                }
            }
        }
    }
}
