namespace TorriMex.Studio.Navigation
{
    /// <summary>
    /// One step of a navigation: starts from what the step before reached and returns what this
    /// step reached, for the next step.
    /// </summary>
    public interface INavigation
    {
        object Execute(object precedingNavigationTarget);
    }
}
