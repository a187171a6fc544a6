/*
 * Refuses every drag that reaches its glyphs and ends itself on a mouse down or a loss of capture.
 * Ending raises ExitBehavior so that listeners can react. Mouse moves are reported as handled. A
 * mouse down still goes to the base behavior after exiting, so the designer can move on to
 * whatever glyph lies under the cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Designer;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.FormDesignerControls;
using Keys = System.Windows.Forms.Keys;
using System.Windows.Forms.Design.Behavior;

namespace TorriMex.Studio.Designer
{
    public class DefaultBlockingBehavior : Behavior
    {
        public override void OnDragDrop(Glyph g, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        public override void OnDragEnter(Glyph g, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        public override void OnDragOver(Glyph g, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        public override bool OnMouseMove(Glyph g, System.Windows.Forms.MouseButtons button, Point mouseLoc)
        {
            // return true so the build will not set the cursor to default while moving
            return true;
        }

        public override bool OnMouseDown(Glyph g, System.Windows.Forms.MouseButtons button, Point mouseLoc)
        {
            Exit();

            // take base behavior to ckeck if cursor hit another control  
            // enable the designer to switch to next glyph  
            base.OnMouseDown(g, button, mouseLoc);

            // Reports the click as handled whatever the base call did.
            return true;
        }

        public override void OnLoseCapture(Glyph g, EventArgs e)
        {
            Exit();
            base.OnLoseCapture(g, e);
        }

        public virtual void Exit()
        {
            OnExitBehavior();
        }

        /// <summary>
        /// Raised only through Exit, which OnMouseDown and OnLoseCapture both call; Exit is
        /// virtual, so an override that skips calling it here also skips raising this event.
        /// </summary>
        public event TorriMex.Studio.Designer.ExitBehavior ExitBehavior;
        private void OnExitBehavior()
        {
            if (ExitBehavior != null)
            {
                ExitBehavior(this, EventArgs.Empty);
            }
        }
    }
}
