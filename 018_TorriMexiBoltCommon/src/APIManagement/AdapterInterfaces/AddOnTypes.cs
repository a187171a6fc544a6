namespace Torrimex.iBolt.Common.APIManagement.AdapterInterfaces
{
    /// <summary>
    /// The UI technology of an add-on's configuration (AddOnComponentAdaptorSetting).
    /// </summary>
    public enum AddOnUIType
    {
        WPF
    }

    /// <summary>
    /// The technology an add-on's runtime or DAM interface is written in.
    /// </summary>
    public enum AddOnTechnologyType
    {
        DotNet,
        Java
    }
}
