/*
 * Builds contexts that bracket work on a table's DB columns, indexes or foreign keys. Each context
 * pairs a handle with the DLL's matching enter and leave callbacks. Setup calls the enter callback
 * and Cleanup calls the leave callback, both with the same handle. Callers are expected to pair
 * the two calls.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DesignPatterns.State;
using System;

namespace TorriMex.Studio.Repositories.Tables
{
    public class DBContextManager : ContextManager
    {
        private static DBContextManager instance = new DBContextManager();
        public static DBContextManager Instance { get { return instance; } }

				/// <summary>
				/// Binds a handle to an enter and a leave callback. The callbacks are method groups
				/// on StudioDllWrapper.Instance, taken when the context is created.
				/// </summary>
				private class DBContext : IContext
        {
            private string description;

            private Action<int> setupMethod;
            private Action<int> cleanupMethod;

            int handle;

            public DBContext(string description, int handle, Action<int> setupMethod, Action<int> cleanupMethod)
            {
                this.description = description;
                this.handle = handle;
                this.setupMethod = setupMethod;
                this.cleanupMethod = cleanupMethod;
            }

            public void Setup()
            {
                setupMethod(handle);
            }

            public void Cleanup()
            {
                cleanupMethod(handle);
            }

            public override string ToString()
            {
                // Example: a columns context for handle 5 prints "{DB Columns (5 ) Context}".
                return "{" + description + " (" + handle + " ) Context}";
            }
        }

				/// <summary>
				/// Each factory method differs only in its label and in which pair of DLL callbacks
				/// it wires in.
				/// </summary>
				public static IContext CreateDbColumnsContext(int handle)
        {
            return new DBContext("DB Columns", handle, StudioDllWrapper.Instance.OnEnterDbColumns, StudioDllWrapper.Instance.OnLeaveDbColumns);
        }

				public static IContext CreateDbIndexesContext(int handle)
        {
            return new DBContext("DB Indexes", handle, StudioDllWrapper.Instance.OnEnterDbIndexes, StudioDllWrapper.Instance.OnLeaveDbIndexes);
        }

				public static IContext CreateDbForeignKeysContext(int handle)
        {
            return new DBContext("DB Foreign Keys", handle, StudioDllWrapper.Instance.OnEnterDbForeignKeys, StudioDllWrapper.Instance.OnLeaveDbForeignKeys);
        }
    }
}
