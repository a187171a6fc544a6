/*
 * Builds choice lists from enum types. Every public static field whose value passes an optional
 * filter and has a non-null localized description becomes a ChoiceOption, and the list is sorted
 * by description. The overload without a filter caches its result in one of two dictionaries,
 * chosen by whether keys are converted to char. MG_BOX is a plain rectangle of y, x, dy and dx.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Collections.Generic;

namespace TorriMex.Studio.Utils
{
    public class MG_BOX
    {
        public int y;
        public int x;
        public int dy;
        public int dx;
    }

    public static class ChoiceFactory
    {
        /// <summary>
        /// Results are cached per enum type and key kind, so every caller shares one collection instance and
        /// sees changes made to it.
        /// </summary>
        public static ObservableCollection<ChoiceOption> GetChoiceOptions(Type type, bool keyAsChar = false)
        {
            ObservableCollection<ChoiceOption> options;

            // Two caches are kept because the same enum produces different Val types: the enum
            // value itself, or a char.
            Dictionary<Type, ObservableCollection<ChoiceOption>> cache = keyAsChar ? choiceOptionsCharCache : choiceOptionsCache;

            if (!cache.TryGetValue(type, out options))
            {
                options = GetChoiceOptions(type, null, keyAsChar);
                cache.Add(type, options);
            }

            return options;
        }

        public static ObservableCollection<ChoiceOption> GetChoiceOptions(Type type, Array initValues, bool keyAsChar = false)
        {
            if (!type.IsEnum)
            {
                // Non-enum types are rejected before any reflection is done.
                throw new ArgumentException("Parameter is not an Enumerated type", "value");
            }

            List<ChoiceOption> options = new List<ChoiceOption>();
                                                    
            // An enum's public static fields are exactly its members; GetValue(null) returns each
            // one as a boxed enum value.
            foreach (FieldInfo item in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                object value = item.GetValue(null);

                if (ShouldDisplay(value, initValues))
                {
                    string description = Localization.GetLocalizedDescription(item, value);

                    // Members without a localized description are left out of the list.
                    if (description != null)
                    {
                        if (keyAsChar)
                        {
                            // Unboxing to int succeeds only when the enum's underlying type is
                            // int; the member's number becomes a char, so a member equal to 65
                            // gets key 'A'.
                            value = (char)((int)value);
                        }

                        options.Add(new ChoiceOption(value, description));
                    }
                }
            }

            // Sort by description
            options.Sort((x, y) => x.Description.CompareTo(y.Description));

            return new ObservableCollection<ChoiceOption>(options);
        }

        private static bool ShouldDisplay(object value, Array initValues)
        {
            // A null filter admits every value. Otherwise a value passes when some filter entry
            // Equals it, so the filter must hold boxed values of the same enum type: an int 3 does
            // not match the member whose value is 3.
            if (initValues == null)
            {
                return true;
            }

            for (int i = 0; i < initValues.Length; i++)
            {
                if (initValues.GetValue(i).Equals(value))
                {
                    return true;
                }
            }

            return false;
        }

        private static Dictionary<Type, ObservableCollection<ChoiceOption>> choiceOptionsCache = new Dictionary<Type, ObservableCollection<ChoiceOption>>();

        private static Dictionary<Type, ObservableCollection<ChoiceOption>> choiceOptionsCharCache = new Dictionary<Type, ObservableCollection<ChoiceOption>>();
    }
}
