using System;

namespace com.torrimex.richclient.std
{
    /// <summary>
    /// Kinds of user a property can be shown to.
    /// </summary>
    public enum UserType
    {
        Developer,
    }

    /// <summary>
    /// Property categories of the rich client's property sheet.
    /// </summary>
    public enum CategoryType
    {
        Links,
    }

    /// <summary>
    /// Marks a property as shown only to the given kind of user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BrowsableByAttribute : Attribute
    {
        public BrowsableByAttribute(UserType userType)
        {
            UserType = userType;
        }

        public UserType UserType { get; private set; }
    }

    /// <summary>
    /// Names the property whose help text is the tooltip of the marked property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HelpTooltipAttribute : Attribute
    {
        public HelpTooltipAttribute(object propType, bool showTooltip)
        {
            PropType = propType;
            ShowTooltip = showTooltip;
        }

        public object PropType { get; private set; }

        public bool ShowTooltip { get; private set; }
    }

    /// <summary>
    /// Marks a property as read-only in the property sheet.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute
    {
        public ReadOnlyAttribute(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        public bool IsReadOnly { get; private set; }
    }

    /// <summary>
    /// Puts a property in one of the property sheet's categories.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(CategoryType category)
        {
            Category = category;
        }

        public CategoryType Category { get; private set; }
    }
}
