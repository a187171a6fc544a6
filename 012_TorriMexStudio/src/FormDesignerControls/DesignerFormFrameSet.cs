/*
 * A white designer form that hosts a frame set as its first child control, builds its own control
 * peer, and always reports that the design grid is hidden.
 */
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using System.Windows.Forms;
using System.Drawing;

namespace TorriMex.Studio.FormDesignerControls
{
    public class DesignerFormFrameSet : DesignerForm
    {        
        public DesignerFrameSet SplitContainer
        {
            get 
            {
                // Only the first child is checked: null is returned when the form has no children
                // or that child is not a DesignerFrameSet.
                if (Controls.Count > 0)
                    return Controls[0] as DesignerFrameSet;                               

                return null;
            }
        }

        public DesignerFormFrameSet()
        {
            this.BackColor = Color.White;
        }

        /// <summary>
        /// creates the DesignerControlPeer
        /// </summary>
        /// <returns> The created DesignerControlPeer </returns>
        public override DesignerControlPeer CreateDesingerControlPeer()
        {
            return new DesignerFormFremeSetPeer(this);
        }

        public override bool ShowGrid
        {
            get 
            {
                return false;
            }
        }
    }

}
