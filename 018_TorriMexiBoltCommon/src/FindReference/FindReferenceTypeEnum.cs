namespace Torrimex.iBolt.Common.FindReference
{
    /// <summary>
    /// The kind of object a reference search is for; the variable kinds map to the variable tag
    /// digits 1 to 4 (FindReferenceTagBuilder).
    /// </summary>
    public enum FindReferenceTypeEnum
    {
        FlowVariable,
        ContextVariable,
        GlobalVariable,
        BPVariables
    }
}
