/*
 * Runs the checker from a result node along navigation hints, with a checkToEnd flag.
 */
namespace TorriMex.Studio.Forms
{
    using System.Collections.Generic;
    using TorriMex.Studio.Navigation;
    using TorriMex.Studio.Validation.CheckerResults;

    public interface ICheckerExecutor
    {
        void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints, bool checkToEnd);
    }
}
