/*
 * Keeps one process-wide table that maps integer keys to DNMemberInfo objects. createEntry hands
 * out the key after the last one it issued, skipping 0 and any key still in use. get and remove
 * work on the same table, and all three lock on a shared object. Key 0 is never issued, because
 * DNManager treats 0 as meaning no entry.
 */
using System;
using System.Collections;

namespace com.torrimex.rte.dotnet
{
    public class DNMemberInfoCollection
    {
        private int _lastIsn;
        private static DNMemberInfoCollection _instance;
        private readonly Hashtable _objTbl = new Hashtable();
        private static object _memberInfoLock = new object();

        internal static DNMemberInfoCollection getInstance()
        {
            // This is double-checked locking, so the instance is created at most once, even on
            // first use from several threads.
            if (_instance == null)
                lock (typeof(DNMemberInfoCollection))
                {
                    if (_instance == null)
                        _instance = new DNMemberInfoCollection();
                }
            return _instance;
        }

        internal int createEntry(global::com.torrimex.unipaas.dotnet.DNMemberInfo dnMemberInfo)
        {
            lock (_memberInfoLock)
            {
                int key = _lastIsn + 1;
                // Example: with _lastIsn 5 and keys 6 and 7 still present, the loop stops at 8.
                for (; key == 0 || _objTbl.ContainsKey(key); key++)
                {
                    if (key == 0)
                        RTEmanager.CoreExecutor.WriteDebugToLog(global::com.torrimex.unipaas.Manager.GetCurrentContextID(), "in DNMemberInfoCollection.createEntry(): key max limit reached");
                }
                _objTbl[key] = dnMemberInfo;
                _lastIsn = key;
                return key;
            }
        }

        internal global::com.torrimex.unipaas.dotnet.DNMemberInfo get(int key)
        {
            lock (_memberInfoLock)
            {
                // The Hashtable indexer returns null for a missing key, so an unknown key gives
                // null.
                return (global::com.torrimex.unipaas.dotnet.DNMemberInfo) _objTbl[key];
            }
        }

        internal void remove(int key)
        {
            try
            {
                lock (_memberInfoLock)
                {
                    // Hashtable.Remove does nothing when the key is absent.
                    _objTbl.Remove(key);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
