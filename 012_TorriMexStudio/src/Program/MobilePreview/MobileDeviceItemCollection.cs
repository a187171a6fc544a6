/*
 * Lazily created singleton that owns the managed collection of mobile device items loaded from the
 * native environment object. The first read of Instance runs the private constructor, which
 * creates a DataElementCollection, opens it for EnvMobileDeviceItemObject and loads its data.
 * Lookups then go by position or by name. The static Close releases the collection only if the
 * singleton was ever created.
 */
using log4net;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using System.Reflection;

namespace TorriMex.Studio.Program.MobilePreview
{
    public sealed class MobileDeviceItemCollection
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static MobileDeviceItemCollection instance = null;
        public DataElementCollection MobileDeviceItemsCollection { get; private set; }
        public static MobileDeviceItemCollection Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MobileDeviceItemCollection();
                }
                return instance;
            }
        }
        private MobileDeviceItemCollection()
        {
            if (MobileDeviceItemsCollection == null)
            {
                // The factory delegate ignores its pointer and data arguments and returns an empty
                // MobileDeviceItem for each element.
                MobileDeviceItemsCollection = new DataElementCollection(new CreateNewDelegate<IDataElement>((pointer, data) => new MobileDeviceItem()), log, null);
                // Open has to run before InitData, which loads the items into the opened
                // collection.
                MobileDeviceItemsCollection.Open(0, 1, DllObjectType.EnvMobileDeviceItemObject);
                MobileDeviceItemsCollection.InitData();
            }
        }

        public void CloseCollection()
        {
            if (MobileDeviceItemsCollection != null)
            {
                MobileDeviceItemsCollection.Close();
            }
        }

        /// <summary>
        /// This never creates the instance, so closing without any earlier access does not open and
        /// load the collection just to close it.
        /// </summary>
        public static void Close()
        {
            if (instance != null)
            {
                instance.CloseCollection();
            }
        }
        
        public MobileDeviceItem this[int index]
        {
            get
            {
                // Index range checks are left to the Items collection. The cast assumes every
                // element was made by the factory delegate above.
                return (MobileDeviceItem)MobileDeviceItemsCollection.Items[index];

            }
        }
        /// <summary>
        /// Linear scan using case-sensitive string Equals. With duplicate names the first match
        /// wins. It returns null when nothing matches, including a null argument, and throws if an
        /// item's Name is null.
        /// </summary>
        public MobileDeviceItem MobileDeviceItemByName(string mobileDeviceItemName)
        {
            foreach (MobileDeviceItem MobileDeviceItemItem in MobileDeviceItemsCollection)
            {
                if (MobileDeviceItemItem.Name.Equals(mobileDeviceItemName))
                {
                    return MobileDeviceItemItem;
                }
            }
            return null;
        }



    }
}
