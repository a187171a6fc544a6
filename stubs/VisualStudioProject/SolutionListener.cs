// Stand-in for the Visual Studio project framework: listens to the solution's events.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Receives the solution's events once Init has advised them; subclasses override the ones
    /// they handle.
    /// </summary>
    public abstract class SolutionListener : IVsSolutionEvents, IDisposable
    {
        private readonly IVsSolution solution;
        private uint eventsCookie;

        protected SolutionListener(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
            solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
        }

        protected IServiceProvider ServiceProvider { get; private set; }

        public void Init()
        {
            if (solution != null && eventsCookie == 0)
            {
                ErrorHandler.ThrowOnFailure(solution.AdviseSolutionEvents(this, out eventsCookie));
            }
        }

        public void Dispose()
        {
            if (solution != null && eventsCookie != 0)
            {
                solution.UnadviseSolutionEvents(eventsCookie);
                eventsCookie = 0;
            }
        }

        public virtual int OnAfterOpenProject(IVsHierarchy hierarchy, int added) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseProject(IVsHierarchy hierarchy, int removing, ref int cancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeCloseProject(IVsHierarchy hierarchy, int removed) { return VSConstants.S_OK; }
        public virtual int OnAfterLoadProject(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy) { return VSConstants.S_OK; }
        public virtual int OnQueryUnloadProject(IVsHierarchy realHierarchy, ref int cancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeUnloadProject(IVsHierarchy realHierarchy, IVsHierarchy stubHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterOpenSolution(object unkReserved, int newSolution) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseSolution(object unkReserved, ref int cancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeCloseSolution(object unkReserved) { return VSConstants.S_OK; }
        public virtual int OnAfterCloseSolution(object unkReserved) { return VSConstants.S_OK; }
    }
}
