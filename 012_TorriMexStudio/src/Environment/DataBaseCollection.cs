/*
 * Gives access to the environment's database definitions. They are loaded from a
 * DataElementCollection opened on the EnvironmentDatabase object type on the first read of
 * EnvironmentDatabaseCollection. Entries can be read by position or by exact name, and
 * IsXmlDatabase reports whether a named database has the XML data type.
 */
using System;
using System.Reflection;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    public class DatabaseCollection
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DataElementCollection environmentDatabaseCollection;
        public DataElementCollection EnvironmentDatabaseCollection
        {
            get
            {
                // Double-checked locking on this instance. The outer check skips the lock once
                // data is loaded, and the inner check stops a thread that waited on the lock from
                // running Init a second time.
                if (this.environmentDatabaseCollection == null)
                {
                    lock (this)
                    {
                        if (this.environmentDatabaseCollection == null)
                        {
                            this.Init();
                        }
                    }
                }

                return this.environmentDatabaseCollection;
            }
        }

        private void Init()
        {
            // The factory ignores its arguments and returns an empty EnvironmentDatabase for the
            // collection to use.
            this.environmentDatabaseCollection = new DataElementCollection(delegate(IntPtr marshalledData, object dataManager)
            {
                return new EnvironmentDatabase();
            }, log);
            this.environmentDatabaseCollection.Open(0, 1, DllObjectType.EnvironmentDatabase);
            this.environmentDatabaseCollection.InitData();
        }

        public EnvironmentDatabase this[int index]
        {
            // Unlike the color and font tables, the index goes straight to Items, with no fallback
            // to the first entry.
            get { return (EnvironmentDatabase)this.EnvironmentDatabaseCollection.Items[index]; }
        }

        /// <summary>
        /// Get EnvironmentDatabase by Name
        /// </summary>
        /// <param name="dbName">Name</param>
        /// <returns>EnvironmentDatabase</returns>
        public EnvironmentDatabase EnvironmentDatabaseByName(string dbName)
        {
            // Linear search using an exact, case-sensitive string match. The first match is
            // returned, and null is returned when no name matches.
            foreach (EnvironmentDatabase o in this.EnvironmentDatabaseCollection)
            {
                if (o.Name.Equals(dbName))
                {
                    return o;
                }
            }
            return null;
        }

        public bool IsXmlDatabase(string dbName)
        {
            // An unknown name gives false rather than an error, because the lookup returns null.
            EnvironmentDatabase ed = EnvironmentDatabaseByName(dbName);
            bool isXML = false;
            if (ed != null)
            {
                isXML = ed.DataType == DatabaseDataType.XML;
            }
            return isXML;
        }
    }
}
