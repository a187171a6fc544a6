/*
 * Exception that Main turns into exit code -999 when the alias contains a reserved character.
 */
using System;

namespace CrtVDir_IIS7
{
    public class InvalidAliasNameException : Exception
    {
        public InvalidAliasNameException(string message)
            : base(message)
        {

        }
    }
}
