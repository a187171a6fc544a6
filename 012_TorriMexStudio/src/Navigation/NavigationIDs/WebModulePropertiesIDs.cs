/*
 * Web module property ids counted up from 1, so RouteName is 5.
 */
namespace TorriMex.Studio.Navigation.NavigationIDs
{
    public enum WebModulePropertiesIDs
    {
        IsWebModule = 1,
        WebModuleName,
        LoadOnDemand,
        StartupProgram,
        RouteName
    }
}
