namespace Torrimex.iBolt.Common.APIManagement
{
    /// <summary>
    /// The authentication an endpoint is published with; the names are the codes the API manager
    /// uses (EnumExtensions.ToAuthTypeEnum).
    /// </summary>
    public enum AuthTypeEnum
    {
        OPEN,
        BASIC,
        AUTHTOKEN
    }
}
