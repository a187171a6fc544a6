/*
 * Asks a native metadata library for the names of columns, tables and owners in a data source, and
 * checks an ODBC connection. The static constructor loads MgGetDef.dll by full path from the
 * assembly folder so the imports below bind to that module. Each Info method first calls its Count
 * method, which clears LastErrorDetails and yields the size. It then builds an unmanaged array of
 * pointers into one block of fixed-size records, lets the native call fill it, copies a string out
 * of each slot, and frees both blocks. LastErrorDetails is one static value holding only the
 * latest call's detail.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Torrimex.iBolt.Common.Logger;

namespace TorriMex.InteropWrappers
{
    /// <summary>
    /// This class wraps the helper dll that uses MgGetDef.dll to retrieve 
    /// data definitions from relational databases
    /// </summary>
    public class MgGetDefWrapper
    {
        /// <summary>
        /// This is the byte size of a returned name. ODBCVerify allocates one extra byte for a
        /// terminator, and OwnersInfo reads exactly this many characters per owner.
        /// </summary>
        private const int MAX_OBJECTNAME_LEN = 128;

        #region DLL Imports

        // Load MgGetDef.dll from the executing assembly's location.
        [DllImport("kernel32.dll")]
        static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// Runs once before any static member is first used, so the library is mapped before any
        /// import below is called. If GetDirectoryName returns null, the path falls back to the
        /// bare file name and the normal DLL search applies. The returned handle is not checked, so
        /// a load failure is not reported here.
        /// </summary>
        static MgGetDefWrapper()
        {
            LoadLibrary(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "", "MgGetDef.dll"));
        }

        [DllImport("MgGetDef.dll")]
        static extern byte odbc_columns_info(string dataSource, string user, string password,
                                                string schema, string table, out QUERY_COLUMN_INFO[] colInfoArray);

        [DllImport("MgGetDef.dll")]
        static extern byte odbc_columns_count(string dataSource, string user, string password,
                                                string schema, string table, out uint colCount);

        /// <summary>
        /// The count functions report success by returning 1 and pass the size back through the out
        /// parameter; the wrappers treat any other value as failure.
        /// </summary>
        [DllImport("MgGetDef.dll")]
        static extern byte query_count(int dbms, string dataSource, string dbName, string user, string password,
                                        string statement, out uint colCount, string as400hostName);

        /// <summary>
        /// The info functions take a pointer array that the caller allocates, rather than an out
        /// array, so the wrapper allocates and frees all memory passed to them.
        /// </summary>
        [DllImport("MgGetDef.dll")]
        static extern byte query_info(int dbms, string dataSource, string dbName, string user, string password,
                                        string statement, IntPtr colInfoPtr, string as400hostName);


        /// <summary>
        /// Returns a short status and writes the driver name into a buffer supplied by the caller;
        /// ODBCVerify treats 0 as failure.
        /// </summary>
        [DllImport("MgGetDef.dll")]
        static extern short odbc_verify(string dataSource, string user, string password,
                                        IntPtr odbcDriverName);


        [DllImport("MgGetDef.dll")]
        static extern byte files_count(int dbms, string dataSource, string dbName, string owner,
                                        string user, string password, out uint tableCount, string as400hostName);


        [DllImport("MgGetDef.dll")]
        static extern byte files_info(int dbms, string dataSource, string dbName, string owner,
                                        string user, string password, IntPtr tabListPtr, string as400hostName);
        [DllImport("MgGetDef.dll")]
        static extern byte users_count(int dbms, string dataSource, string dbName, string user,
                                        string password, out uint ownerCount, string as400hostName);


        [DllImport("MgGetDef.dll")]
        static extern short users_info(int dbms, string dataSource, string dbName, string user, string password,
                                        IntPtr userListPtr, string as400hostName);

        [DllImport("MgGetDef.dll")]
        static extern byte DB2400_columns_count(string dataSource, string library, string user, string password, string table, out uint colCount, string as400hostName);

        [DllImport("MgGetDef.dll")]
        static extern byte DB2400_columns_info(string dataSource, string library, string user, string password, string table, IntPtr colInfoPtr, string as400hostName);

        /// <summary>
        /// Returns a UTF-16 string describing the native library's last failure. The wrappers call
        /// it only after a failed call or a zero count.
        /// </summary>
        [DllImport("MgGetDef.dll")]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        static extern string last_error_details();

        #endregion

        #region Wrapper Methods


        /// <summary>
        /// Last Error Details from calling external method.
        /// </summary>
        public static string LastErrorDetails
        {
            get;
            private set;
        }


        /// <summary>
        /// Returns the native status widened to int and copies the trimmed driver name out of a
        /// 129-byte unmanaged buffer. On an exception it logs, returns 0 and sets the name to
        /// empty.
        /// </summary>
        public static int ODBCVerify(string dataSource, string user, string password, out string odbcDriverName)
        {
            // Cleared first so that a successful call leaves no stale detail from an earlier call;
            // the count methods do the same.
            LastErrorDetails = null;

            try
            {
                IntPtr ptrDrvNameLen = Marshal.AllocHGlobal(MAX_OBJECTNAME_LEN + 1);
                // Puts a zero at offset 128, the buffer's last byte, so the ANSI read stops inside
                // the buffer even if the native side fills offsets 0 to 127 without a terminator.
                Marshal.WriteByte(ptrDrvNameLen, MAX_OBJECTNAME_LEN, 0x00);
                var rc = odbc_verify(dataSource, user, password, ptrDrvNameLen);
                if (rc == ((byte)0))
                {
                    LastErrorDetails = last_error_details();
                }
                // The name is read even when rc is 0.
                odbcDriverName = Marshal.PtrToStringAnsi(ptrDrvNameLen);
                odbcDriverName = odbcDriverName.Trim();
                Marshal.FreeHGlobal(ptrDrvNameLen);

                return rc;
            }
            catch (Exception exc)
            {
                iBLog.AddToLogger(exc, "ExternalDLL Exception - odbcVerify");
                odbcDriverName = string.Empty;
                return 0;
            }
        }

        /// <summary>
        /// Returns the column count for an SQL statement, or 0 when the call throws. A native
        /// failure is logged but not turned into 0 here, so the result is whatever the native side
        /// wrote to the count.
        /// </summary>
        public static int QueryCount(int dbms, string dataSource, string dbName, string user, string password,
            string statement, string as400hostName)
        {
            LastErrorDetails = null;
            uint querryCount;

            try
            {
                var success = query_count(dbms, dataSource, dbName, user, password, statement, out querryCount, as400hostName) == 1;
                // Details are also fetched when the call succeeds but finds no columns, so a
                // caller that sees 0 can still read a reason.
                if (!success || querryCount == 0)
                {
                    LastErrorDetails = last_error_details();
                }

                if (!success)
                {
                    iBLog.AddToLogger(string.Format("ExternalDLL ReturnCode FALSE - queryCount DatabaseGTW: {0}", dbms.ToString()));
                    if (!string.IsNullOrEmpty(LastErrorDetails))
                        iBLog.AddToLogger(LastErrorDetails);
                }
            }
            catch (Exception exc)
            {
                iBLog.AddToLogger(exc, string.Format("ExternalDLL Exception - queryCount DatabaseGTW: {0}", dbms.ToString()));
                return 0;
            }

            // The conversion sits outside the try, so a count above int.MaxValue throws
            // OverflowException to the caller instead of being logged.
            return Convert.ToInt32(querryCount);
        }

        /// <summary>
        /// Returns null when the count is 0 or less. When the count is positive but the info call
        /// fails, it returns an empty list and sets LastErrorDetails. Otherwise it returns one
        /// string per column, in slot order.
        /// </summary>
        public static List<string> QueryInfo(int dbms, string dataSource, string dbName, string user, string password,
            string statement, string as400hostName)
        {
            var colCount = QueryCount(dbms, dataSource, dbName, user, password, statement,as400hostName);
            if (colCount <= 0)
            {
                return null;
            }

            var colNames = new List<string>();

            // Worked layout for 3 columns in a 64-bit process: dataPtr gets 3 × 8 = 24 bytes, and
            // dataItemPtr gets 3 × S bytes, where S is the marshaled size of QUERY_COLUMN_INFO.
            // Slot i is set to dataItemPtr + i × S. AllocHGlobal does not zero either block.
            var ArraySize = Marshal.SizeOf(typeof(QUERY_COLUMN_INFO));
            var dataPtr = Marshal.AllocHGlobal(IntPtr.Size * colCount);
            var dataItemPtr = Marshal.AllocHGlobal(ArraySize * colCount);

            for (var i = 0; i < colCount; i++ )
            {
                Marshal.WriteIntPtr(dataPtr + (i * IntPtr.Size), dataItemPtr + (i*ArraySize));              
            }

            if (query_info(dbms, dataSource, dbName, user, password, statement, dataPtr, as400hostName) == 1)
            {
                for (var i = 0; i < colCount; i++)
                {
                    // Each name is read from the address that slot i holds after the call and is
                    // copied into a managed string. That copy is why freeing both blocks
                    // afterwards leaves the list intact.
                    var ColInfoItem = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(dataPtr + (i * IntPtr.Size)));
                    colNames.Add(ColInfoItem);
                }
            }
            else
            {
                LastErrorDetails = last_error_details();
            }
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(dataItemPtr);

            return colNames;
        }

        /// <summary>
        /// Follows the same pattern as QueryCount, for the number of tables under owner. On a
        /// native failure only the status is logged, not the details.
        /// </summary>
        public static int FilesCount(int dbms, string dataSource, string dbName, string owner, string user, string password,
            string as400hostName)
        {
            LastErrorDetails = null;
            uint fileCount;

            try
            {
                var success = files_count(dbms, dataSource, dbName, owner, user, password, out fileCount, as400hostName) == 1;
                if (!success || fileCount == 0)
                {
                    LastErrorDetails = last_error_details();
                }
                if (!success)
                    iBLog.AddToLogger(string.Format("ExternalDLL ReturnCode FALSE - fileCount DatabaseGTW: {0}", dbms.ToString()));
            }
            catch (Exception exc)
            {
                iBLog.AddToLogger(exc, string.Format("ExternalDLL Exception - queryCount DatabaseGTW: {0}", dbms.ToString()));
                return 0;
            }

            return Convert.ToInt32(fileCount);
        }

        /// <summary>
        /// Mirrors QueryInfo for table names: it returns null for a zero count, and an empty list
        /// with LastErrorDetails set when files_info fails. Each record is sized as a
        /// QUERY_COLUMN_INFO.
        /// </summary>
        public static List<string> FilesInfo(int dbms, string dataSource, string dbName, string owner, string user, string password,
            string as400hostName)
        {
            var fileCount = FilesCount(dbms, dataSource, dbName, owner, user, password, as400hostName);
            if (fileCount <= 0)
            {
                return null;
            }

            var fileNames = new List<string>();

            var ArraySize = Marshal.SizeOf(typeof(QUERY_COLUMN_INFO));
            var dataPtr = Marshal.AllocHGlobal(IntPtr.Size * fileCount);
            var dataItemPtr = Marshal.AllocHGlobal(ArraySize * fileCount);

            for (var i = 0; i < fileCount; i++)
            {
                Marshal.WriteIntPtr(dataPtr + (i * IntPtr.Size), dataItemPtr + (i * ArraySize));
            }

            var fileInfoReturn = files_info(dbms, dataSource, dbName, owner, user, password, dataPtr, as400hostName);
            if (fileInfoReturn == 1)
            {
                for (var i = 0; i < fileCount; i++)
                {
                    var fileInfoItem = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(dataPtr + (i * IntPtr.Size)));
                    fileNames.Add(fileInfoItem);
                }
            }
            else
            {
                LastErrorDetails = last_error_details();
            }
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(dataItemPtr);

            return fileNames;
        }

        /// <summary>
        /// Follows the same pattern as QueryCount, for the number of owners. When a native failure
        /// leaves details, they are logged after the status.
        /// </summary>
        public static int OwnersCount(int dbms, string dataSource, string dbName, string user, string password, string as400hostName)
        {
            LastErrorDetails = null;
            uint ownerCount;

            try
            {
                var success = users_count(dbms, dataSource, dbName, user, password, out ownerCount, as400hostName) == 1;
                if (!success || ownerCount == 0)
                {
                    LastErrorDetails = last_error_details();
                }
                if (!success)
                {
                    iBLog.AddToLogger(string.Format("ExternalDLL ReturnCode FALSE - ownersCount DatabaseGTW: {0}", dbms.ToString()));
                    if(!string.IsNullOrEmpty(LastErrorDetails))
                        iBLog.AddToLogger(LastErrorDetails);
                }
            }
            catch (Exception exc)
            {
                iBLog.AddToLogger(exc, string.Format("ExternalDLL Exception - ownersCount DatabaseGTW: {0}", dbms.ToString()));
                return 0;
            }

            return Convert.ToInt32(ownerCount);
        }

        /// <summary>
        /// Mirrors QueryInfo for owner names, but records are sized by QUERY_USER_INFO, and the
        /// short returned by users_info must equal 1.
        /// </summary>
        public static List<string> OwnersInfo(int dbms, string dataSource, string dbName, string user, string password, string as400hostName)
        {
            var ownerCount = OwnersCount(dbms, dataSource, dbName, user, password, as400hostName);
            if (ownerCount <= 0)
            {                
                return null;
            }

            var colNames = new List<string>();

            var ArraySize = Marshal.SizeOf(typeof(QUERY_USER_INFO));
            var dataPtr = Marshal.AllocHGlobal(IntPtr.Size * ownerCount);
            var dataItemPtr = Marshal.AllocHGlobal(ArraySize * ownerCount);

            for (var i = 0; i < ownerCount; i++)
            {
                Marshal.WriteIntPtr(dataPtr + (i * IntPtr.Size), dataItemPtr + (i * ArraySize));
            }

            var x = users_info(dbms, dataSource, dbName, user, password, dataPtr, as400hostName);
            if (x == 1)
            {
                for (var i = 0; i < ownerCount; i++)
                {
                    // Reads exactly MAX_OBJECTNAME_LEN bytes rather than stopping at the first
                    // zero. A name padded with spaces therefore comes back as 128 characters, and
                    // Trim removes the surrounding white space.
                    var ColInfoItem = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(dataPtr + (i * IntPtr.Size)), MAX_OBJECTNAME_LEN);

                    colNames.Add(ColInfoItem.Trim());
                }
            }
            else
            {
                LastErrorDetails = last_error_details();
            }
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(dataItemPtr);

            return colNames;
        }

        /// <summary>
        /// Counts the columns of table in library through the DB2400 entry point, which takes no
        /// dbms argument, so the log uses a fixed gateway label. Otherwise it follows QueryCount:
        /// details are fetched on failure or a zero count, and 0 is returned on an exception.
        /// </summary>
        public static int DB2400ColumnsCount(string dataSource, string library, string user, string password, string table, string as400hostName)
        {
            LastErrorDetails = null;
            uint colCount;

            try
            {
                var success = DB2400_columns_count(dataSource, library, user, password, table, out colCount, as400hostName) == 1;
                if (!success || colCount == 0)
                {
                    LastErrorDetails = last_error_details();
                }
                if (!success)
                {
                    iBLog.AddToLogger("ExternalDLL ReturnCode FALSE - DB2400ColumnsCount DatabaseGTW: 7");
                    if (!string.IsNullOrEmpty(LastErrorDetails))
                        iBLog.AddToLogger(LastErrorDetails);
                }
            }
            catch (Exception exc)
            {
                iBLog.AddToLogger(exc, "ExternalDLL Exception - DB2400ColumnsCount DatabaseGTW: 7");
                return 0;
            }

            return Convert.ToInt32(colCount);
        }

        /// <summary>
        /// Returns null on a zero or failed count, a failed info call, or when reading the names throws. Otherwise it
        /// returns one name per column.
        /// </summary>
        public static List<string> DB2400ColumnsInfo(string dataSource, string library, string user, string password, string table, string as400hostName)
        {
            var colCount = DB2400ColumnsCount(dataSource, library, user, password, table, as400hostName);
            if (colCount <= 0)
            {
                return null;
            }

            var colNames = new List<string>();

            var ArraySize = Marshal.SizeOf(typeof(QUERY_COLUMN_INFO));
            var dataPtr = Marshal.AllocHGlobal(IntPtr.Size * colCount);
            var dataItemPtr = Marshal.AllocHGlobal(ArraySize * colCount);

            for (var i = 0; i < colCount; i++)
            {
                Marshal.WriteIntPtr(dataPtr + (i * IntPtr.Size), dataItemPtr + (i * ArraySize));
            }

            // Unlike the other Info methods, a failure here frees both blocks and returns null
            // instead of an empty list.
            if (DB2400_columns_info(dataSource, library, user, password, table, dataPtr, as400hostName) != 1)
            {
                LastErrorDetails = last_error_details();
                Marshal.FreeHGlobal(dataPtr);
                Marshal.FreeHGlobal(dataItemPtr);
                return null;
            }
            // A fault while reading the names is logged and returns null, so callers see the same
            // null as for a failed call.
            try
            {
                for (var i = 0; i < colCount; i++)
                {
                    var ColInfoItem = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(dataPtr + (i * IntPtr.Size)));
                   colNames.Add(ColInfoItem);
                }
            }
            catch (Exception exc)
            {
                iBLog.AddToLogger("DB2400ColumnsInfo - Exception: " + exc);
                return null;
            }

            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(dataItemPtr);

            return colNames;
        }

        #endregion
    }
}
