using log4net;
using System.Reflection;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// singleton collection object that holds all services table entries in studio
    /// </summary>
    public sealed class ServicesCollection
    {
        /// <summary>
        /// Built on first Instance access, with no lock. Building it opens and loads the services
        /// table once.
        /// </summary>
        private static ServicesCollection instance;

        /// <summary>
        /// collection that holds all data items in the services table. this table is different from most in
        /// that there is only one instance of each entry - there is no Header entry and no bugs entry.
        /// </summary>
        public DataElementCollection ServiceItemCollection { get; private set; }

        /// <summary>
        /// singleton access
        /// </summary>
        public static ServicesCollection Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServicesCollection();
                }
                return instance;
            }
        }
        private ServicesCollection()
        {
            if (ServiceItemCollection == null)
            {
                // each item will get a unique instance of the DataElementContainer and then unmarshal specific data to that item
                this.ServiceItemCollection = new DataElementCollection(delegate { return new ServiceItem(); }, log);
                // we can open here before we know the datamanager since there is no possibilety of adding items
                ServiceItemCollection.Open(0, 1, DllObjectType.ServicesListObject);
                // Rows are read here once; this class never reloads them.
                ServiceItemCollection.InitData();
            }
        }
        /// <summary>
        /// specific ServiceItem for this index.
        /// </summary>
        /// <param name="index">the index</param>
        /// <returns>the specified item.</returns>
        public ServiceItem this[int index]
        {
            get
            {
                // There is no range check: the index goes straight to Items, and a bad index fails
                // there.
                return (ServiceItem)(ServiceItemCollection.Items[index]);
            }
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
