/*
 * Turns a native MESSAGE_INFO from the Studio DLL into display text according to its code. Some
 * codes map to fixed resource strings. Others read the last entry of the native parameter list,
 * either as a Unicode string or as a 32-bit integer. The Val block of the parameter that was read
 * is released with FreeHGlobal in the finally block, even if formatting throws. Unknown codes
 * yield an empty string.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Properties;
using System.Runtime.InteropServices;


namespace TorriMex.Studio.Utils
{
    class ComponentMessageFormatter : MessageFormatter
    {
        public static string GetFormattedMessage(StudioDllWrapper.MESSAGE_INFO messageInfo)
        {
            int count = (int)messageInfo.ParamsCnt;
            IntPtr paramList = messageInfo.ParamsList;
            string message = "";
            StudioDllWrapper.MESSAGE_INFO_PARAMETER param = null;

            try
            {
                switch (messageInfo.Code)
                {
                    //Messages code of string type

                    case StudioDllWrapper.MESSAGE_CODE.CODE_GARTANIACOMP_LOAD_FAILED:
                        message = Resources.STR_GARTANIACOMP_LOAD_FAILED_s;
                        break;
                    case StudioDllWrapper.MESSAGE_CODE.CODE_GARTANIACOMP_BUILD_OLDER_VERSION:
                        message = Resources.STR_GARTANIACOMP_BUILD_OLDER_VERSION_s;
                        break;
                    //Messages code of IntPtr type with one string parameter

                    case StudioDllWrapper.MESSAGE_CODE.CODE_DN_LOAD_FAILED:
                    case StudioDllWrapper.MESSAGE_CODE.CODE_DN_EXCEPTION:
                        // ParamsList is an array of pointers, and stepping by pointer size times
                        // (count - 1) lands on the last entry. With 3 parameters in a 64-bit
                        // process, the offset is 8 × 2 = 16 bytes.
                        paramList += System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)) * (count - 1);

                        param = GetCurrentParameter(ref paramList);
                        messageInfo.ParamsCnt--;
                        message = System.Runtime.InteropServices.Marshal.PtrToStringUni(param.Val);
                        break;
                    //Messages code of IntPtr type with one int parameter

                    case StudioDllWrapper.MESSAGE_CODE.CODE_DN_ALREADY_LOADED:
                        paramList += System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)) * (count - 1);

                        param = GetCurrentParameter(ref paramList);
                        messageInfo.ParamsCnt--;
                        // For this code, the parameter's Val points to a 32-bit integer, which is
                        // inserted into the resource format string.
                        message = String.Format(Resources.STR_DN_ERR_ALREADY_DEFINED, System.Runtime.InteropServices.Marshal.ReadInt32(param.Val));
                        break;

                    default:
                        break;
                }
            }
            finally
            {
                // Only the one parameter read here is freed; param stays null for resource-only
                // codes and unknown codes.
                if (param != null)
                    Marshal.FreeHGlobal(param.Val);
            }

            return message;
        }
    }
}
