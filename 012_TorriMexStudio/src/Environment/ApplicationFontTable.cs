/*
 * Keeps one process-wide table of application fonts, created on the first read of Instance. The
 * private constructor builds a FontSelectionManager, and the indexer reads fonts by position from
 * that manager's items. The static Close releases the collection and does nothing if Instance was
 * never read.
 */
using System.Reflection;
using log4net;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    public sealed class ApplicationFontTable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ApplicationFontTable instance;

        #region Properties
        public FontSelectionManager FontSelectionManager { get; private set; }

        public static ApplicationFontTable Instance
        {
            get
            {
                // Created on the first read; every later read returns the same object.
                if (instance == null)
                {
                    instance = new ApplicationFontTable();
                }
                return instance;
            }
        }
        #endregion

        #region Construction
        private ApplicationFontTable()
        {
            if (this.FontSelectionManager == null)
            {
                this.FontSelectionManager = new FontSelectionManager();
            }
        }

        public void CloseCollection()
        {
            if (this.FontSelectionManager != null)
            {
                this.FontSelectionManager.Close();
            }
        }

        /// <summary>
        /// Checks the field rather than Instance, so a shutdown call never creates a table just to
        /// close it.
        /// </summary>
        public static void Close()
        {
            if (ApplicationFontTable.instance != null)
            {
                ApplicationFontTable.instance.CloseCollection();
            }
        }
        #endregion

        public FontItem this[int index]
        {
            get
            {
                // An index at or past the item count falls back to the first item, so index 7 on a
                // three-item table returns item 0.
                if (index < this.FontSelectionManager.Items.Count)
                {
                    return (FontItem)this.FontSelectionManager.Items[index];
                }
                else
                {
                    return (FontItem)this.FontSelectionManager.Items[0];
                }
            }
        }
    }
}
