/*
 * A dependency result whose kind is always FlowVariable; it passes the guid, BP id and flow id to
 * the base constructor.
 */
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.ExpressionDependenciesSeekers
{
    public class InvokeFlowArgSeekerResult : DependendiesSeekerResult
    {
        public InvokeFlowArgSeekerResult(string GUID, int bpId, int flowId)
            : base(RepositoryType.FlowVariable, GUID, bpId, flowId)
        {
        }
    }
}
