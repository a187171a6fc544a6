/*
 * Builds the display text for a message reported by the DLL. The message code selects a localized
 * format string, and the DLL's parameters fill its placeholders. ParamsList points to an array of
 * pointers, each pointing to a parameter structure whose Val points to the value. Both the
 * structure and the value are freed here with FreeHGlobal after being read.
 */
using System;
using System.Runtime.InteropServices;
using com.torrimex.util;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Utils
{
    public class MessageFormatter
    {
        public static String GetFormattedMessage(StudioDllWrapper.MESSAGE_INFO Result, out object[] ParameterList)
        {
            int paramCount = (int)Result.ParamsCnt;
            ParameterList = new Object[paramCount];
            var lpszParamList = Result.ParamsList;
            // The cursor steps one pointer width per parameter, which is 8 bytes in a 64-bit
            // process.
            for (int i = 0; i < paramCount; i++, lpszParamList += Marshal.SizeOf(typeof(IntPtr)))
            {
                var currentParameter = GetCurrentParameter(ref lpszParamList);
                try
                {
                    // A parameter of any other type leaves its slot null, but its value is still
                    // freed in the finally block.
                    switch (currentParameter.Typ)
                    {
                        case StudioDllWrapper.MESSAGE_INFO_PARAMETER_TYPE.STRING:
                            ParameterList[i] = Marshal.PtrToStringUni(currentParameter.Val);
                            break;
                        case StudioDllWrapper.MESSAGE_INFO_PARAMETER_TYPE.INTEGER:
                            ParameterList[i] = Marshal.ReadInt32(currentParameter.Val);
                            break;
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(currentParameter.Val);
                }
            }

            // Placeholder {i} takes ParameterList[i], so a format text containing {0} and {1}
            // needs two parameters.
            return String.Format(new LocalizationEnumConverter(typeof(StudioDllWrapper.MESSAGE_CODE)).ConvertToString(Result.Code), ParameterList);
        }

        protected static StudioDllWrapper.MESSAGE_INFO_PARAMETER GetCurrentParameter(ref IntPtr ptrParamList)
        {
            StudioDllWrapper.MESSAGE_INFO_PARAMETER res;
            // Reads the pointer at the cursor without moving the cursor; the caller's loop
            // advances it.
            IntPtr ptrParam = Marshal.ReadIntPtr(ptrParamList);
            try
            {
                res = (StudioDllWrapper.MESSAGE_INFO_PARAMETER)Marshal.PtrToStructure(ptrParam, typeof(StudioDllWrapper.MESSAGE_INFO_PARAMETER));
            }
            finally
            {
                Marshal.FreeHGlobal(ptrParam);
            }
            return res;
        }
    }
}
