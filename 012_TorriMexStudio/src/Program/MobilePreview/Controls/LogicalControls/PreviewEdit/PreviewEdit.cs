/*
 * Previews an edit control by choosing the text to show and painting it through a strategy object.
 * The text is a row of bullets for password fields, otherwise the hint, otherwise a default
 * resource string. Hint text is painted gray. The strategy is created in
 * SetPreviewControlProperties, so that call has to come before PaintForeground.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using com.torrimex.support;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls.PreviewEdit
{
    class PreviewEdit : PreviewLogicalControl
    {
        private const char passwordCharacter = '\u25CF';

        private PreviewEditRenderingForegroundStrategyBase renderingForegroundStrategy;

        protected override string ControlText
        {
            get
            {
                if (propList.Password) 
                { 
                    var sbString = new StringBuilder();
                    // The number of bullets equals the length of the default resource string, not
                    // the length of any real text. For example, a four-character default gives
                    // four bullets.
                    sbString.Append(passwordCharacter, Resources.Edit_s.Length);
                    return sbString.ToString();
                }
                // The password check comes first, so a password field never shows its hint.
                if (!String.IsNullOrEmpty(propList.Hint)) return propList.Hint;
                return Resources.Edit_s;
            }
        }

        internal override Color ForeGroundColor
        {
            get
            {
                // Gray is used only in the case where ControlText returns the hint, so the same
                // order of checks applies here.
                if (!propList.Password && !String.IsNullOrEmpty(propList.Hint)) return Color.Gray;
                return base.ForeGroundColor;
            }
        }

		public PreviewEdit(ControlData controlData) : base(controlData)
		{
			Multiline = propList.Multiline;
			WordWrap = true;
		}

        public override void SetPreviewControlProperties(Control control)
        {
            base.SetPreviewControlProperties(control);

            // The strategy keeps the ControlText value from this moment. Later changes to the
            // property list are not drawn until this method runs again.
            renderingForegroundStrategy = controlStrategyFactory.CreatePreviewEditRenderingForegroundStrategy(this, ControlText);
        }
        
        internal override void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
        {
            renderingForegroundStrategy.PaintForeground(graphics, rect, fgColor);
        }
    }
}
