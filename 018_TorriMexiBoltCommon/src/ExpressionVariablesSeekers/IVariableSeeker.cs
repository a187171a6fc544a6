using System.Collections.Generic;

namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    /// <summary>
    /// Finds the variables of one kind (flow, business process) that an expression uses.
    /// </summary>
    public interface IVariableSeeker
    {
        List<SeekResult> FindVariables(string expression);
    }

    /// <summary>
    /// Finds the mapper nodes (XML or JSON) that an expression uses.
    /// </summary>
    public interface IMapperNodeSeeker
    {
        List<SeekResult> FindMapperNodes(string expression);
    }
}
