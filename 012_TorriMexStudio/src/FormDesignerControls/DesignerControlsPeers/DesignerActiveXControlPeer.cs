/*
 * Wraps a designer component in a peer that adds nothing to the base peer except keeping the
 * component in a public field.
 */
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerActiveXControlPeer : DesignerControlPeer
    {
        public IDesignerComponent control;

        public DesignerActiveXControlPeer(IDesignerComponent control)
            : base(control)
        {
            this.control = control;
        }
    }
}
