/*
 * Loads the file-manager entries into a DataElementCollection on construction and closes that
 * collection on request. The collection's factory returns a blank FMInfo for every item, ignoring
 * the header pointer and parent it is given.
 */
using System;
using System.Collections.Concurrent;
using log4net;
using System.Reflection;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;

namespace TorriMex.Studio.Project
{
    public sealed class FMInfoManager
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DataElementCollection FMInfoCollection { get; set; }
        
        public FMInfoManager()
        {
            Init();
        }

        private void Init()
        {
            // No dirty callback is supplied, so the collection gets null for it.
            SetDirtyDelegate setDirty = null;

            FMInfoCollection = new DataElementCollection(
                (IntPtr ptrHeader, object parent) => { return new FMInfo(); }, 
                log, 
                setDirty);

            // Open runs before InitData, the order the collection is set up in here.
            FMInfoCollection.Open(0, 1, DllObjectType.FMInfo);
            FMInfoCollection.InitData();
        }

        public void Close()
        {
            // FMInfoCollection has a public setter, so it may be null when Close is called; the
            // call is then skipped.
            if (FMInfoCollection != null)
            {
                FMInfoCollection.Close();
            }
        }
    }
}
