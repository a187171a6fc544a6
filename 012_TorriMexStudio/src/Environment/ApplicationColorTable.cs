/*
 * Keeps one process-wide table of application colors, created on the first read of Instance. The
 * private constructor builds a ColorSelectionManager, which opens and loads its collection, and
 * the indexer reads colors by position from that manager's items. The static Close releases the
 * collection and does nothing if Instance was never read.
 */
using System.Reflection;
using log4net;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    public sealed class ApplicationColorTable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ApplicationColorTable instance;

        #region Properties
        public ColorSelectionManager ColorSelectionManager { get; private set; }

        public static ApplicationColorTable Instance
        {
            get
            {
                // Created on the first read; every later read returns the same object.
                if (instance == null)
                {
                    instance = new ApplicationColorTable();
                }
                return instance;
            }
        }
        #endregion

        #region Construction
        private ApplicationColorTable()
        {
            if (this.ColorSelectionManager == null)
            {
                this.ColorSelectionManager = new ColorSelectionManager();
            }
        }

        public void CloseCollection()
        {
            if (this.ColorSelectionManager != null)
            {
                this.ColorSelectionManager.Close();
            }
        }

        /// <summary>
        /// Checks the field rather than Instance, so a shutdown call never creates a table just to
        /// close it.
        /// </summary>
        public static void Close()
        {
            if (ApplicationColorTable.instance != null)
            {
                ApplicationColorTable.instance.CloseCollection();
            }
        }
        #endregion

        public ColorItem this[int index]
        {
            get
            {
                // An index at or past the item count falls back to the first item, so index 5 on a
                // two-item table returns item 0.
                if (index < this.ColorSelectionManager.Items.Count)
                {
                    return (ColorItem)this.ColorSelectionManager.Items[index];
                }
                else
                {
                    return (ColorItem)this.ColorSelectionManager.Items[0];
                }
            }
        }
    }
}
