namespace Torrimex.iBolt.Common.Navigation
{
    /// <summary>
    /// Where NavigateArgs lead.
    /// </summary>
    public enum NavigationLocation
    {
    }
}
