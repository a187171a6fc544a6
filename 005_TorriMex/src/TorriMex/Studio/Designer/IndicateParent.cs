/*
 * Shows which control is the parent of one selected component until the user leaves the mode. The
 * constructor pushes a blocking capture behavior and adds an adorner holding an
 * IndicateParentGlyph, which draws the outline. When that behavior raises ExitBehavior, the
 * adorner and behavior are removed, the handler is detached and Exit is raised. The mode starts
 * inside the constructor; no separate start call is needed.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Designer
{
    internal class IndicateParent
    {
        readonly IDesignerHost host;
        readonly IDesignerComponent selectedComponent;
        DefaultBlockingBehavior defaultBlockingBehavior;
        Adorner indicateParentDesignerAdorner;
        internal event ExitBehavior Exit;

        public IndicateParent(IDesignerHost host, IDesignerComponent selectedComponent)
        {
            this.host = host;
            this.selectedComponent = selectedComponent;
            InsertIndicateParentBehavior();
        }

        void InsertIndicateParentBehavior()
        {
            defaultBlockingBehavior = new DefaultBlockingBehavior();
            var behaviourService = host.GetService(typeof(BehaviorService)) as BehaviorService;


            // The glyph covers the selected component's parent form and uses the blocking behavior
            // as its own.
            var glyph = new IndicateParentGlyph(behaviourService, defaultBlockingBehavior, selectedComponent.DesignerComponentPeer.GetParentForm(), selectedComponent);
            indicateParentDesignerAdorner = new Adorner();
            behaviourService.Adorners.Add(indicateParentDesignerAdorner);
            indicateParentDesignerAdorner.Glyphs.Add(glyph);
            // As a capture behavior it receives the designer's input until it is popped.
            behaviourService.PushCaptureBehavior(defaultBlockingBehavior);
            defaultBlockingBehavior.ExitBehavior += DefaultBlockingBehavior_ExitBehavior;
            // Invalidating repaints the adorner window so the outline appears at once.
            behaviourService.Invalidate();
        }

        void RemoveIndicateParentBehavior()
        {
            var behaviourService = host.GetService(typeof(BehaviorService)) as BehaviorService;
            behaviourService.Invalidate();

            // Pops only when some behavior is current, and pops the behavior held by the adorner's
            // first glyph, which is the one pushed on insert.
            if (behaviourService.CurrentBehavior != null)
            {
                behaviourService.Adorners.Remove(indicateParentDesignerAdorner);
                behaviourService.PopBehavior(indicateParentDesignerAdorner.Glyphs[0].Behavior);
            }

            // Detached in either case, so this instance reacts to at most one exit.
            defaultBlockingBehavior.ExitBehavior -= DefaultBlockingBehavior_ExitBehavior;
        }

        void DefaultBlockingBehavior_ExitBehavior(object sender, EventArgs e)
        {
            RemoveIndicateParentBehavior();
            OnExit();
        }

        void OnExit()
        {
            if (Exit!= null)
            {
                Exit.Invoke(this, null);
            }
        }
    }
}
