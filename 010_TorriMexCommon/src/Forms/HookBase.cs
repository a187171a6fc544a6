/*
 * Lets several hooks act on the same target as a chain. RegisterWith hands this hook to a
 * registration function and keeps the hook it returns as nextHook. SetupHook attaches this hook,
 * then recursively the hooks behind it, and returns one disposable. Disposing it detaches the next
 * hooks first and this hook last.
 */
using System;
using System.Reflection;
using log4net;

namespace TorriMex.Common.Forms
{
    public abstract class HookBase
    {
        protected abstract IDisposable AttachToTarget(Object hookTarget);

        private HookBase nextHook; // For chaining multiple changes. May be null

        /// <summary>
        /// Expected to be called once per hook. For example,
        /// RegisterWith(DialogWindow.RegisterShowDialogHook) installs this hook and chains the
        /// previously installed one behind it.
        /// </summary>
        public void RegisterWith(Func<HookBase, HookBase> registrationFunction)
        {
            if (nextHook != null)
            {
                throw new InvalidOperationException("A hook may not be registered more than once.");                
            }

            // register the hook and remember the next hook. Registration function returns the previous registred hook
            this.nextHook = registrationFunction(this);
        }

        private class HookHandlerWrapper : IDisposable
        {
            private IDisposable hookHandler;
            private IDisposable nextHandler;

            public HookHandlerWrapper(IDisposable hookHandler, IDisposable nextHookHandler)
            {
                this.hookHandler = hookHandler;
                this.nextHandler = nextHookHandler;
            }

            /// <summary>
            /// Disposes the rest of the chain before this hook's own handler, so detaching runs in
            /// reverse of attaching.
            /// </summary>
            public void Dispose()
            {
                if (this.nextHandler != null)
                {
                    this.nextHandler.Dispose();
                }
                log.DebugFormat("Disposing hook {0}", hookHandler);
                hookHandler.Dispose();
            }

            private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }


        // Are called "just in time"
        // Precondition: Registered at application startup
        public IDisposable SetupHook(Object hookTarget)
        {
            log.DebugFormat("Hooking {0} to {1}", this, hookTarget);
            IDisposable hookHandler = AttachToTarget(hookTarget);
            IDisposable nextHandler = null;
            if (this.nextHook != null) // sub HookHandler
            {
                nextHandler = nextHook.SetupHook(hookTarget);
            }
            return new HookHandlerWrapper(hookHandler, nextHandler);
        }
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
