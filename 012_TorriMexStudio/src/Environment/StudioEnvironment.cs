/*
 * Central static access point for the studio's environment: the environment item, databases, color
 * and font tables, print attributes, printers, services, mobile devices and logical names. Each
 * one is fetched on first use and cached in a static field under a double-checked lock on its own
 * type. EnvironmentCloseConnections closes part of them at the end. IsSettingCollection maps a DLL
 * object type to its data collection so that InvalidateCollection can refresh it. Two helpers pass
 * strings through StudioDllWrapper for logical-name and language translation, and MagicDir is
 * derived once from the executing assembly's location.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment.LogicalNames;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Environment
{
    public static class StudioEnvironment
    {
        private static EnvironmentItemManager environmentItemCollection = null;
        private static DatabaseCollection environmentDatabaseCollection = null;
        private static ApplicationColorTable applicationColorItemCollection = null;
        private static ApplicationFontTable applicationFontItemCollection = null;
        private static PrintAttributeCollection printAttributeItemCollection = null;
        private static PrinterCollection printerItemCollection = null;
        private static ServicesCollection serviceItemsCollection = null;
        private static Program.MobilePreview.MobileDeviceItemCollection mobileDeviceItemCollection = null;
        private static LogicalNameTable logicalNameTable = null;

        /// <summary>
        /// These are public static fields, not constants, so any code can reassign them at run
        /// time.
        /// </summary>
        public static ushort CTRL_STATIC_TYPE_NWSE_LINE = 8;
        public static string MergeTokenPrefix = "<!$";
        public static string MergeTokenSuffix = ">";
        public static long ENV_cst_x_factor = 4;
        public static long ENV_cst_y_factor = 8;
        public static int ENV_FONT_HELP_TXT = 6;
        public static int ENV_COLOR_DEFAULT_HLP = 4;
        public static int ENV_COLOR_DEFAULT_WIN = 1;
        public static int ENV_FONT_DEFAULT_FIXED = 7;
        public static int ENV_FONT_DEFAULT_RB = 10;
        public static int ENV_FONT_DEFAULT_PB = 9;
        public static int ENV_COLOR_DEFAULT_VAR = 2;
        public static int ENV_FONT_DEFAULT_TBL_EDIT = 1;
        public static int ENV_FONT_DEFAULT_HTML = 50;
        public static int ENV_FONT_DEFAULT_TBL_TTL = 2;
        public static int NUM_LEN = 18;
        public static int XXL_NUM_LEN = 38;
        public static int HelpInternalModelLeft = 144;

        public static string MagicDir;

        /// <summary>
        /// The static constructor runs once, before the first use of any member of this class.
        /// </summary>
        static StudioEnvironment()
        {
            // CodeBase is a URI, and LocalPath turns it into a file system path. Appending \..\..
            // names the folder two levels up without normalising the path, so an assembly in
            // X\bin\Debug gives X\bin\Debug\..\.., which resolves to X.
            Uri path = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            StudioEnvironment.MagicDir = Path.GetDirectoryName(path.LocalPath) + "\\..\\..";
        }

        public static HandlingInfo ShowHandlingInfo
        {
            // Whatever the wrapper returns is cast straight to HandlingInfo, so 0 is ShowNone and
            // 3 is ShowWebC.
            get { return (HandlingInfo)StudioDllWrapper.Instance.GetHandlingInfoState(); }
        }

        public static bool IsJapanese
        {
            // Both language checks read EnvironmentItem, so the first call can create the
            // environment item manager.
            get { return (StudioEnvironment.EnvironmentItem.LANGUAGE == 'J'); }
        }

        public static bool IsHebrew
        {
            get { return StudioEnvironment.EnvironmentItem.LANGUAGE == 'H'; }
        }

        #region Collections
        public static EnvironmentItem EnvironmentItem
        {
            get
            {
                // Double-checked lock on the EnvironmentItemManager type. The manager is created
                // once, and its EnvironmentItem is read on every call.
                if (StudioEnvironment.environmentItemCollection == null)
                {
                    lock (typeof(EnvironmentItemManager))
                    {
                        if (StudioEnvironment.environmentItemCollection == null)
                        {
                            StudioEnvironment.environmentItemCollection = new EnvironmentItemManager();
                        }
                    }
                }
                return StudioEnvironment.environmentItemCollection.EnvironmentItem;
            }
        }

        /// <summary>
        /// Closes the environment item, color, font, mobile device and logical name tables. The
        /// databases, print attributes, printers and services are not closed here. The color and
        /// font Close methods skip a table that was never created.
        /// </summary>
        public static void EnvironmentCloseConnections()
        {
            EnvironmentItemClose();
            ApplicationColorTable.Close();
            ApplicationFontTable.Close();
            Program.MobilePreview.MobileDeviceItemCollection.Close();
            LogicalNameTable.Close();
        }

        public static void EnvironmentItemClose()
        {
            if (StudioEnvironment.environmentItemCollection != null)
            {
                // Takes the same lock as the getter, so closing cannot overlap with creation. The
                // field keeps its value after Close.
                lock (typeof(EnvironmentItemManager))
                {
                    if (StudioEnvironment.environmentItemCollection != null)
                    {
                        StudioEnvironment.environmentItemCollection.Close();
                    }
                }
            }
        }

        public static DatabaseCollection EnvironmentDatabaseCollection
        {
            get
            {
                // Caches the DatabaseCollection, which itself loads its data only on its first
                // read.
                if (StudioEnvironment.environmentDatabaseCollection == null)
                {
                    lock (typeof(DatabaseCollection))
                    {
                        if (StudioEnvironment.environmentDatabaseCollection == null)
                        {
                            StudioEnvironment.environmentDatabaseCollection = new DatabaseCollection();
                        }
                    }
                }
                return StudioEnvironment.environmentDatabaseCollection;
            }
        }

        public static ApplicationColorTable ApplicationColorItemCollection
        {
            get
            {
                // ApplicationColorTable.Instance is already lazy; this getter also caches the
                // result in a field under a lock on the ApplicationColorTable type.
                if (StudioEnvironment.applicationColorItemCollection == null)
                {
                    lock (typeof(ApplicationColorTable))
                    {
                        if (StudioEnvironment.applicationColorItemCollection == null)
                        {
                            StudioEnvironment.applicationColorItemCollection = ApplicationColorTable.Instance;
                        }
                    }
                }
                return StudioEnvironment.applicationColorItemCollection;
            }
        }

        public static ApplicationFontTable ApplicationFontItemCollection
        {
            get
            {
                // Same caching pattern as the color table, locked on the ApplicationFontTable
                // type.
                if (StudioEnvironment.applicationFontItemCollection == null)
                {
                    lock (typeof(ApplicationFontTable))
                    {
                        if (StudioEnvironment.applicationFontItemCollection == null)
                        {
                            StudioEnvironment.applicationFontItemCollection = ApplicationFontTable.Instance;
                        }
                    }
                }
                return StudioEnvironment.applicationFontItemCollection;
            }
        }

        public static PrintAttributeCollection PrintAttributeItemCollection
        {
            get
            {
                // The print attribute, printer, service, mobile device and logical name getters
                // below all follow this pattern, each with its own Instance and a lock on its own
                // type.
                if (StudioEnvironment.printAttributeItemCollection == null)
                {
                    lock (typeof(PrintAttributeCollection))
                    {
                        if (StudioEnvironment.printAttributeItemCollection == null)
                        {
                            StudioEnvironment.printAttributeItemCollection = PrintAttributeCollection.Instance;
                        }
                    }
                }
                return StudioEnvironment.printAttributeItemCollection;
            }
        }

        public static PrinterCollection PrinterItemCollection
        {
            get
            {
                if (StudioEnvironment.printerItemCollection == null)
                {
                    lock (typeof(PrinterCollection))
                    {
                        if (StudioEnvironment.printerItemCollection == null)
                        {
                            StudioEnvironment.printerItemCollection = PrinterCollection.Instance;
                        }
                    }
                }
                return StudioEnvironment.printerItemCollection;
            }
        }

        public static ServicesCollection ServiceItemsCollection
        {
            get
            {
                if (StudioEnvironment.serviceItemsCollection == null)
                {
                    lock (typeof(ServicesCollection))
                    {
                        if (StudioEnvironment.serviceItemsCollection == null)
                        {
                            StudioEnvironment.serviceItemsCollection = ServicesCollection.Instance;
                        }
                    }
                }
                return StudioEnvironment.serviceItemsCollection;
            }
        }

        public static Program.MobilePreview.MobileDeviceItemCollection MobileDeviceItemCollection
        {
            get
            {
                if (StudioEnvironment.mobileDeviceItemCollection == null)
                {
                    lock (typeof(Program.MobilePreview.MobileDeviceItemCollection))
                    {
                        if (StudioEnvironment.mobileDeviceItemCollection == null)
                        {
                            StudioEnvironment.mobileDeviceItemCollection = Program.MobilePreview.MobileDeviceItemCollection.Instance;
                        }
                    }
                }
                return StudioEnvironment.mobileDeviceItemCollection;
            }
        }

        public static LogicalNameTable LogicalNamesCollection
        {
            get
            {
                if (StudioEnvironment.logicalNameTable == null)
                {
                    lock (typeof(LogicalNameTable))
                    {
                        if (StudioEnvironment.logicalNameTable == null)
                        {
                            StudioEnvironment.logicalNameTable = LogicalNameTable.Instance;
                        }
                    }
                }
                return StudioEnvironment.logicalNameTable;
            }
        }

        public static DataElementCollection IsSettingCollection(DllObjectType dllObjectType)
        {
            DataElementCollection res = null;

            // Any type not listed returns null, including EnvironmentItem and EnvironmentDatabase.
            // Each case goes through Instance rather than the cached fields, so for the color and
            // font tables this call creates the table if it does not exist yet.
            switch (dllObjectType)
            {
                case DllObjectType.ApplicationColorTableObject:
                    res = ApplicationColorTable.Instance.ColorSelectionManager.DataElementCollection;
                    break;
                case DllObjectType.ApplicationFontTableObject:
                    res = ApplicationFontTable.Instance.FontSelectionManager.DataElementCollection;
                    break;
                case DllObjectType.EnvMobileDeviceItemObject:
                    res = Program.MobilePreview.MobileDeviceItemCollection.Instance.MobileDeviceItemsCollection;
                    break;
                case DllObjectType.LogicalNameObject:
                    res = LogicalNameTable.Instance.LogicalNamesCollection;
                    break;
                case DllObjectType.PrintAttributeObject:
                    res = PrintAttributeCollection.Instance.PrintAttributeSelectionManager.DataElementCollection;
                    break;
                case DllObjectType.ServicesListObject:
                    res = ServicesCollection.Instance.ServiceItemCollection;
                    break;
            }

            return res;
        }

        public static bool InvalidateCollection(DllObjectType dllObjectType)
        {
            bool res = false;

            // Setting collections are invalidated in place. EnvironmentItem is the only
            // single-item case and is reloaded through its manager, and any other type returns
            // false.
            DataElementCollection collection = IsSettingCollection(dllObjectType);
            if (collection != null)
            {
                collection.Invalidate();
                res = true;
            }
            else
            {
                // single item
                if (dllObjectType == DllObjectType.EnvironmentItem)
                {
                    environmentItemCollection.EnvironmentItemInitData();
                    res = true;
                }
            }

            return res;
        }
        #endregion
        
        public static string LogicalNameTranslate(string fromString)
        {
            // The output buffer starts with a capacity of 261. If the wrapper reports failure, the
            // input string is returned unchanged.
            StringBuilder translatedString = new StringBuilder(261);
            string res = fromString;

            if(StudioDllWrapper.Instance.TranslateStringWithLogicalNames(fromString, translatedString))
            {
                res = translatedString.ToString();
            }

            return res;
        }

        public static string TranslateStringWithLanguage(string fromString)
        {
            string res = fromString;

            // The input is marshalled into an unmanaged Unicode buffer owned by this method, which
            // frees it after the call whether or not translation succeeded. The wrapper's output
            // is read and freed by UnmarshalAndFreeUnicode only on success.
            IntPtr stringIn = MarshalObject.MarshalStringUni(fromString);
            IntPtr stringOut = IntPtr.Zero;
            if (StudioDllWrapper.Instance.TranslateStringWithLanguage(stringIn, out stringOut))
            {
                res = MarshalObject.UnmarshalAndFreeUnicode(stringOut);
            }

            Marshal.FreeCoTaskMem(stringIn);

            return res;
        }

        #region Enums
        /// <summary>
        /// Handling information level
        /// </summary>
        public enum HandlingInfo
        {
            /// <summary>
            /// Members take the values 0 to 3 in order; ShowHandlingInfo casts the wrapper's value
            /// to them.
            /// </summary>
            ShowNone,
            ShowBC,
            ShowRC,
            ShowWebC
        }
        #endregion
    }
}
