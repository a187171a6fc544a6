using com.torrimex.util;

using TorriMex.Studio.Environment;


namespace TorriMex.Studio.Utils
{
    class ChoiceControlUtils
    {
        /// <summary>
        /// Falls back to the value list when the display list is empty or its count differs. For
        /// example, 3 display texts for 4 values shows the 4 values.
        /// </summary>
        internal static string[] GetItemlist(string originalDisplayList, string originalItemList, bool removeAccelerators)
        {
            // Get Display Items List
            string[] displayItemsList = GetItemsList(originalDisplayList, removeAccelerators, true);
            // Get Items List (values)
            string[] itemsList = GetItemsList(originalItemList, removeAccelerators, false);

            // If display list is empty or not the same size of the values size, then display the values instead
            if ((displayItemsList.Length == 0) || (displayItemsList.Length != itemsList.Length))
            {
                return itemsList;
            }
            // If display list is set and is the same size of the values list, then display it
            return displayItemsList;
        }

        /// <summary>
        /// Translation happens before parsing, so the parsed entries are the translated ones.
        /// </summary>
        internal static string[] GetItemsList(string originalItemList, bool removeAccelerators, bool shouldRTrimOptions)
        {
            // Translate Static text from other languages
            string itemList = StudioEnvironment.TranslateStringWithLanguage(originalItemList);

            // Parse Display Items list or Item list
            return ChoiceUtils.GetDisplayListFromString(itemList, removeAccelerators, true, shouldRTrimOptions, false);
        }
    }
}
