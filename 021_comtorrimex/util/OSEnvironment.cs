using System;
using System.Diagnostics;

namespace com.torrimex.util
{
    /// <summary>
    /// Facts of the running process that the runtime writes to its log.
    /// </summary>
    public static class OSEnvironment
    {
        /// <summary>The caller's stack, one frame a line.</summary>
        public static String getStackTrace()
        {
            return new StackTrace(1, true).ToString();
        }
    }
}
