using System;
using System.Collections.Generic;
using System.Text;

namespace com.torrimex.util
{
    /// <summary>
    /// Parses the choice lists of choice controls and tab labels: items separated by commas, a
    /// backslash making the next character literal ("a\,b,c" holds "a,b" and "c"), and '&amp;'
    /// marking an accelerator ("&amp;&amp;" is a literal '&amp;').
    /// </summary>
    public static class ChoiceUtils
    {
        private const char Separator = ',';
        private const char Escape = '\\';
        private const char Accelerator = '&';

        /// <summary>
        /// A null or empty list gives no items; "a,,b" gives three items, the second empty.
        /// </summary>
        /// <param name="choiceList">the list as the property holds it</param>
        /// <param name="removeAccelerators">drop the accelerator marks</param>
        /// <param name="removeBackslashes">drop the escaping backslashes, keeping the characters they escape</param>
        /// <param name="rTrimItems">drop the spaces that end each item</param>
        /// <param name="lTrimItems">drop the spaces that start each item</param>
        public static string[] GetDisplayListFromString(string choiceList, bool removeAccelerators = false, bool removeBackslashes = false,
                                                        bool rTrimItems = false, bool lTrimItems = false)
        {
            if (String.IsNullOrEmpty(choiceList))
                return new string[0];

            var items = new List<string>();
            var item = new StringBuilder();

            for (int i = 0; i < choiceList.Length; i++)
            {
                char c = choiceList[i];
                if (c == Escape && i + 1 < choiceList.Length)
                {
                    if (!removeBackslashes)
                        item.Append(c);
                    item.Append(choiceList[++i]);
                }
                else if (c == Separator)
                {
                    items.Add(Finish(item.ToString(), removeAccelerators, rTrimItems, lTrimItems));
                    item.Clear();
                }
                else
                {
                    item.Append(c);
                }
            }
            items.Add(Finish(item.ToString(), removeAccelerators, rTrimItems, lTrimItems));

            return items.ToArray();
        }

        private static string Finish(string item, bool removeAccelerators, bool rTrimItems, bool lTrimItems)
        {
            if (removeAccelerators)
            {
                var text = new StringBuilder(item.Length);
                for (int i = 0; i < item.Length; i++)
                {
                    // "&&" keeps one '&'; a single '&' only marks the next character.
                    if (item[i] == Accelerator && i + 1 < item.Length && item[i + 1] == Accelerator)
                        text.Append(item[++i]);
                    else if (item[i] != Accelerator)
                        text.Append(item[i]);
                }
                item = text.ToString();
            }
            if (rTrimItems)
                item = item.TrimEnd();
            if (lTrimItems)
                item = item.TrimStart();
            return item;
        }
    }
}
