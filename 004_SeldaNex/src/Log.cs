using System;
using System.Text;
using log4net;

namespace SeldaNex
{
    /// <summary>
    /// log4net logging of the service calls: entry with arguments, the reply, and errors.
    /// </summary>
    internal static class Log
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SeldaNex));

        internal static void EnterMethod(String name, Object[] args)
        {
            if (log.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder(name).Append('(');
                for (int i = 0; i < args.Length; i++)
                {
                    sb.Append(i > 0 ? ", " : "").Append(args[i]);
                }
                log.Debug(sb.Append(')').ToString());
            }
        }

        internal static void LeaveMethod(String reply)
        {
            log.Debug(reply);
        }

        internal static void LogError(String message)
        {
            log.Error(message);
        }
    }
}
