/*
 * Abstract source of a preview control's background color; IsNativeControl is false unless a
 * subclass overrides it.
 */
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    public abstract class MobilePreviewBackgroundColorStrategyBase
    {
        public abstract Color BackgroundColor { get; }

        public virtual bool IsNativeControl
        {
            get
            {
                return false;
            }
        }
    }
}
