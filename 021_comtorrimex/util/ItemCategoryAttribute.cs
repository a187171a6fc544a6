using System;
using System.Reflection;

namespace com.torrimex.util
{
    /// <summary>
    /// Puts an enum member (an event, a function) in categories, given as one number of category
    /// bits, and limits where it may be used with <see cref="ItemMasks"/>:
    /// [ItemCategory(258)], [ItemCategory(10, ItemMasks.Online | ItemMasks.Desktop)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ItemCategoryAttribute : Attribute
    {
        public ItemCategoryAttribute(int categories)
            : this(categories, 0)
        {
        }

        public ItemCategoryAttribute(int categories, ItemMasks mask)
        {
            Categories = categories;
            Mask = mask;
        }

        /// <summary>The category bits.</summary>
        public int? Categories { get; private set; }

        /// <summary>Where the member may not, or may only, be used.</summary>
        public ItemMasks Mask { get; private set; }

        /// <summary>
        /// The attribute on the enum member that value names, or null when the member has none or
        /// value names no member.
        /// </summary>
        public static ItemCategoryAttribute GetItemCategoryDetails<T>(ref T value)
        {
            String name = Enum.GetName(value.GetType(), value);
            if (name == null)
                return null;

            FieldInfo field = value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field == null ? null : (ItemCategoryAttribute)GetCustomAttribute(field, typeof(ItemCategoryAttribute));
        }
    }
}
