/*
 * Dims every split pane that lacks keyboard focus by laying a DimAdorner over it, and lifts the
 * dimming from the pane that gains focus. Each pane keeps its own adorner and a dimmed flag in
 * private attached properties. An adorner is created once per pane and is then added to or removed
 * from the pane's adorner layer as focus moves. The base class decides when PaneActivated and
 * PaneDeactivated are called.
 */
using TorriMex.Studio.Utils;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace TorriMex.Studio.Forms.SplitPanel
{
    public class DimInactivePanes : ActivePaneVisualizerBase
    {
        private static readonly DependencyProperty DimmerProperty =
            DependencyProperty.RegisterAttached("Dimmer", typeof(DimAdorner), typeof(DimInactivePanes), new UIPropertyMetadata(null));

        private static readonly DependencyProperty IsDimmedProperty =
            DependencyProperty.RegisterAttached("IsDimmed", typeof(bool), typeof(DimInactivePanes), new UIPropertyMetadata(false));

        /// <summary>
        /// Set only when an activation removed a dimmer, and cleared by every dimming.
        /// </summary>
        private SplitPane activePane;

        private HashSet<DimAdorner> dimmers = new HashSet<DimAdorner>();

        public DimInactivePanes(FrameworkElement owner) : base(owner) { }

        protected override void PaneActivated(SplitPane activatedPane)
        {
            // Make sure the pane previously considered the active is not.
            if (activePane != null && activatedPane != activePane)
            {
                // Dims the previous pane first, which also clears activePane before the new one is
                // recorded.
                PaneDeactivated(activePane);
            }

            if (GetIsDimmed(activatedPane))
            {
                var dimmer = GetDimmer(activatedPane);

                if (dimmer != null)
                {
                    var layer = AdornerLayer.GetAdornerLayer(activatedPane);

                    if (layer != null)
                    {
                        layer.Remove(dimmer);
                    }
                }

                SetIsDimmed(activatedPane, false);
                activePane = activatedPane;
            }
        }

        protected override void PaneDeactivated(SplitPane deactivatedPane)
        {
            // The flag makes repeated deactivation harmless, because an already dimmed pane is
            // never given a second adorner.
            if (!GetIsDimmed(deactivatedPane))
            {
                var dimmer = GetDimmer(deactivatedPane);

                if (dimmer == null)
                {
                    dimmer = new DimAdorner(deactivatedPane);
                    SetDimmer(deactivatedPane, dimmer);
                }

                var layer = AdornerLayer.GetAdornerLayer(deactivatedPane);

                // Apparently not available on every platform (like WPF frames)
                if (layer != null)
                {
                    layer.Add(dimmer);
                    // The flag is set only when a layer exists, so a pane without one stays
                    // undimmed and is tried again on its next deactivation.
                    SetIsDimmed(deactivatedPane, true);
                }

                activePane = null;
            }
        }

        private static DimAdorner GetDimmer(DependencyObject obj)
        {
            return (DimAdorner)obj.GetValue(DimmerProperty);
        }

        private static bool GetIsDimmed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDimmedProperty);
        }

        private static void SetDimmer(DependencyObject obj, DimAdorner value)
        {
            obj.SetValue(DimmerProperty, value);
        }

        private static void SetIsDimmed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDimmedProperty, value);
        }
    }
}
