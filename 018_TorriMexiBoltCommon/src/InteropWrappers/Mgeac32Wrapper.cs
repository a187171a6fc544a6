/*
 * Wraps a native ISERIES entry point from mgeac32.dll, which takes a function name, a system name
 * and up to five string arguments, and returns an int code plus one output string. Each public
 * wrapper first runs Utils.SetPathForDllImport, then makes one ISERIES call. Any exception, such
 * as a failure to load the library, is turned into a failed result. STARTSESSION and ENDSESSION
 * count return code 0 as success. The DSPOBJ wrapper counts -1 with a non-empty output string as
 * success and splits that output into a list of entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Torrimex.iBolt.Common.InteropWrappers
{
    public class Mgeac32Wrapper
    {
        [DllImport("mgeac32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ISERIES([MarshalAs(UnmanagedType.LPStr)] string sFunctionName,
                                                        [MarshalAs(UnmanagedType.LPStr)]string sSystemName,
                                                        [MarshalAs(UnmanagedType.LPStr)]string sP1,
                                                        [MarshalAs(UnmanagedType.LPStr)]string sP2,
                                                        [MarshalAs(UnmanagedType.LPStr)]string sP3,
                                                        [MarshalAs(UnmanagedType.LPStr)]string sP4,
                                                        [MarshalAs(UnmanagedType.LPStr)]string sP5,
                                                        [MarshalAs(UnmanagedType.LPStr)]out string sP6);

        /// <summary>
        /// SetLastError is on, so after a false return Marshal.GetLastWin32Error gives the Win32
        /// error code.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool SetDllDirectory(string lpPathName);
        

        /// <summary>
        /// Returns the kernel32 result as is: true if the directory was set, false otherwise.
        /// </summary>
        public static bool SET_DLL_DIRECTORY(string path)
        {
            return SetDllDirectory(path);
        }

        //ISeries_Functions
        //========================
        //STARTSESSION, system name, user name, password (default values are uppercased)
        public static bool ISERIES_STARTSESSION(string server, string user, string password)
        {
            string sP6;
            var retVal = false;
            try
            {
                Torrimex.iBolt.Common.Utils.SetPathForDllImport();
                // Only the return code is used: 0 means true and any other value means false. The
                // sP6 output is discarded.
                retVal = ISERIES("STARTSESSION", server, user, password, null, null, null, out sP6) != 0 ? false : true;
            }
            catch (Exception)
            {
                retVal= false;
            }
            return retVal;

        }

        //ENDSESSION, system name
        public static bool ISERIES_ENDSESSION(string server)
        {
            string sP6;
            var retVal = false;
            try
            {
                Torrimex.iBolt.Common.Utils.SetPathForDllImport();
                // The user, password and remaining arguments are passed as null. Success follows
                // the same 0-only rule as STARTSESSION.
                retVal = ISERIES("ENDSESSION", server, null, null, null, null, null, out sP6) != 0 ? false : true;
            }
            catch (Exception)
            {
                retVal= false;
            }
            
            return retVal;

        }

        //DSPOBJ, system name, object name,object type, library name, output filename
        public static List<string> ISEEIES_DSPOBJ(string server)
        {
            string result=String.Empty;
            var retVal = false;
            try
            {
                Torrimex.iBolt.Common.Utils.SetPathForDllImport();
                // The output string comes back in result. It is used only if the call reports -1
                // and the string is non-empty; otherwise the method returns null.
                var returnCode = ISERIES("DSPOBJ", server, "*ALL", "*ALL", "*LIB", "QTEMP", "iSASLIB", out result);
                if (returnCode == -1 && !string.IsNullOrEmpty(result))
                {
                    retVal = true;
                }
            }
            catch (Exception)
            {
                retVal= false;
            }
            
            //list files arrived. each file looks like this:
            //6-symbols filename (usually padded with spaces), comma, file extension (3-symbols, upcased), comma.

            if (retVal)
            {
                List<string> resultSplitted;
                // When the process default encoding is a double-byte code page, the list is split
                // on '・' and each piece is kept unchanged. Trimming and cutting the last character
                // happen only in the other branch.
                if (Encoding.Default.GetType().FullName == "System.Text.DBCSCodePageEncoding")
                {
                    resultSplitted = result.Split(new char[] { '・' }).ToList();
                }
                else
                {
                    // Trailing commas are trimmed first, so the split does not end with an empty
                    // piece. Each piece then loses its final character through RemoveLastSymbol.
                    result=result.TrimEnd(new char[] { ',' });
                    resultSplitted = result.Split(new char[] { ','}).ToList();
                    resultSplitted = RemoveLastSymbol(resultSplitted);
                }
               
                return resultSplitted;
            }
            return null;


        }
        /// <summary>
        /// The string needs at least one character. On an empty string, Substring gets a length of
        /// -1 and throws ArgumentOutOfRangeException.
        /// </summary>
        public static string RemoveLastSymbol(string source)
        {
            return source.Substring(0, source.Length - 1);
        }
        public static List<string> RemoveLastSymbol(List<string> sorceList)
        {
            return sorceList.Select(RemoveLastSymbol).ToList();
        }

    }

    
}
