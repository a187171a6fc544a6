/*
 * Exception type with the three standard constructors, carrying a message and an optional inner
 * exception and no other state.
 */
using System;

namespace Torrimex.iBolt.Common.Utilities
{
    public class JdbcConnectorException : Exception
    {
        public JdbcConnectorException() { }

        public JdbcConnectorException(string message) : base(message) { }

        public JdbcConnectorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
