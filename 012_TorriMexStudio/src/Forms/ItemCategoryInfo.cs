using System;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Represents a single item (row) in the item category collections.
    /// This collection is presented by the structure inspector.
    /// </summary>
    public class ItemCategoryInfo : IItemName
    {
        /// <summary>
        /// Categorz value for None category option. 0 value means no category (special option).
        /// </summary>
        public const int NONE_CATEGORY = 0;
        /// <summary>
        /// Categorz value for All category option. 1 value means all categories (special option).
        /// </summary>
        public const int DEFAULT_CATEGORY_ALL_VALUE = 1;

        /// <summary>
        /// The category value of the item.
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// The name of the item.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemCategoryInfo(int category, string displayableName)
        {
            // NONE_CATEGORY (0) and DEFAULT_CATEGORY_ALL_VALUE (1) are special options. For
            // example, category 4 with name X prints as "Cat=4 Name=X".
            Value = category;
            Name = displayableName;
        }

        /// <summary>
        /// Overridden for debug purposes.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("Cat={0} Name={1}", Value, Name);
        }
    }
}
