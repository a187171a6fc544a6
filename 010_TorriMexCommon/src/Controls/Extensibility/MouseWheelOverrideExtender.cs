/*
 * Takes over mouse wheel scrolling of an ItemsControl. The wheel delta is passed, negated, to the
 * control's ItemsControlProxy, so a notch up with Delta 120 scrolls by -120. The event is marked
 * handled so the control's own scrolling does not run.
 */
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Controls.Proxies;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Replaces the default mouse wheel handling of an ItemsControl with vertical scrolling through its proxy.
    /// </summary>
    public class MouseWheelOverrideExtender : ElementExtenderBase<ItemsControl>
    {
        private ItemsControlProxy TargetControlProxy
        {
            get { return (ItemsControlProxy)TargetElementProxy; }
        }

        protected override void Setup()
        {
            TargetElement.PreviewMouseWheel += TargetElement_PreviewMouseWheel;
        }

        protected override void Cleanup()
        {
            TargetElement.PreviewMouseWheel -= TargetElement_PreviewMouseWheel;
        }

        private void TargetElement_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            TargetControlProxy.ScrollVertically(-e.Delta);
            e.Handled = true;
        }
    }
}
