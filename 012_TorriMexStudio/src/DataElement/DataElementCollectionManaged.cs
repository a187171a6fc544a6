using System;
using log4net;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
	/// Handles managed collection. Managed Collection do not have an update API. 
	/// They are managed (saved and loaded) together with their parent (in the collection that contains the parent).
	/// That parent must ensure creation of collection items in the (new) creation of the collection.
	/// </summary>
    public class DataElementCollectionManaged : DataElementCollection, ICloneable
    {
		public DataElementCollectionManaged(ILog log)
			: base(null, log, null)
        {

        }

        #region DataElementCollection Members

        internal override IDataElement GetDataLine(int isn, IDataElement oldItem)
        {
            return null;
        }

        /// <summary>
        /// Loads nothing from the native library, because the parent supplies the items.
        /// </summary>
        public override void InitData()
        {
            this.isInitializingData = true;
            this.BeforeInitData();
            this.AfterInitData();

        }

        internal override void GetLine(int isn, int insertAfterIsn)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Each TableElementAdapter is cloned into a new keyed collection, so adding or removing
        /// items in the copy leaves the original list alone. Other fields are shared through the
        /// memberwise copy.
        /// </summary>
        public object Clone()
        {
            // not a deep clone of the items' contents
            DataElementCollection collection = (DataElementCollection)this.MemberwiseClone();
            collection.Items = new KeyedTableElementCollection();
            foreach (TableElementAdapter tea in this.Items)
            {
                collection.Items.Add((TableElementAdapter)tea.Clone());
            }
            return collection;
        }
    }
}
