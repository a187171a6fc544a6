namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Values of a control's ExpandWindow property (a short): NONE opens no expand window.
    /// </summary>
    public static class ExpandableWindowType
    {
        public const short NONE = 0;
    }

    /// <summary>
    /// How the object of an ActiveX field is stored; None leaves it unstored, the value that
    /// FieldComType's first member has.
    /// </summary>
    public enum ComStorageType
    {
        None = 0,
    }
}
