using log4net;
using System.Reflection;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// collection object that holds all PrinterItems.
    /// </summary>
    public sealed class PrinterCollection
    {
        /// <summary>
        /// Built on first Instance access, with no lock. Building it opens and loads the printer
        /// table once.
        /// </summary>
        private static PrinterCollection instance;

        /// <summary>
        /// collection of the printer items
        /// </summary>
        public DataElementCollection PrinterItemCollection { get; private set; }
        /// <summary>
        /// singleton access
        /// </summary>
        public static PrinterCollection Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PrinterCollection();
                }
                return instance;
            }
        }
         /// <summary>
        /// private ctor
        /// </summary>
        private PrinterCollection()
        {
            if (PrinterItemCollection == null)
            {
                // each item will get a unique instance of the DataElementContainer and then unmarshal specific data to that item
                this.PrinterItemCollection = new DataElementCollection(delegate { return new PrinterItem(); }, log);
                // we can open here before we know the datamanager since there is no possibilety of adding items
                PrinterItemCollection.Open(0, 1, DllObjectType.PrinterTableObject);
                // Rows are read here once; this class never reloads them.
                PrinterItemCollection.InitData();
            }
        }

        /// <summary>
        /// indexer for item access
        /// </summary>
        /// <param name="index">index of item</param>
        /// <returns>the item at the given index</returns>
        public PrinterItem this[int index]
        {
            get
            {
                // Unlike PrintAttributeCollection, there is no range check: the index goes
                // straight to Items, and a bad index fails there.
                return (PrinterItem)(PrinterItemCollection.Items[index]);
            }
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
