namespace TorriMex.Studio
{
    /// <summary>
    /// Which form of a component's class name the document outline asks for.
    /// </summary>
    public enum InfoType
    {
        Name,
        FullName
    }

    /// <summary>
    /// A component that names its own class in the document outline, instead of the name the
    /// outline builds from its component name and type.
    /// </summary>
    public interface IGetClassInfo
    {
        string GetClassName(InfoType infoType);
    }
}
