/*
 * Read-only lookup of storage types. The collection is opened from the DLL as
 * DllObjectType.StorageType and loaded on the first indexer access. Later accesses reuse it, with
 * double-checked locking on the instance guarding the first load.
 */
namespace TorriMex.Studio.Project {
	using System;
	using System.Reflection;
	using log4net;
    using TorriMex.Studio.DataElement;

	public class StorageTypeTable {

        // Fields
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private DataElementCollection storageTypeCollection;

        // Properties
        private DataElementCollection StorageTypeCollection {
			get {
				if(this.storageTypeCollection == null) {
					lock(this) {
						if(this.storageTypeCollection == null) {
							this.Init();
						}
					}
				}

				return this.storageTypeCollection;
			}
		}

		// Methods
		private void Init() {
			DataElementCollection collection = new DataElementCollection(delegate(IntPtr marshalledData, object dataManager) { return new StorageType(); }, log);
			collection.Open(0, 1, DllObjectType.StorageType);
			collection.InitData();
			this.storageTypeCollection = collection;
		}

		// Indexers
		public StorageType this[int storage] {
			get {
				return (StorageType)this.StorageTypeCollection.Items[storage];
			}
		}
	}
}
