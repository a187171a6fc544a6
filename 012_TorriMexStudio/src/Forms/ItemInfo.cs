using System.ComponentModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;
using com.torrimex.util;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Represents a single item (row) in the item category collections.
    /// This collection is presented by the structure inspector.
    /// Supports table element - for multiple element operation - e.g. properties of the table.
    /// </summary>
    public class ItemInfo : ITableElement, IDataElement, INotifyPropertyChanged, IItemName
    {
        /// <summary>
        /// This must be a constant because it is used as an attribute argument below.
        /// </summary>
        private const int InternalCollectionsTextWidth = 18;

        /// <summary>
        /// The isn of the item
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// The name of the item.
        /// </summary>
        [ColumnProperties(LayoutWeight = 1, HeaderResourceKey = "Name_s", MaxLength = InternalCollectionsTextWidth)]
        public string Name { get; private set; }

        /// <summary>
        /// Bit mask indicating to which category the item belongs.
        /// </summary>
        public int Categories { get; private set; }

        /// <summary>
        /// The description of the item.
        /// </summary>
        [ColumnProperties(LayoutWeight = 2, InitialLength = 36)]
        public string Description { get; private set; }

        /// <summary>
        /// Collection mask.
        /// </summary>
        public ItemMasks Mask { get; private set; }

        /// <summary>
        /// ItemInfo constructor with category
        /// </summary>
        /// <param name="categories"></param>
        /// <param name="value"></param>
        /// <param name="displayableName"></param>
        public ItemInfo(int categories, int value, string displayableName) : this(categories, value, displayableName, string.Empty, 0)
        {
        }

        /// <summary>
        /// ItemInfo constructor with category, description and mask
        /// </summary>
        /// <param name="categories"></param>
        /// <param name="value"></param>
        /// <param name="displayableName"></param>
        /// <param name="description"></param>
        /// <param name="mask"></param>
        public ItemInfo(int categories, int value, string displayableName, string description, ItemMasks mask)
        {
            // Setters are private, so these values are fixed after construction. The
            // three-argument constructor supplies an empty description and a zero mask.
            Categories = categories;
            Value = value;
            Name = displayableName;
            Description = description;
            Mask = mask;
        }

        public bool HasCategory(int category)
        {
            // Without this check, 0 would match every item, because any value ANDed with 0 equals
            // 0.
            if (category == ItemCategoryInfo.NONE_CATEGORY)
            {   //No category is special - not defined as a bit mask, so it is comppared by the exact value.
                return false;
            }
            // Every bit of category must be set. With Categories 6, category 2 gives true, but
            // category 3 gives false because bit 1 is missing.
            return (Categories & category) == category;
        }

        /// <summary>
        /// Overridden for debug purposes.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("Cat={0} Value={1} Name={2}", Categories, Value, Name);
        }

        #region ITableElement Members

        /// <summary>
        /// Delegate used for updating the editing state of the containing table
        /// </summary>
        public SetDirtyDelegate SetDirtyDelegate { get; set; }
        /// <summary>
        /// Delegate used for telling the containing table that the property has changed 
        /// </summary>
        public PropertyChangeCallback PropertyChangeDelegate { get; set; }
        /// <summary>
        /// Index of the element in the table
        /// </summary>
        public int Isn
        {
            get;
            set;
        }
        /// <summary>
        /// Reference to the element HeaderIsn
        /// </summary>
        public int HeaderIsn
        {
            get;
            set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The handler is copied first, so one removed between the null check and the call is
            // not invoked through a null field.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, eventArgs);
        }

        #endregion

        /// <summary>
        /// This element is never marshalled. Both directions always throw NotSupportedException.
        /// </summary>
        public System.IntPtr MarshalData(object dataManager)
        {
            throw new System.NotSupportedException();
        }

        public void UnmarshalData(System.IntPtr marshalledData, object DataManager)
        {
            throw new System.NotSupportedException();
        }
    }
}
