using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Reads the MESSAGE_INFO that the engine returns from an operation and shows its error to the
    /// user.
    /// </summary>
    public static class ResultProcessor
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns true when the engine reported success (or nothing at all). Otherwise the formatted
        /// message is shown in an error box and false is returned. The message buffer comes from the
        /// engine and is freed here.
        /// </summary>
        public static bool ProcessResultMessageAndShowError(IntPtr messageData)
        {
            if (messageData == IntPtr.Zero)
            {
                return true;
            }

            try
            {
                var messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageData, typeof(StudioDllWrapper.MESSAGE_INFO));
                if (messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    return true;
                }

                object[] arguments;
                string formattedMessage = MessageFormatter.GetFormattedMessage(messageInfo, out arguments);
                log.ErrorFormat("Engine reported {0}: {1}", messageInfo.Code, formattedMessage);
                if (!String.IsNullOrEmpty(formattedMessage))
                {
                    MgMessageBox.ErrorBox(formattedMessage);
                }
                return false;
            }
            finally
            {
                Marshal.FreeHGlobal(messageData);
            }
        }
    }
}
