using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.ExpressionDependenciesSeekers
{
    /// <summary>
    /// A dependency result that holds Flow Identidier data
    /// </summary>
    public class FlowIdentifierSeekerResult : DependendiesSeekerResult
    {
        public int DestinationFlowId { get; private set;}
        /// <summary>
        /// Built with kind None and an empty guid, so IsResultValid returns false for it; only
        /// DestinationFlowId carries data.
        /// </summary>
        public FlowIdentifierSeekerResult(int destinationFlowId) 
            : base(RepositoryType.None, string.Empty)
        {
            DestinationFlowId = destinationFlowId;
        }
    }
}
