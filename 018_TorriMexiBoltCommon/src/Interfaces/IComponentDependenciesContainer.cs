using Torrimex.iBolt.Common.ExpressionDependenciesSeekers;

namespace Torrimex.iBolt.Common.Interfaces
{
    /// <summary>
    /// A component that finds and replaces the references in its settings during a project import.
    /// </summary>
    public interface IComponentDependenciesContainer
    {
        iBoltConfigRC FindDependencies(IFindDependenciesContainer depedndciesContainer, ComponentConfigUtils componentUtils, object dataObject);
        iBoltConfigRC ReplaceDepedneciesGUID(IReplaceDependenciesContainer depedndciesContainer, ComponentConfigUtils componentUtils, ref object dataObject);
    }
}
