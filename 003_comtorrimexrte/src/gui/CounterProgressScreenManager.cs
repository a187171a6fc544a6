/*
 * Tracks counter progress screens in a static table keyed by integer IDs, so a caller opens a
 * screen once and then updates or closes it through the returned ID.
 */
using com.torrimex.rte.tasks;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.management.data;
using System.Collections.Generic;
using com.torrimex.unipaas.management.gui;

namespace com.torrimex.rte.gui
{
class CounterProgressScreenManager
{
    private static Dictionary<int, CounterProgressScreen> CounterProgressScreenTable;
    /// <summary>
    /// IDs start at 1, because OpenScreen increments this from 0 before adding the first screen;
    /// later screens get 2, 3 and so on.
    /// </summary>
    private static int lastScreenID = 0;
     
    static CounterProgressScreenManager()
    {
        CounterProgressScreenTable = new Dictionary<int, CounterProgressScreen>();
    }

    internal static int OpenScreen(MgFormBase parentForm, Task task, string title) 
    {
        CounterProgressScreen newProgressScreen;
        newProgressScreen = new CounterProgressScreen();
        lastScreenID++;
        CounterProgressScreenTable.Add(lastScreenID, newProgressScreen);
        newProgressScreen.Open(parentForm, task, title);
        return lastScreenID;
    }

    /// <summary>
    /// An ID absent from the table throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    internal static void UpdateScreen(int screenID, int counter) 
    {
        CounterProgressScreenTable[screenID].Update(counter);
    }

    internal static void CloseScreen(int screenID) 
    {
        CounterProgressScreenTable[screenID].Close();
    }
}
}
