// Stand-in for the Visual Studio project framework: the package that owns project factories.
using Microsoft.VisualStudio.Shell;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// A package whose projects are ProjectNodes; ProductUserContext names it in the help
    /// context.
    /// </summary>
    public abstract class ProjectPackage : Package
    {
        public abstract string ProductUserContext { get; }
    }
}
