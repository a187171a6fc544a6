namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// The kind of repository an expression's reference or a refresh points at.
    /// </summary>
    public enum RepositoryType
    {
        None,
        FlowVariable,
        ContextVariable,
        GlobalVariable,
        BPVariable,
        Converter,
        ODS,
        PSS,
        UDS,
        UDSField
    }

    public enum RefreshAction
    {
        Add,
        Delete
    }

    /// <summary>
    /// Who raised a refresh.
    /// </summary>
    public enum NotifierSource
    {
    }

    /// <summary>
    /// The date formats of the Magic engine; DateTextBox and DateTypeValidator pick the mask by it.
    /// </summary>
    public enum MagicDateFormatType
    {
        American,
        European,
        Scandinavian,
        Buddhist,
        Japnees
    }

    public enum TriggerTypes
    {
        External
    }

    /// <summary>
    /// Whether an adaptor serves as a step, a trigger or both.
    /// </summary>
    public enum ComponentSupportedUse
    {
    }

    public enum ComponentSupportedInterface
    {
    }

    public enum ResultSchemaType
    {
    }

    public enum ResultDataDestination
    {
    }

    public enum ZoomType
    {
        Expression,
        Picklist
    }

    /// <summary>
    /// StudioErrorTask converts Visual Studio's TaskErrorCategory to this enum by value.
    /// </summary>
    public enum StudioErrorCategory
    {
        Error,
        Warning,
        Message
    }

    public enum MessageBoxImages
    {
        None,
        Information
    }
}
