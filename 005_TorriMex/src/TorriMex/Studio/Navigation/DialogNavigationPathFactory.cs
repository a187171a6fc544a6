/*
 * Builds a fresh navigation path that holds a single NavigateToDialog step, so callers can add it
 * as one nested step.
 */
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Navigation
{
    public class DialogNavigationPathFactory
    {
        public static NavigationPath CreateDialogNavigationPath()
        {
            NavigationPath navPath = new NavigationPath();
            navPath.Add(new NavigateToDialog());
            return navPath;
        }
    }
}
