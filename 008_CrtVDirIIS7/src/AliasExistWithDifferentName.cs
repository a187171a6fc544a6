/*
 * Exception that Main turns into exit code -888 when an existing alias points to another physical
 * path.
 */
using System;

namespace CrtVDir_IIS7
{
    public class AliasExistWithDifferentName : Exception
    {
        public AliasExistWithDifferentName(string message)
            : base(message)
        {

        }
    }
}
