/*
 * Table header for the preview: the title color is the light system control color, and the header
 * has single-line text, no end ellipses, no bottom border and no dividers.
 */
using System.Drawing;
using com.torrimex.controls;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    public class PreviewHeader:Header
    {
        public PreviewHeader()
        {
            TitleColor = SystemColors.ControlLightLight;

        }

        protected override void UpdateFlags()
        {
            SupportMultilineText = false;
            AddEndEllipsesFlag = false;
            ShowBottomBorder = false;
            ShowDividers = false;
        }
    }
}
