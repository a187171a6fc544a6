/*
 * Abstract source of a preview control's foreground color; IsNativeControl is false unless a
 * subclass overrides it.
 */
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    public abstract class MobilePreviewForegroundColorStrategyBase
    {
        public abstract Color ForegroundColor { get; }

        public virtual bool IsNativeControl
        {
            get
            {
                return false;
            }
        }
    }
}
