/*
 * Holds the single logical name collection for the studio, created on first access of Instance and
 * loaded from the engine at once. The static Close acts only if the table was ever created, so it
 * never triggers a load.
 */
using System.Reflection;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment.LogicalNames
{
    public class LogicalNameTable
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static LogicalNameTable instance;

        public DataElementCollection LogicalNamesCollection { get; private set; }

        public static LogicalNameTable Instance
        {
            get
            {
                if (instance == null)
                    instance = new LogicalNameTable();

                return instance;
            }
        }

        private LogicalNameTable()
        {
            LogicalNamesCollection =
                new DataElementCollection((a, b) => new LogicalNameItem(), log, null);

            // Opens the logical name objects with handle 0 and Isn 1, then fills the items before
            // the instance is handed out.
            LogicalNamesCollection.Open(0, 1, DllObjectType.LogicalNameObject);
            LogicalNamesCollection.InitData();
        }

        public static void Close()
        {
            if (instance != null)
            {
                instance.CloseCollection();
            }
        }

        public void CloseCollection()
        {
            if (LogicalNamesCollection != null)
                LogicalNamesCollection.Close();
        }
    }
}
