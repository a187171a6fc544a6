/*
 * Peer for static controls that watches the StaticType property. If the designer control's type no
 * longer matches the type the models manager maps for the current static type, the form's controls
 * info is rebuilt.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerStaticControlPeer : DesignerControlPeer
    {
        public DesignerStaticControlPeer(IDesignerComponent control)
            : base(control)
        {
            propertySetterMethods.Add(PropType.StaticType, SetStaticTypeProperty);
        }


        protected virtual void SetStaticTypeProperty(object propertyvalue)
        {
            if (!ControlTypeMatchesStaticType)
            {
                ParentForm.InitControlsInfo(false);
            }
        }

        protected bool ControlTypeMatchesStaticType
        {
            // Exact type equality, so a subclass of the mapped type counts as a mismatch.
            get { return designerControl.GetType() == ModelsDataManager.GetDesignerControlTypeForStaticControl(ControlData.PropList); }
        }
    }
}
