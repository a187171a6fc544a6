/*
 * Keeps one current IContext and moves between contexts by calling Cleanup on the old one and then
 * Setup on the new one. A manager starts in the shared NoContext, whose Setup and Cleanup do
 * nothing. VerifyCurrentContext lets callers assert which context is active; a mismatch throws
 * UnexpectedContextException. The constructor is protected, so only subclasses create managers.
 */
using System;
using log4net;
using System.Reflection;

namespace TorriMex.Studio.DesignPatterns.State
{
    /// <summary>
    /// Base class for context managing.
    /// </summary>
    public abstract class ContextManager
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// A null context
        /// </summary>
        public static readonly IContext NoContext = new IdleContext();

        /// <summary>
        /// May hold null if a caller passes null to SetCurrentContext; the null checks below allow
        /// for that.
        /// </summary>
        private IContext currentContext;

        /// <summary>
        /// Default constructor
        /// </summary>
        protected ContextManager()
        {
            currentContext = NoContext;
        }

        /// <summary>
        /// Begins migration to a new state
        /// </summary>
        public void SetCurrentContext(IContext context)
        {
            // The reference check means that setting the same instance again does not run Cleanup
            // and Setup a second time. An instance that is only Equals-equal still counts as a
            // change.
            if (!ReferenceEquals(currentContext, context))
            {
                log.DebugFormat("Cleaning up context {0}", currentContext);
                if (currentContext != null)
                {
                    currentContext.Cleanup();
                }

                // Assigned before Setup, so if Setup throws, the manager already reports the new
                // context.
                currentContext = context;

                if (currentContext != null)
                {
                    log.DebugFormat("Setting up context {0}", currentContext);
                    currentContext.Setup();                    
                }
            }
        }

        public void VerifyCurrentContext(IContext context)
        {
            // The static Object.Equals treats two nulls as equal, and otherwise uses the context's
            // own Equals. It is looser than the reference test in SetCurrentContext.
            if (!Object.Equals(currentContext, context))
            {
                // The argument is the context the caller expected; currentContext is the actual
                // one.
                throw new UnexpectedContextException(this, context, currentContext);
            }
        }

        /// <summary>
        /// represents an always valid (<c>null</c>) context.
        /// </summary>
        private class IdleContext : IContext
        {
            /// <summary>
            /// Doing nothing here lets the manager leave or enter the idle state with no side
            /// effects.
            /// </summary>
            public void Setup() {}

            public void Cleanup() {}
        }

        public class UnexpectedContextException : Exception
        {
            public ContextManager ContextManager { get; private set; }
            public IContext ExpectedContext { get; private set; }
            public IContext ActualContext { get; private set; }

            public UnexpectedContextException(ContextManager contextManager, IContext expectedContext, IContext actualContext)
            {
                ContextManager = contextManager;
                ExpectedContext = expectedContext;
                ActualContext = actualContext;
            }

            /// <summary>
            /// Built on demand from the stored references, so the text uses each context's
            /// ToString.
            /// </summary>
            public override string Message
            {
                get
                {
                    return string.Format("The context manager {0} is in {1} context, when it should be in {2} context.",
                                         ContextManager, ActualContext, ExpectedContext);
                }
            }
        }
    }
}
