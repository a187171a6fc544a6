/*
 * A designer subform that fills its parent, has a fixed 3D border, turns off drag-and-drop and
 * builds a DesignerFramePeer as its peer.
 */
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program.IOForms;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace TorriMex.Studio.FormDesignerControls
{
    [Designer(typeof(FrameDesigner))]
    public class DesignerFrame : DesignerSubForm
    {
        public DesignerFrame()
        {
            // Fill docking makes the frame follow its parent's size.
            this.Dock = DockStyle.Fill;
            this.AllowDrop = false;
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.Fixed3D;
        }

        protected override DesignerControlPeer CreateDesignerControlPeer()
        {
            return new DesignerFramePeer(this);
        }
    }
}
