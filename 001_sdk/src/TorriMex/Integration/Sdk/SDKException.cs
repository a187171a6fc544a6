using System;

namespace XPI_SDK
{
    /// <summary>
    /// The error a step reports to the runtime: a code and its message.
    /// </summary>
    public class SDKException : Exception
    {
        public SDKException(int code, string message)
            : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
