using System.Collections.Generic;

namespace Torrimex.iBolt.Common.ExpressionDependenciesSeekers
{
    /// <summary>
    /// Finds the repository references (variables, ODS, UDS, PSS, converters) in an expression.
    /// </summary>
    public interface IDependenciesSeeker
    {
        List<DependendiesSeekerResult> FindDependencies(string expression);
        List<DependendiesSeekerResult> FindDependencies(string expression, int bpID);
        List<DependendiesSeekerResult> FindDependencies(string expression, int bpID, int flowID);
        int GetFlowIdentifier(string expression);
    }

    /// <summary>
    /// Collects the references found in the expressions handed to it.
    /// </summary>
    public interface IFindDependenciesContainer
    {
        void FindDependencies(string expression);
    }

    /// <summary>
    /// Returns the expression with its references pointed at their new identifiers.
    /// </summary>
    public interface IReplaceDependenciesContainer
    {
        string ReplaceDepedneciesGUID(string expression);
    }
}
