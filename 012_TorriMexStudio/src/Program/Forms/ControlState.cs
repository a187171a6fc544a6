/*
 * Value type holding a control's container parent, layer, button style, .NET type name and shape
 * flag. Equality and hashing use only the container parent and the layer, so two states that
 * differ only in button style, type or shape flag compare equal and hash alike.
 */
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Program.Forms
{
    internal struct ControlState
    {
        public readonly int ContainerParentIsn;
        public readonly int Layer;
        public com.torrimex.util.CtrlButtonTypeGui ButtonStyle;

        public string DotNetType;
        public bool IsShapeControl;

        public ControlState(int containerParentIsn, int layer, com.torrimex.util.CtrlButtonTypeGui buttonStyle, string dotNetType, bool isShapeControl)
        {
            ContainerParentIsn = containerParentIsn;
            Layer = layer;
            ButtonStyle = buttonStyle;
            // DotNetType stays null unless DotNetControlWrapper accepts the given name as a .NET
            // type control, so a rejected name is never stored.
            DotNetType = null;
            if (DotNetControlWrapper.IsDotNetTypeControl(dotNetType))
                DotNetType = dotNetType;
            IsShapeControl = isShapeControl;
        }

        public override bool Equals(object obj)
        {
            if (obj is ControlState)
            {
                ControlState controlState = (ControlState)obj;
                return (controlState.ContainerParentIsn == ContainerParentIsn && controlState.Layer == Layer);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Example: parent 2, layer 5 gives 23*37 = 851, plus 2 is 853, times 37 is 31561, plus
            // 5 is 31566.
            int hash = 23;
            hash = hash * 37 + ContainerParentIsn;
            hash = hash * 37 + Layer;
            return hash;
        }
    };
}
