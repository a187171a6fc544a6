/*
 * Turns resource keys, enum members and attribute texts into localized strings from the
 * application's resource table. Every path ends in GetStringByKey, which returns the resource text
 * or, when the key is missing, the key followed by " UNTRANSLATED". An enum value is first mapped
 * back to its declaring field, so a DisplayStringAttribute on that field can supply the key;
 * otherwise the member name plus "_s" is used. The three attribute classes at the end send their
 * Description, Category and DisplayName texts through the same lookup, treating the constructor
 * argument as a resource key.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using com.torrimex.util;

namespace TorriMex.Studio.Utils
{
    public static class Localization
    {
        private static readonly String KEYBOARD_SHORTCUT_CHAR = "_";

        /// <summary>
        /// Naming convention for default keys: "Open" becomes "Open_s".
        /// </summary>
        public static String GetDefaultResourceKey(String name)
        {
            return name + "_s";
        }

        public static String GetStringByKey(String key)
        {
            // The cast assumes the resource is a string, so a resource of another type throws
            // InvalidCastException. A missing key gives null and the marker text below.
            var localizedString = (String)Properties.Resources.ResourceManager.GetObject(key);
            return localizedString == null? key + " UNTRANSLATED" : localizedString;
        }

        public static String GetStringByDefaultKey(String name)
        {
            return GetStringByKey(GetDefaultResourceKey(name));
        }

        public static String GetLocalizedDescription(FieldInfo field, Object value)
        {
            var attrs = (DisplayStringAttribute[])field.GetCustomAttributes(typeof(DisplayStringAttribute), false);
            String key = null;

            // An attribute's key takes precedence over the naming convention. Because the
            // convention always appends "_s", value.ToString() is reached only when an attribute
            // supplies a null or empty key.
            if (attrs == null || attrs.Length == 0)
            {
                key = GetDefaultResourceKey(field.Name);
            }
            else
            {
                key = attrs[0].ResourceKey;
            }
            if (!String.IsNullOrEmpty(key))
            {
                return GetStringByKey(key);
            }
            return value.ToString();
        }

        public static String GetLocalizedDescription(this Object enumValue)
        {
            return GetLocalizedDescription(enumValue, false);
        }   

        // When removeKeyboardShortCutChar is true, removes the '_' char from the description,
        // so that the string  can be used to store in the KeyboardEditor as a key.
        // the keyboard editor replaces the '_' char with '&' char.
        public static String GetLocalizedDescription(this Object enumValue, bool removeKeyboardShortCutChar)
        {
            // Reflection finds the first public static field whose value equals enumValue. First
            // throws InvalidOperationException when none matches, for example for a value that is
            // not a declared member.
            var info = enumValue.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).First(f => f.GetValue(null).Equals(enumValue));
            if (!removeKeyboardShortCutChar)
            {
                return GetLocalizedDescription(info, enumValue);
            }
            else
            {
                // Every underscore is removed, so "_Open_File" becomes "OpenFile".
                return GetLocalizedDescription(info, enumValue).Replace(KEYBOARD_SHORTCUT_CHAR, String.Empty);
            }
        }

        public static String GetDescriptionFromLocDescripton<T>(T enumValue) 
        {
            // The value's ToString() is used as the field name. Description on the attribute is
            // already translated by LocDescriptionAttribute's override.
            var locDescriptionAttributes = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(LocDescriptionAttribute), false);
            if (locDescriptionAttributes.Length > 0)
            {
                return ((LocDescriptionAttribute)locDescriptionAttributes[0]).Description;
            }
            else
            {
                return String.Empty;
            }
        }


    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocDescriptionAttribute : DescriptionAttribute
    {
        public LocDescriptionAttribute(string description)
            : base(description)
        {
        }

        public LocDescriptionAttribute()
            : base()
        {
        }
        public override string Description
        {
            get
            {

                return Localization.GetStringByKey(base.Description);
            }
        }
    }
    
    [AttributeUsage(AttributeTargets.All)]
    public class LocCategoryAttribute : CategoryAttribute
    {
        public LocCategoryAttribute(string description)
            : base(description)
        {
        }

        public LocCategoryAttribute()
            : base()
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return Localization.GetStringByKey(value);
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocDisplayNameAttribute : DisplayNameAttribute
    {
        public LocDisplayNameAttribute(string description)
            : base(description)
        {
        }

        public LocDisplayNameAttribute()
            : base()
        {
        }
        public override string DisplayName
        {
            get
            {
                return Localization.GetStringByKey(base.DisplayName);
            }
        }
    }
}
