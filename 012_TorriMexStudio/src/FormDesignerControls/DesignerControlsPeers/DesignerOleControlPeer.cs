/*
 * Keeps the base designer peer behavior, except that color property values are ignored and never
 * reach the base color logic.
 */
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    internal class DesignerOleControlPeer : DesignerControlPeer {       
        public DesignerOleControlPeer(IDesignerComponent control) : base(control) {
        }

        protected override void SetColorProperty(object value) {
        }
    }
}
