using log4net;
using System.Reflection;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// holds all print attribute definitions defined in the environment
    /// </summary>
    public sealed class PrintAttributeCollection
    {
        
        /// <summary>
        /// Created on first Instance access. Building it creates a PrintAttributeSelectionManager,
        /// which opens and loads the print attribute table.
        /// </summary>
        private static PrintAttributeCollection instance;

        /// <summary>
        /// print attribute selection manager
        /// </summary>
        public PrintAttributeSelectionManager PrintAttributeSelectionManager { get; private set; }
        /// <summary>
        /// singleton access
        /// </summary>
        public static PrintAttributeCollection Instance
        {
            get
            {
                // No lock is taken. Creation happens on the first read of Instance.
                if (instance == null)
                {
                    instance = new PrintAttributeCollection();
                }
                return instance;
            }
        }

        private PrintAttributeCollection()
        {
            if (PrintAttributeSelectionManager == null)
            {
                PrintAttributeSelectionManager = new PrintAttributeSelectionManager();
            }
        }

        /// <summary>
        /// close the print attribute collection - performd by instance of itself
        /// </summary>
        public void CloseCollection()
        {
            // Closing is delegated to the manager, which owns the opened table.
            if (PrintAttributeSelectionManager != null)
            {
                PrintAttributeSelectionManager.Close();
            }
        }

        /// <summary>
        /// closing method for external use
        /// </summary>
        public static void Close()
        {
            // Close never creates the instance, so calling it before any Instance access does
            // nothing. The field is not cleared, so Instance after Close returns the same
            // collection.
            if (instance != null)
            {
                instance.CloseCollection();
            }
        }
        /// <summary>
        /// get print attribute item by index
        /// </summary>
        /// <param name="index">the item index in the collection</param>
        /// <returns>the wanted item.</returns>
        public PrintAttributeItem this[int index]
        {
            get
            {
                // An index out of range, including a negative one, returns null instead of
                // throwing. With 3 items, index 3 gives null.
                if (index >= 0 && index < PrintAttributeSelectionManager.DataElementCollection.Items.Count)
                {
                    return (PrintAttributeItem)(PrintAttributeSelectionManager.DataElementCollection.Items[index]);
                }
                return null;
            }
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
